using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.IO;

using Rallato.Shared.Nondb;
using Rallato.Persist;
using Rallato.Common.POAssist;
using Rallato.Common.Referral;
using Rallato.Common.Documents;
using Rallato.PORep;
using Rallato.PORep.FamilyFile;
using Rallato.PORep.Misc;
using Rallato.PORep.Claims;
using Rallato.POAssist.Insurance;
using Rallato.POAssist.Progress;
using Rallato.POAssist.POACollection;
using Rallato.POAssist.Estimate;
using Rallato.POAssist.Referral;
namespace Rallato.POAssist
{
    /// <summary>
    /// This is the main class for the POA Patient object. It uses the following classes and sub-classes:
    /// 
    /// Address:        (member m_address)
    ///                     - physically located in this file, internal class inherits from
    ///                         Rallato.PORep.Misc.Address. Data does not persist on its own.
    ///                         
    /// Employer:       (member m_employer)
    ///                     - located in the Rallato.POAssist.Employer namespace. This instance member 
    ///                         should be set to a new Employer object to become persistent.
    ///                         
    /// Individual       (member m_primaryDentalInsurance)  
    /// Insurance        (member m_secondaryDentalInsurance)
    /// Carriers         (member m_primaryMedicalInsurance)
    ///                  (member m_secondaryMedicalInsurance)
    ///                     - Each of the 4 instance members listed above are physically located in 
    ///                         separate files in independent namespaces. The root namespace is
    ///                         Rallato.POAssist.Insurance.
    ///                                     - Clear() removes them, SaveRelatedData() saves them
    ///                                     
    /// Estimator        (member m_insEstimator)
    ///                     - namespace Rallato.POAssist.Estimate.
    ///                     - Clear() and Refresh() handle them
    ///                     
    /// Progress         (member m_progress)
    ///                     - namespace Rallato.POAssist.Progress
    ///                     - Clear(),Refresh(), and Select() handle them
    ///                     
    /// Referral         (member m_byReferrals and m_toReferrals)
    ///                     - namespace Rallato.Common.Referral, Rallato.POAssist.Referral
    ///                     - lead to the corresponding members: m_byReferrals, m_toReferrals
    ///                     - both Clear() and SaveRelatedData handle this.
    /// </summary>
    public class Patient : IPOAssist, IPOAssistInfoChanged, IPOAssistInfoChanging, Rallato.Common.Documents.IDocumentAttachmentEntity, IDBAware
    {

        /// <summary>
        /// This is the range value LoadPatientsByRange treats as "no limit". It matches only when
        /// both ends of the range equal it.
        /// </summary>
        public const string ALL_PLACE_HOLDER = "<ALL>";

        #region patient object instance variables

        // member names that point to other POA and patient classes
        internal PatientRecord m_patient = null;        // Owns: access

        
        private Progress.PatientProgress m_progress;    // Owns: progress
        private Estimator m_insEstimator;               // Owns: edits  
        private Employer m_employer = null;             // Owns: employer

        private Rallato.POAssist.Insurance.InsuranceCarrier m_primaryDentalInsurance = null;        // Owns: insurance access
        private InsuredRecord m_primaryDentalInsuredRecord = null;                              // Owns: insured access

        private InsuranceCarrier m_secondaryDentalInsurance = null;                             // Owns: insurance access
        private InsuredRecord m_secondaryDentalInsuredRecord = null;                            // Owns: insured access

        private InsuranceCarrier m_primaryMedicalInsurance = null;                              // Owns: insurance access
        private InsuredRecord m_primaryMedicalInsuredRecord = null;                             // Owns: insured access
        
        private InsuranceCarrier m_secondaryMedicalInsurance = null;                            // Owns: insurance access
        private InsuredRecord m_secondaryMedicalInsuredRecord = null;                           // Owns: insured access


        private PatientReferrals m_toReferrals;             // Owns: referrals
        private PatientReferrals m_byReferrals;             // Owns: referrals
        private ReferredEntityBase m_byReferralMostRecent;

        private Address m_address;                      // Owns: edits as well as owning the POA detail
                                                        //  address, internal class that inherits from
                                                        //  spec of class with CLEAR ALL around.

        // the following member variables are members that are not really used anymore because
        // they really belong to other areas and previously I had to return them via the patient
        // object. Currently they are initialized and then left null. If someone tries to
        // get access to these fields we should attempt to redirect them to the appropriate
        // objects that actually own them. There are a separate set of objects which do NOTHING
        // EXCEPT PROVIDE ACCESS TO THE MEMBER. Care should be taken if they are to be used to
        // modify data. Use DbC to update if using the objects as they are changed via a call
        // to DbUpdate().
        private Family m_family;                            // DO NOT USE.
        private InsuredRecord m_primInsured = null;         // DO NOT USE. need to redirect!
        private InsuredRecord m_secInsured = null;          // DO NOT USE. need to redirect!
        private InsCarrierRecord m_primInsCarrier = null;   // DO NOT USE.
        private InsCarrierRecord m_secInsCarrier = null;    // DO NOT USE.
        private ClmInfoRecord m_claimInfoRec = null;



        #endregion


        /// <summary>
        /// The style is read from the stored auto-numbering notes: a '1' first gives Numeric, and a
        /// '1' second gives AlphaNumeric.
        /// </summary>
        private enum EAutoChartNumberingStyle
        {
            Undefined = 0,
            Numeric,
            AlphaNumeric
        }

        #region constructors
        /// <summary>
        /// Use this constructor if using it to hold a new attributes.
        /// </summary>
        public Patient()
        {
            m_patient = new PatientRecord();
            return;
        }

        /// <summary>
        /// Use this constructor from a query in the select patient dialog
        /// </summary>
        /// <param name="baseRecord"></param>
        public Patient(Rallato.PORep.Misc.SelectPatient.SelectPatientRecord baseRecord)
        {
            m_patient = new PatientRecord(baseRecord.Patientid);
        }

        /// <summary>
        /// Use this constructor to create a patient with an existing record.
        /// </summary>
        /// <param name="baseRecord"></param>
        public Patient(PatientRecord baseRecord)
        {
            m_patient = baseRecord;
        }
        /// <summary>
        /// Use this to create one patient POA
        /// </summary>
        /// <param name="patientId"></param>

        public Patient(int patientId)
        {
            m_patient = new PatientRecord(patientId);
        }
        #endregion

        #region patient picture methods
        /// <summary>
        /// Gets the patient image
        /// </summary>
        /// <returns>null if no image exists</returns>
        public Image GetPatientPicture()
        {
            return GetPatientPicture(0, 0);
        }

        /// <summary>
        /// Gets patient image
        /// </summary>
        /// <param name="ResizeWidth">if width and height are considered valid, resizes image on the fly</param>
        /// <param name="ResizeHeight"></param>
        /// <returns>null if not valid image exists</returns>
        public Image GetPatientPicture(int ResizeWidth, int ResizeHeight)
        {
            string FileName = GetPatientImageFileName(this.PatientId);
            Image img = null;
            if (FileName.Length > 0)
            {
                // The file is opened only when a matching name was found, so a patient with no
                // picture gets null without any file access.
                FileStream FS = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                try
                {
                    Image ti = Image.FromStream(FS);
                    if (ti != null)
                    {
                        // resize the image if requested and valid
                        img = (Image)ti.Clone();

                        // Resizing happens only when both the width and the height are non-zero. A
                        // zero in either one returns the picture at full size.
                        if (ResizeWidth == 0 || ResizeHeight == 0)
                        {
                            img = (Image)ti.Clone();
                        }
                        else
                        {
                            img = ti.GetThumbnailImage(ResizeWidth, ResizeHeight,
                                            null, System.IntPtr.Zero);
                        }
                        ti.Dispose();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);

                }
                FS.Close();
                FS.Dispose();
            }
            return img;
        }



        /// <summary>
        /// saves the selected picture to the user pictures directory
        /// </summary>
        /// <param name="patientId">id of the patient</param>
        /// <param name="patientPicture">the image, null deletes them</param>
        /// <returns></returns>
        public bool SaveSelectedPatientPicture(int patientId, Image patientPicture)
        {
            bool retVal = false;
            try
            {
                string sFileWithoutExtension = GetPatientImageBaseFileName(patientId);

                string sPath = RegFuncs.GetPatientPicturePath();
                string sFileOnly = sPath + sFileWithoutExtension;
                // resave
                if (patientPicture != null)
                {
                    // The picture is drawn into a new bitmap of the same size and resolution, so
                    // the saved JPEG does not depend on the source image's format or stream. The
                    // casts to Bitmap throw if the image is not a Bitmap, and the catch below
                    // handles that. A resolution of 0 (Mono's for an image that names none) keeps the
                    // new bitmap's own.
                    Image img = new System.Drawing.Bitmap(patientPicture.Width, patientPicture.Height);
                    if (patientPicture.HorizontalResolution > 0 && patientPicture.VerticalResolution > 0)
                        ((Bitmap)img).SetResolution(((Bitmap)patientPicture).HorizontalResolution,
                                                     ((Bitmap)patientPicture).VerticalResolution);
                    Graphics graphic = Graphics.FromImage(img);
                    graphic.DrawImage(patientPicture, 0, 0);
                    img.Save(sFileOnly, System.Drawing.Imaging.ImageFormat.Jpeg);
                    graphic.Dispose();
                    img.Dispose();
                }
                else
                {
                    // find all files of with same name and diff extension and delete them
                    DirectoryInfo dir = new DirectoryInfo(sPath);
                    FileInfo[] fis = dir.GetFiles();
                    int indexOf;
                    string filename;
                    foreach (FileInfo fi in fis)
                    {
                        // Files without a dot, or whose name before the dot is shorter than two
                        // characters, are skipped. No patient base name is that short.
                        indexOf = fi.Name.LastIndexOf('.');
                        if (indexOf > 1)
                        {
                            filename = fi.Name.Substring(0, indexOf);
                            // The compare ignores case. Deleting every match removes the picture
                            // whatever extension it was stored with.
                            if (String.Compare(filename, sFileWithoutExtension, true) == 0)
                            {
                                fi.Delete();// Trust that only one image will match parameter.
                            }
                        }
                    }
                    File.Delete(sFileOnly);  // to be sure
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            return retVal;
        }

        public string GetPatientImageBaseFileName(int patientId)
        {
            char prefix;
            if (patientId > 0)
            {
                prefix = 'P';
            }
            else
            {
                prefix = '-';
                patientId = -patientId;
            }
            // The name is "P", then 'P' for a positive id or '-' for zero and negatives, then the
            // base-36 digits of the absolute value. For example, id 100 gives "PP2S", id -5 gives
            // "P-5" and id 0 gives "P-0". Every name is at least three characters long.
            return String.Format("P{0}{1}", prefix, itostring(patientId, 36));
        }

        // Returns a pointer to the name of an image file with any extension.
        private string GetPatientImageFileName(int patientId)
        {
            string sPath = RegFuncs.GetPatientPicturePath();
            string sFileWithoutExtension = GetPatientImageBaseFileName(patientId);
            string fileName = "";
            // Only files whose name before the extension equals the base name match. When several
            // match, the first one the directory listing returns is used. An empty string means no
            // picture exists, and GetPatientPicture tests for that.
            string[] fileNames = Directory.GetFiles(sPath, sFileWithoutExtension + ".*");
            if (fileNames.Length > 0)
            {
                fileName = fileNames[0];
            }
            return fileName;
        }
        // Mimic the conversion from a number to a hexadecimal string as done in MS VB.
        static internal string itostring(int sourceValue, short radix)
        {
            // The radix must be from 2 to 36, which is the length of the digit table. Any other
            // value throws NotSupportedException before any work is done.
            string retval = "";
            if ((radix < 2) || (radix > 36))
            {
                throw new NotSupportedException("Invalid Radix");
            }
            // Casting to uint makes a negative value come out as its 32-bit two's-complement
            // digits instead of failing. Callers here pass only non-negative values, because
            // GetPatientImageBaseFileName flips the sign first.
            uint h = (uint)sourceValue;
            if (h == 0)
            {
                retval = "0";
            }
            while (h != 0)
            {
                // Each pass puts the lowest digit in front. For example, 100 in radix 36 is 2
                // remainder 28, which gives "2S". 35 gives "Z", and 36 gives "10".
                retval = Convert.ToString("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ"[(int)(h % radix)]) + retval;
                // The division goes through long and back to uint so the unsigned value is never
                // read as a negative int. The loop ends once every digit has been taken off.
                h = (uint)((long)h / radix);
            }
            return retval;
        }
        #endregion

        #region event Handling
        /// <summary>
        /// This event fires when the POA selects a new patient, and before
        /// the new patient is totally loaded. POA need to act within the 
        /// eventHanlder but not perform any special changes then. The caller
        /// should hold the cancel flag, and be able to abort the load of new
        /// patient. Note that the old patient will still remain. 
        /// </summary>
        public event CancelablePOAssistEventHandler InfoChangingEvent;

        /// <summary>
        ///  This is a way to simplify the invocation that needs to be done
        ///  within this object, so that we can be concise when calling it.
        ///  Note that if a cancel was not sent, Cancel flag SHOULD be cleared.
        /// </summary>
        /// <param name="e">caller should create arg BEFORE passing it</param>
        public void OnInfoChanging(POAssistCancelEventArgs e)
        {
            // Subscribers set Cancel on the args. The caller reads it after this returns.
            if (InfoChangingEvent != null)
            {
                InfoChangingEvent(this, e);
            }
        }

        /// <summary>
        /// This event fires when the info associated with this object changes in
        /// memory and in the database. This event does not fire if the there is
        /// any pending cancel editing; check that case, to avoid spurious events.
        /// </summary>
        public event InfoChanged InfoChangedEvent;

        /// <summary>
        /// This is a way to simplify the invocation of the event main below that is
        /// needed for consise code.
        /// </summary>
        /// <param name="e">caller should create arg BEFORE passing it</param>
        public void OnInfoChanged(POAEventArgs e)
        {
            if (InfoChangedEvent != null)
            {
                InfoChangedEvent(this, e);
            }
        }
        #endregion

        #region clearing actions
        /// <summary>
        /// This method works with FireClearEvent parameter.
        /// </summary>
        /// <param name="FireClearEvent">determines whether to fire Changing and Changed events based on
        ///         this variable</param>
        public void Clear(bool FireClearEvent)
        {
            if (FireClearEvent == true)
            {
                // check if this can be cleared
                POAssistCancelEventArgs e = new POAssistCancelEventArgs();
                // Any subscriber can veto the clear by setting Cancel. When it does, nothing is
                // changed and no Changed event fires.
                OnInfoChanging(e);
                if (e.Cancel == true)
                {
                    return;
                }
            }
            // if there is anything that is in edit, try to cancel editing
            if (m_patient.IsInEdit() == true)
            {
                m_patient.CancelEdit();
            }

            // All local variables that relate to this patient go here, and are nulled.
            // the following members have been INSTANTIATED
            m_patient = new PatientRecord();
            
            if (m_family != null)
            {
                m_family = null;
            }
            
            // The progress, estimator, employer and referral objects are kept and told to clear
            // themselves, so subscribers that hold references to them stay attached. The carriers
            // and the address are simply dropped and reload on demand.
            if (m_progress != null)
            {
                m_progress.Clear(FireClearEvent);
            }
            
            if (m_insEstimator != null)
            {
                m_insEstimator.Clear(FireClearEvent);
            }
            
            if ( m_employer != null )
            {
                m_employer.Clear(FireClearEvent);
            }


            if (m_primaryDentalInsurance  != null)
            {
                m_primaryDentalInsurance = null;
            }

            if (m_secondaryDentalInsurance != null)
            {
                m_secondaryDentalInsurance = null;
            }

            if (m_primaryMedicalInsurance != null)
            {
                m_primaryMedicalInsurance = null;
            }

            if (m_secondaryMedicalInsurance != null)
            {
                m_secondaryMedicalInsurance = null;
            }
            
            if (m_byReferrals != null)
            {
                m_byReferrals.Clear(FireClearEvent);
            }
            if (m_byReferralMostRecent != null)
            {
                m_byReferralMostRecent = null;
            }

            if (m_toReferrals != null)
            {
                m_toReferrals.Clear(FireClearEvent);
            }
            
            if (m_address != null)
            {
                m_address = null;
            }

            // the following members have not been instantiated in the first place!
            m_primInsured = null;
            m_secInsured = null;
            m_primInsCarrier = null;
            m_secInsCarrier = null;
            m_claimInfoRec = null;
            m_primaryDentalInsuredRecord = null;
            m_secondaryDentalInsuredRecord = null;
            m_primaryMedicalInsuredRecord = null;
            m_secondaryMedicalInsuredRecord = null;


            if (FireClearEvent == true)
            {
                // The Changed event fires only when the Changing event was raised at the start, so
                // the two always come in pairs.
                OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectCleared));
            }

            return;
        }

        /// <summary>
        /// Return TRUE if the patient has a medical props in their family file.
        /// </summary>
        public bool HasMedicalInsurance
        {
            get
            {
                // Either medical insured id being non-zero counts as having medical insurance.
                if (m_patient.PrimMedInsuredId != 0 || m_patient.SecMedInsuredId != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// This function is obsolete and will be removed. Use IsValid property.
        /// </summary>
        [Obsolete]
        public bool IsValidPatient
        {
            get
            {
                if (m_patient.PatientId != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public bool IsValid
        {
            get
            {
                if (m_patient.PatientId != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// This causes the patient object (and all sub-objects to refesh themselves). Note
        /// it's use with: Progress, Estimator.
        /// </summary>
        public void Refresh()
        {
            // Note that an object that is in edit mode precludes an update, so there is generally
            // no real use for updating the values used in the edit, since we always write them out
            // and get them back anyway. This typically causes a heavy refresh!

            // refresh main
            if (m_patient.IsInEdit() != true)
            {
                // note that we construct a NEW object here to avoid any side effects
                // which may exist due to our long-lived object model
                PatientRecord tempPatientRecord = new PatientRecord(m_patient.PatientId);
                m_patient = tempPatientRecord;
            }

            // refresh estimator
            if (m_insEstimator != null)
            {
                m_insEstimator.Refresh();
            }

            // refresh progress object
            if (m_progress != null)
            {
                m_progress.Refresh();
            }

            // empty these out, they will lazy load when needed
            m_byReferrals = null;
            m_byReferralMostRecent = null;
            m_toReferrals = null;
            m_address = null;
            m_employer = null;
            m_family = null;

            m_primInsured = null;
            m_secInsured = null;
            m_primInsCarrier = null;
            m_secInsCarrier = null;
            m_claimInfoRec = null;
            m_primaryDentalInsurance = null;
            m_secondaryDentalInsurance = null;
            m_primaryMedicalInsurance = null;
            m_secondaryMedicalInsurance = null;
            m_primaryDentalInsuredRecord = null;
            m_secondaryDentalInsuredRecord = null;
            m_primaryMedicalInsuredRecord = null;
            m_secondaryMedicalInsuredRecord = null;
            
            // ObjectRefreshed fires even when the main record was kept because it was in edit.
            OnInfoChanged(new POAEventArgs(EInfoChangedReason.ObjectRefreshed));

            return;
        }

        #endregion

        #region POA object management actions
        /// <summary>
        /// This should be the primary way to select a new patient, it's based on the primary key
        /// of the patientRecord
        /// </summary>
        /// <param name="patientId">the identityfier of the new patient</param>
        public void Select(int patientId)
        {
            PatientRecord newPatient = new PatientRecord(patientId);
            Select(newPatient);

            return;

        }
        /// <summary>
        /// Use this version to select based on a record which is known to be current (i.e. someone already
        /// did a query to get the info.
        /// </summary>
        /// <param name="pr"></param>
        public void Select(PatientRecord pr)
        {
            // check if we can change to new patient
            POAssistCancelEventArgs args = new POAssistCancelEventArgs();
            // Subscribers may veto the switch. In that case the current patient stays selected and
            // nothing else happens.
            OnInfoChanging(args);
            if (args.Cancel == true)
            {
                return;
            }
            // post: we can proceed

            // This is where we unload the existing patient and make the new one
            Clear(false);

            if (m_patient.IsInEdit() == true)
            {
                m_patient.CancelEdit();
            }
            // This is where a selection should be made unless there is some kind of HARD BAL
            m_patient = pr;


            Console.WriteLine("New Patient Selected : " + Name_FML);

            // The long-lived child objects re-select against the new patient instead of being
            // recreated, so objects that hold them stay attached.
            if ( m_progress != null )
                m_progress.Select();

            if ( m_insEstimator != null )
            m_insEstimator.Refresh();
        
        

            if ( m_employer != null )
            m_employer.Refresh();
            

            if ( m_byReferrals != null )
            m_byReferrals.Select();
            
            if (m_byReferralMostRecent != null)
            {
                m_byReferralMostRecent = null;
            }

            if ( m_toReferrals != null )
            m_toReferrals.Select();
            

            OnInfoChanged(new POAEventArgs(EInfoChangedReason.NewObjectSelected));

            return;
        }

        /// <summary>
        /// This should be used to select a patient from a result of a query.
        /// </summary>
        /// <param name="sp"></param>
        public void Select(Rallato.PORep.Misc.SelectPatient.SelectPatientRecord sp)
        {
            // Only the id is taken from the query row. The full record is loaded again from the
            // database.
            Select(new PatientRecord(sp.Patientid));
            return;
        }

        /// <summary>
        /// static method which returns a list of patients in l-f-m order
        /// </summary>
        /// <param name="rangeStart">starting point for listing</param>
        /// <param name="rangeEnd">ending point for listing</param>
        /// <returns>
        /// List of Patient POA's instantiated from the range
        /// </returns>
        public static List<Patient> LoadPatientsByRange(string rangeStart, string rangeEnd)
        {
            List<Patient> list = new List<Patient>();
            // The whole table is loaded only when both ends are null or empty, or both are
            // ALL_PLACE_HOLDER. Any other pair, including null with "", goes through the
            // last-first-middle name range query.
            if ((string.IsNullOrEmpty(rangeStart) || rangeStart == ALL_PLACE_HOLDER) &&
                rangeEnd == rangeStart)
            {
                foreach (PatientRecord patientRecord in PatientRecord.LoadAll())
                {
                    list.Add(new Patient(patientRecord));
                }
            }
            else
            {
                foreach (PatientRecord patientRecord in PatientRecord.LoadByLFMNameRange(rangeStart,
                    rangeEnd))
                {
                    list.Add(new Patient(patientRecord));
                }
            }

            return list;
        }

        /// <summary>
        /// loads all the patients in the family, given the guarantor id
        /// </summary>
        /// <param name="guarantorId">the id of the guarantor</param>
        /// <returns></returns>
        public static List<Patient> LoadPatientsByFamily(int guarantorId)
        {
            List<Patient> list = new List<Patient>();
            // The family is looked up by the guarantor id. Each record is wrapped in its own
            // Patient object.
            foreach (PatientRecord patientRecord in PatientRecord.LoadFamily(guarantorId))
            {
                list.Add(new Patient(patientRecord));
            }
            return list;
        }
        #endregion

        #region Core and Critical Summary Patient Info

        /// <summary>
        ///  The one important place where the patient is identified for general route
        ///  ops. You will find this in memory most places so if it's needed use this.
        /// </summary>
		public int PatientId
        {
            get { return m_patient.PatientId; }
        }

        /// <summary>
        /// FamilyId - (called guarId in our system) is relatively self-managing
        /// and maintains all the records in the db. We don't expect the POA to
        /// ever set this by direct intervention, so we have block setting. If 
        /// that's ever needed, set to no access.
        /// </summary>
        public int FamilyId
        {
            get { return m_patient.FamilyId; }
            set { m_patient.FamilyId = value; }
        }

        /// <summary>
        /// This is a calculated value for age, as based on today and the birthDate.
        /// </summary>
        public int Age
        {
            get
            {
                // An unset birth date (DateTime.MinValue) gives an age of zero.
                if (BirthDay == DateTime.MinValue)
                    return 0;

                // Years are counted as a whole difference, and one is taken off while this year's
                // birthday is still ahead. For example, birth month 6 day 15 with today being
                // month 6 day 10 gives the year difference minus one. BirthDate and BirthDay read
                // the same field.
                return (BirthDate.Month >= DateTime.Now.Month && (BirthDate.Month != DateTime.Now.Month ||
                        BirthDate.Day > DateTime.Now.Day)) ? DateTime.Today.Year - BirthDay.Year - 1 :
                        DateTime.Today.Year - BirthDay.Year;

            }
        }

        public EPrivacyFlag PrivacyFlags
        {
            get { return m_patient.PrivacyFlags; }
        }

        /// <summary>
        /// This property points to all and only the record identifier used by
        /// foreign systems. We set this automatically anytime we create a patient
        /// and cannot edit it in the POA. POA's should not attempt to set this, 
        /// since all db-wide set data goes to the same field.
        /// </summary>
        public string PatientIdentifier
        {
            get
            {
                // A null GuidId gives an empty string. An empty GuidId falls back to the numeric
                // PatientId as text.
                if (m_patient.GuidId == null)
                    return "";
                else if (m_patient.GuidId != "")
                    return m_patient.GuidId;
                return m_patient.PatientId.ToString();
            }
            set
            {
                m_patient.GuidId = value;
            }
        }

		public DateTime ConsentDate
        {
            get
            {
                return m_patient.ConsentDate;
            }
            set
            {
                m_patient.ConsentDate = value;
            }
        }

        /// <summary>
        /// Pricing Plan of this Patient.
        /// See Pricing Tables for valid values.
        /// </summary>
        public int FeeSchedule     //in the dlg this one is called 'Pricing_Plan'
        {
            get { return m_patient.FeeSchedule; }
        }

        public bool HasMedicalAlerts
        {
            get 
            {
                return (m_patient.MedicalAlertMask != 0);
            }
        }

        /// <summary>
        /// This returns whether the patient has a Rx on file (in the database).
        /// </summary>
        public bool HasRx
        {
            get
            {
                return Shared.Legacy.LegacyFuncs.DoesPatientHaveRx(m_patient.PatientId);
            }
        }

        public bool HasReferral
        {
            get
            {
                return Shared.Legacy.LegacyFuncs.DoesPatientHaveReferral(m_patient.PatientId);
            }
        }

        /// <summary>
        /// This returns whether the patient has TP's on file (in the database).
        /// </summary>
        public bool HasTreatmentPlan
        {
            get
            {
                return Shared.Legacy.LegacyFuncs.DoesPatientHaveTreatmentPlan(m_patient.PatientId);
            }
        }

        /// <summary>
        /// This returns whether the patient has attached quesionnaires, in
        /// the database.
        /// </summary>
        public bool HasQuestionaire
        {
            get
            {
                return Shared.Legacy.LegacyFuncs.DoesPatientHaveQuestionaire(m_patient.PatientId);
            }
        }

        /// <summary>
        /// This returns whether the patient has perio charts attached, in the
        /// database.
        /// </summary>
        public bool HasPerio
        {
            get
            {
                return Shared.Legacy.LegacyFuncs.DoesPatientHavePerio(m_patient.PatientId);
            }
        }

        public bool HasDocumentCenterAttachments
        {
            get
            {
                return Shared.Legacy.LegacyFuncs.DoesPatientHaveDCAttachment(m_patient.PatientId);
            }
        }

        public long GetPatientIconsStatus
        {
            get
            {
                return Shared.Legacy.LegacyFuncs.GetPatientIconsStatus(m_patient.PatientId);
            }
        }


        /// <summary>
        /// PatientAlert is a binary flag i.e. confidential patient
        /// </summary>
        public short PatientAlert
        {
            get { return m_patient.PatientAlert; }
        }

        /// <summary>
        /// PatientStatus is enum which selects whether this patient is Patient? Guarantor? Archived? etc.
        /// </summary>
        public EPatientStatus PatientStatus
        {
            get { return m_patient.Status; }
            set { m_patient.Status = value; }
        }

        public bool GuarFlag
        {
            get { return m_patient.IsGuarantor; }
            set { m_patient.IsGuarantor = value; }
        }

        public bool HeadHFlag
        {
            get { return m_patient.IsHeadOfHouse; }
            set { m_patient.IsHeadOfHouse = value; }
        }

        public EPatientStatus Status
        {
            get { return m_patient.Status; }
            set { m_patient.Status = value; }
        }

        public string PatientStatusString
        {
            get
            {
                switch (PatientStatus)
                {
                    case EPatientStatus.Archived: return "Archived";
                    case EPatientStatus.Inactive: return "Inactive";
                    case EPatientStatus.NonPatient: return "Non-Patient";
                    case EPatientStatus.Patient: return "Patient";
                    default: return "Undefined";
                }
            }
        }
        /// <summary>
        /// BirthDay is username for BirthDate (weird)
        /// </summary>
        public DateTime BirthDay
        {
            get { return m_patient.BirthDate; }
            set { m_patient.BirthDate = value; }
        }

        /// <summary>
        /// Social Security Number (for individual identification)
        /// </summary>
        public string SSN
        {
            get 
            {
                if (m_patient.SSN == null)
                {
                    return "";
                }
                else
                {
                    return m_patient.SSN;
                }
            }
            set { m_patient.SSN = value; }
        }

        /// <summary>
        /// Drivers License (for individual identification)
        /// </summary>
        public string DriversLicense
        {
            get 
            {
                if (m_patient.DriversLicense == null)
                {
                    return "";
                }
                else
                {
                    return m_patient.DriversLicense;
                }
            }
            set { m_patient.DriversLicense = value; }
        }

        /// <summary>
        /// This is the unique identifier of the patient for medical purposes. This is different as it
        /// is a string assigned in Patient Folder. Not to be confused with PatientId which 
        /// is Primary Key to our system. REQUIRED but NEEDS NO EDITING. 
        /// Editbox on patient file tab 2.
        /// </summary>
        public string ChartNumber
        {
            get 
            {
                if (m_patient.ChartNum == null)
                {
                    return "";
                }
                else
                {
                    return m_patient.ChartNum;
                }
            }
            set { m_patient.ChartNum = value; }
        }

        /// <summary>
        /// An integer holding bitmasks for the alert dialog.
        /// Nothing in here were using currently, maybe in the future.
        /// </summary>
        public long MedicalAlertMask
        {
            get { return m_patient.MedicalAlertMask; }
            set { m_patient.MedicalAlertMask = value; }
        }

        /// <summary>
        /// This is a set of ints which must work with MedicalAlertMask, but is
        /// intended to be more OO simple to get these data out. Gets will return
        /// an array of bitmask ints to alert, and sets will update the internal
        /// data to look like it was passed.
        /// </summary>
        public int[] MedicalAlertIDList
        {
            get
            {

                if (HasMedicalAlerts)
                {
                    List<int> ids = new List<int>();
                    long bit = 1;
                    // The loop walks all 64 bits of the mask. Alert id i stands for bit i-1, so a
                    // mask of 5 (binary 101) gives the ids {1, 3}.
                    for (int i = 1; i < 65; i++)
                    {
                        if ((MedicalAlertMask & bit) == bit)
                        {
                            ids.Add(i);
                        }
                        bit <<= 1;
                    }
                    return ids.ToArray();
                }
                else
                {
                    // A mask of zero returns null, not an empty array. Callers must check for
                    // null.
                    return null;
                }
            }
            set
            {
                // set mask to 0
                MedicalAlertMask = 0;
                if (value == null)
                    return;
                long theBit;
                foreach (int id in value)
                {
                    // assume alerts begin at 1 & go up.
                    // this will select bit for 1st alert to be 1,
                    // then 0010, 0100, 1000, then 0001 0000, ... 
                    theBit = 1L << (id - 1);

                    // now just stick then dude in bitwise
                    MedicalAlertMask |= theBit;
                }
                return;
               
            }
        }

        /// <summary>
        /// Gets the address object or Creates and loads the object as needed.
        /// </summary>
        private void EnsureAddressLoaded()
        {
            if (m_address == null)
            {
                // An address id of 0 gives a blank Address. DbAdd stores it when it has been
                // modified.
                if (m_patient.AddressId != 0)
                    m_address = new Address(this, m_patient.AddressId);
                else
                    m_address = new Address();
            }
        }

        /// <summary>
        /// Home Phone is part of Address. This also loads the address if needed from the persistent.
        /// Use this version if you just need phone # for editing or viewing
        /// otherwise use the Address property and set as needed via the other propety.
        /// </summary>
        public string HomePhone
        {
            get 
            {
                EnsureAddressLoaded();
                if (m_address.Phone == null)
                {
                    return "";
                }
                else
                {
                    return m_address.Phone;
                }
            }
            set 
            {
                EnsureAddressLoaded();
                // Post: we will always also have a valid address object.
                m_address.Phone = value;
            }
        }

        /// <summary>
        /// This is a full public address object created for the patient. If
        /// this is not created and loaded appropriately, returning will ALWAYS give
        /// you an object. However it may be a blank object if there is nothing in 
        /// the DB for it. To remotely update anything the 
        /// patient should be refreshed after calling the dbc update function.
        /// </summary>
        public Address Address
        {
            get 
            {
                EnsureAddressLoaded();
                return m_address;
            }
            set
            { 
                // Storage in db relies upon the reference held by the patient
                // reffering to a valid address object, that might already be 
                // held by the db (i.e. should have an entry in the database).

                // assume user empties out the address to request wiping the db version out?
                m_address = value;
                // careatefull about nulls in this statement though. IF the user has a new patient
                // with no address, then they won't realize they need to set the addressid in memory,
                // even on a new patient/object, if not set in memory and then written, would make
                // patient.DBVersion.AddressId = 0, which is correct, but not how the 2 objects
                // look in memory, leading to bugs. ALWAYS push the db address, whether set or not
                // to ensure sync.
                if (value != null)
                {
                    m_patient.AddressId = m_address.AddressId;
                }
                else
                {
                    m_patient.AddressId = 0;
                }
            }
        }

        /// <summary>
        /// This instantiates the progress object, and the progress object are quite intimite with
        /// the patient object. The latter holds onto the POA progress and can handle that related
        /// state in memory accordingly.
        /// </summary>
        public PatientProgress Progress
        {
            get
            {
                // Created on first use. The progress object holds a reference back to this
                // patient.
                if (m_progress == null)
                {
                    m_progress = new PatientProgress(this);
                }
                return m_progress;
            }
        }

        /// <summary>
        /// Default Claim Info. You wont give ClaimInfId access.
        /// </summary>
        public ClmInfoRecord DefaultClaimInfo
        {
            get
            {
                // The claim info is loaded lazily, and only for a valid patient that has a claim
                // info id. Otherwise the property returns null.
                if ((m_claimInfoRec == null) && (IsValid) && (m_patient.ClaimInfoId != 0))
                {
                    m_claimInfoRec = new ClmInfoRecord(m_patient.ClaimInfoId);
                }
                return m_claimInfoRec;
            }
        }

        /// <summary>
        /// This returns the estimate object associated with the patient. It is owned by and
        /// created if need be through this passthru.
        /// </summary>
        public Estimator Estimator
        {
            get
            {
                // Created on first use and kept across Select, which refreshes it.
                if (m_insEstimator == null)
                {
                    m_insEstimator = new Estimator(this);
                }

                return m_insEstimator;
            }
        }
        #endregion

        #region Claim Info Validation
        /// <summary>
        /// updates the internal ClmInfoRecord object, once the selection is done from Service Page Validation Dlg
        /// </summary>
        public void UpdateClaimInfoRec(int referralId, string refIdNumber, EReferralType refIdType)
        {
            bool isNew = false;
            // Reading DefaultClaimInfo loads the stored record when the patient has one. Only a
            // patient with no claim info gets a new record, which is saved instead of updated.
            if (DefaultClaimInfo == null)
            {
                m_claimInfoRec = new ClmInfoRecord();
                isNew = true;
            }
            if (m_claimInfoRec != null)
            {
                m_claimInfoRec.ReferralId = referralId;
                m_claimInfoRec.RefIdNumber = refIdNumber;
                m_claimInfoRec.RefIdType = refIdType;
                if (isNew)
                {
                    m_claimInfoRec.Save();
                }
                else
                {
                    m_claimInfoRec.Update();
                }

                // Finally, if we just created a record, we have to link that back to the CURRENT patient object
                // in the family file table.
                if (m_patient.ClaimInfoId != m_claimInfoRec.ClaimInfId)
                {
                    m_patient.ClaimInfoId = m_claimInfoRec.ClaimInfId;
                    // above didn't have sideeffects on us so we can set the current obj and save it out to the db
                    // with below:
                    m_patient.Update();
                }
            }
        }
        #endregion

        #region Changes in Patient Info

        /// <summary>
        /// Gets the latest copy of medical alert mask from the db and informs that the change has
        /// happened. Does not bind it unless the subscribers request. Needed only if the medical history
        /// changes
        /// </summary>
        public void Klugde_RefreshMedicalAlerts()
        {
            // get new value from db
            Patient tempPatient = new Patient(this.PatientId);
            if ( tempPatient.MedicalAlertMask != MedicalAlertMask )
            {
                // update the patient
                m_patient.MedicalAlertMask = tempPatient.MedicalAlertMask;

                // inform the subscribers that a change has occurred, note that the object hasnt been updated
                // and the subscriber must either do a full refresh or at least a manual reload.
                OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified));
            }
            return;
        }

        /// <summary>
        /// Gets the latest copy of patient referral from the db and informs that the change has
        /// happened. Does not bind it unless the subscribers request. Needed only if the medical history
        /// changes
        /// </summary>
        public void Kludge_RefreshPatientReferral()
        {
            OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified));
            return;
        }

        /// <summary>
        /// Gets the latest copy of patient alert from the db and informs that the change has
        /// happened. Does not bind it unless the subscribers request. Needed only if there is
        /// a change in the regular or confidential alerts
        /// </summary>
        public void Klugde_RefreshPatientAlerts()
        {
            // get new value from db
            Patient tempPatient = new Patient(this.PatientId);
            if (tempPatient.PatientAlert != PatientAlert)
            {
                // update the patient
                m_patient.PatientAlert = tempPatient.PatientAlert;

                // inform the subscribers that a change has occurred, note that the object hasnt been updated
                // and the subscriber must either do a full refresh or at least a manual reload.
                OnInfoChanged(new POAEventArgs(EInfoChangedReason.SpecificDataModified));
            }
            return;
        }

        #endregion

        #region referral objects and accessors
        public string PrimaryProviderId
        {
            get 
            {
                if (m_patient.PrimProviderId == null)
                {
                    return "";
                }
                else
                {
                    return m_patient.PrimProviderId;
                }
            }
            set { m_patient.PrimProviderId = value; }
        }
        
        public string SecondaryProviderId
        {
            get 
            {
                if (m_patient.SecProviderId == null)
                {
                    return "";
                }
                else
                {
                    return m_patient.SecProviderId;
                }
            }
            set { m_patient.SecProviderId = value; }
        }

        public Provider PrimaryProvider
        {
            get { return RallatoSysCache.Users.FindById(m_patient.PrimProviderId); }
        }

        #endregion

        #region Employer Object and accessors
        public Employer PatientEmployer
        {
            get
            {
                if (m_employer == null)
                {
                    // With no employer id, a blank Employer is created. SaveRelatedData adds it
                    // when it is modified.
                    if (EmployerId != 0)
                        m_employer = new Employer(this);
                    else
                        m_employer = new Employer();
                }
                return m_employer;
            }

            set
            {
                m_employer = value;
                // The EmployerId is kept in step, the same way as for the address. Null sets it to
                // 0.
                if (m_employer != null)
                {
                    m_patient.EmployerId = m_employer.EmployerId;
                }
                else
                {
                    m_patient.EmployerId = 0;
                }
            }
        }

        internal int EmployerId
        {
            get { return m_patient.EmployerId; }
        }

        #endregion

        #region Insurance Object and accessors
        
        /// <summary>
        /// returns the insurance carrier for primary dental insurance, if available.
        /// </summary>
         public Insurance.InsuranceCarrier PrimaryDentalInsurance
        {
            get
            {
                if (!HasPrimaryDentalIns)
                {
                    return null;
                }
                // The carrier is built from the plan id in the cached insured record, and only
                // when the patient has an insured id. Otherwise the getter returns null.
                if (m_primaryDentalInsurance == null)
                {
                    InsuredRecord insuredRecord = PrimaryDentalInsuranceRecord;
                    m_primaryDentalInsurance = new Rallato.POAssist.Insurance.DentalCarrier(this, insuredRecord.InsPlanId);
                }
                return m_primaryDentalInsurance;
               
            }
            set 
            {
                // ignore if doesnt have ins.
                if (!HasPrimaryDentalIns)
                {
                    return;
                }
                m_primaryDentalInsurance = value;
                // Only the insured record in memory changes here. The database sees the new plan
                // when SaveRelatedData writes the record.
                if (value != null)
                {
                    PrimaryDentalInsuranceRecord.InsPlanId = m_primaryDentalInsurance.CarrierId;
                }
                else
                {
                    PrimaryDentalInsuranceRecord.InsPlanId = 0;
                }
            }
        }


         /// <summary>
         /// returns the subscriber Patient object for the primary insurance, which may not be this patient.
         /// </summary>
         public Patient PrimaryDentalInsuranceSubscriber
         {
             get
             {
                 if (!HasPrimaryDentalIns)
                 {
                     return null;
                 }
                 InsuredRecord ir = PrimaryDentalInsuranceRecord;
                 // When the subscriber is someone else, a new Patient is loaded on every call.
                 // Callers should keep the result rather than read the property again and again.
                 if (ir.InsPartyId == m_patient.PatientId)
                 {
                     // primary patient is the subscriber
                     return this;
                }
                else
                {
                    // other patient is the subscriber
                    return new Patient(ir.InsPartyId);
                }
            }
        }

         /// <summary>
         /// return the ID number for the insurance. The ID will be unique for from insurance to insurance.
         /// It is a bit for the records to keep zillions of copies around for each subscriber, but it allows
         /// us to keep an association with the record directly.
         /// </summary>
         public string PrimaryDentalInsuranceIDNum
         {
             get
             {
                 if (!HasPrimaryDentalIns)
                 {
                     return null;
                 }
                 InsuredRecord ir = PrimaryDentalInsuranceRecord;
                 return ir.IdNum;
                 
             }
             set
             {
                 // ignore if doesnt have ins.
                 if (HasPrimaryDentalIns)
                 {
                     PrimaryDentalInsuranceRecord.IdNum = value;
                 }
             }
         }

        /// <summary>
        /// This returns the insured record that is held UNDER the patient. This object will not be
        /// updated automatically; you must call Update() to save your updated data.
        /// </summary>
        internal InsuredRecord PrimaryDentalInsuranceRecord
        {
            get
            {
                
                // This is cached after the first load. Clear and Refresh drop the cache.
                if ((m_primaryDentalInsuredRecord == null) && (HasPrimaryDentalIns))
                {
                    m_primaryDentalInsuredRecord = new InsuredRecord(
                        m_patient.PrimInsuredId);
                }
                return m_primaryDentalInsuredRecord;
            }
        }

        public short PriInsRelationship
        {
            get { return m_patient.PrimInsRelation; }
            set { m_patient.PrimInsRelation = value; }
        }

        public short SecInsRelationship
        {
            get { return m_patient.SecInsRelation; }
            set { m_patient.SecInsRelation = value; }
        }

        public short PriMedInsRelationship
        {
            get { return m_patient.PrimMedInsRelation; }
            set { m_patient.PrimMedInsRelation = value; }
        }

        public short SecMedInsRelationship
        {
            get { return m_patient.SecMedInsRelation; }
            set { m_patient.SecMedInsRelation = value; }
        }

        /// <summary>
        /// returns the insurance carrier for primary dental insurance, if available.
        /// </summary>
        public InsuranceCarrier SecondaryDentalInsurance
        {
            get
            {
                if (!HasSecondaryDentalIns)
                {
                    return null;
                }
                if (m_secondaryDentalInsurance == null)
                {
                    InsuredRecord insuredRecord = SecondaryDentalInsuranceRecord;
                    m_secondaryDentalInsurance = new Rallato.POAssist.Insurance.DentalCarrier(this, insuredRecord.InsPlanId);
                }
                return m_secondaryDentalInsurance;
            }
            set
            {
                // ignore if doesnt have ins.
                if (!HasSecondaryDentalIns)
                {
                    return;
                }
                m_secondaryDentalInsurance = value;
                if (value != null)
                {
                    SecondaryDentalInsuranceRecord.InsPlanId = m_secondaryDentalInsurance.CarrierId;
                }
                else
                {
                    SecondaryDentalInsuranceRecord.InsPlanId = 0;
                }
            }

        }

        /// <summary>
        /// return the ID number for the insurance. The ID will be unique for from insurance to insurance.
        /// It is a bit for the records to keep zillions of copies around for each subscriber, but it allows
        /// us to keep an association with the record directly.
        /// </summary>
        public string SecondaryDentalInsuranceIDNum
        {
            get
            {
                if (!HasSecondaryDentalIns)
                {
                    return null;
                }
                InsuredRecord ir = SecondaryDentalInsuranceRecord;
                return ir.IdNum;
            }
            set
            {
                // ignore if doesnt have ins.
                if (HasSecondaryDentalIns)
                {
                    SecondaryDentalInsuranceRecord.IdNum = value;
                }
            }
        }

        /// <summary>
        /// returns the subscriber Patient object for the primary insurance, which may not be this patient.
        /// </summary>
        public Patient SecondaryDentalInsuranceSubscriber
        {
            get
            {
                if (!HasSecondaryDentalIns)
                {
                    return null;
                }
                InsuredRecord ir = SecondaryDentalInsuranceRecord;
                if (ir.InsPartyId == m_patient.PatientId)
                {
                    // primary patient is the subscriber
                    return this;
                }
                else
                {
                    // other patient is the subscriber
                    return new Patient(ir.InsPartyId);
                }
            }
        }
        /// <summary>
        /// This returns the insured record that is held UNDER the patient. This object will not be
        /// updated automatically; you must call Update() to save your updated data.
        /// </summary>
        internal InsuredRecord SecondaryDentalInsuranceRecord
        {
            get
            {

                if ((m_secondaryDentalInsuredRecord == null) && (HasSecondaryDentalIns))
                {
                    m_secondaryDentalInsuredRecord = new InsuredRecord(
                        m_patient.SecInsuredId);
                }
                return m_secondaryDentalInsuredRecord;
            }
        }


        /// <summary>
        /// returns the insurance carrier for primary dental insurance, if available.
        /// </summary>
        public InsuranceCarrier PrimaryMedicalInsurance
        {
            get
            {

                if (!HasPrimaryMedicalInsurance)
                {
                    return null;
                }

                if (m_primaryMedicalInsurance == null)
                {
                    // This reads a fresh insured record each time the carrier is built, not the
                    // cached PrimaryMedicalInsuranceRecord.
                    InsuredRecord insuredRecord = new InsuredRecord(m_patient.PrimMedInsuredId);
                    m_primaryMedicalInsurance = new Rallato.POAssist.Insurance.MedicalCarrier(this, insuredRecord.InsPlanId);
                }
                return m_primaryMedicalInsurance;
            }
            set
            {
                // ignore if doesnt have ins.
                if (!HasPrimaryMedicalInsurance)
                {
                    return;
                }
                m_primaryMedicalInsurance = value;
                if (value != null)
                {
                    PrimaryMedicalInsuranceRecord.InsPlanId = m_primaryMedicalInsurance.CarrierId;
                }
                else
                {
                    PrimaryMedicalInsuranceRecord.InsPlanId = 0;
                }
            }

        }
        /// <summary>
        /// returns the subscriber Patient object for the primary medicalinsurance, which may not be this patient.
        /// </summary>
        public Patient PrimaryMedicalInsuranceSubscriber
        {
            get
            {
                if (!HasPrimaryMedicalInsurance)
                {
                    return null;
                }
                // This also loads the insured record anew on every call, apart from the cache.
                InsuredRecord ir = new InsuredRecord(m_patient.PrimMedInsuredId);
                if (ir.InsPartyId == m_patient.PatientId)
                {
                    // primary patient is the subscriber
                    return this;
                }
                else
                {
                    // other patient is the subscriber
                    return new Patient(ir.InsPartyId);
                }
            }
        }
		  /// <summary>
        /// return the ID number for the medicalinsurance. The ID will be unique for from insurance to insurance.
        /// It is a bit for the records to keep zillions of copies around for each subscriber, but it allows
        /// us to keep an association with the record directly.
        /// </summary>
        public string PrimaryMedicalInsuranceIDNum
        {
            get
            {
                if (!HasPrimaryMedicalInsurance)
                {
                    return null;
                }
                InsuredRecord ir = PrimaryMedicalInsuranceRecord;
                return ir.IdNum;
            }
            set
            {
                // ignore if doesnt have ins.
                if (HasPrimaryMedicalInsurance)
                {
                    PrimaryMedicalInsuranceRecord.IdNum = value;
                }
            }
        }
        /// <summary>
        /// This returns the insured record that is held UNDER the patient. This object will not be
        /// updated automatically; you must call Update() to save your updated data.
        /// </summary>
        internal InsuredRecord PrimaryMedicalInsuranceRecord
        {
            get
            {

                if ((m_primaryMedicalInsuredRecord == null) && (HasPrimaryMedicalInsurance) )
                {
                    m_primaryMedicalInsuredRecord = new InsuredRecord(
                        m_patient.PrimMedInsuredId);
                }
                return m_primaryMedicalInsuredRecord;
            }
        }

		/// <summary>
        /// returns the insurance carrier for primary dental insurance, if available.
        /// </summary>
        public InsuranceCarrier SecondaryMedicalInsurance
        {
            get
            {

                if (!HasSecondaryMedicalInsurance)
                {
                    return null;
                }

                if (m_secondaryMedicalInsurance == null)
                {
                    InsuredRecord insuredRecord = SecondaryMedicalInsuranceRecord;
                    m_secondaryMedicalInsurance = new Rallato.POAssist.Insurance.MedicalCarrier(this, insuredRecord.InsPlanId);
                }
                return m_secondaryMedicalInsurance;
            }
            set
            {
                // ignore if doesnt have ins.
                if (!HasSecondaryMedicalInsurance)
                {
                    return;
                }
                m_secondaryMedicalInsurance = value;
                if (value != null)
                {
                    SecondaryMedicalInsuranceRecord.InsPlanId = m_secondaryMedicalInsurance.CarrierId;
                }
                else
                {
                    SecondaryMedicalInsuranceRecord.InsPlanId = 0;
                }
            }
        }
        /// <summary>
        /// returns the subscriber Patient object for the primary medicalinsurance, which may not be this patient.
        /// </summary>
        public Patient SecondaryMedicalInsuranceSubscriber
        {
            get
            {
                if (!HasSecondaryMedicalInsurance)
                {
                    return null;
                }
                InsuredRecord ir = SecondaryMedicalInsuranceRecord;
                if (ir.InsPartyId == m_patient.PatientId)
                {
                    // primary patient is the subscriber
                    return this;
                }
                else
                {
                    // other patient is the subscriber
                    return new Patient(ir.InsPartyId);
                }
            }
        }
        /// <summary>
        /// return the ID number for the medicalinsurance. The ID will be unique for from insurance to insurance.
        /// It is a bit for the records to keep zillions of copies around for each subscriber, but it allows
        /// us to keep an association with the record directly.
        /// </summary>
        public string SecondaryMedicalInsuranceIDNum
        {
            get
            {
                if (!HasSecondaryMedicalInsurance)
                {
                    return null;
                }
                InsuredRecord ir = SecondaryMedicalInsuranceRecord;
                return ir.IdNum;
            }
            set
            {
                // ignore if doesnt have ins.
                if (HasSecondaryMedicalInsurance)
                {
                    SecondaryMedicalInsuranceRecord.IdNum = value;
                }
            }
        }

        /// <summary>
        /// This returns the insured record that is held UNDER the patient. This object will not be
        /// updated automatically; you must call Update() to save your updated data.
        /// </summary>
        internal InsuredRecord SecondaryMedicalInsuranceRecord
        {
            get
            {

                if ((m_secondaryMedicalInsuredRecord == null) && (HasSecondaryMedicalInsurance))
                {
                    m_secondaryMedicalInsuredRecord = new InsuredRecord(
                        m_patient.SecMedInsuredId);
                }
                return m_secondaryMedicalInsuredRecord;
            }
        }
        #endregion

        #region referral properties
        /// <summary>
        /// made by own patient
        /// </summary>
        public PatientReferrals ToReferrals
        {
            get
            {
                if (m_toReferrals == null)
                {
                    // Created on first use and then kept. Clear and Select reuse it rather than
                    // replacing it.
                    m_toReferrals = new PatientReferrals(this, EProviderReferralType.ToReferral);
                }
                return m_toReferrals;
            }
        }

        /// <summary>
        /// Made by other patients
        /// </summary>
        public PatientReferrals ByReferrals
        {
            get
            {
                if (m_byReferrals == null)
                {
                    m_byReferrals = new PatientReferrals(this, EProviderReferralType.ByReferral);
                }
                return m_byReferrals;
            }
        }

        public ReferredEntityBase ByReferralMostRecent
        {
            get
            {
                // Loaded once and cached. Clear, Refresh and Select reset it so it follows the
                // current patient.
                if (m_byReferralMostRecent == null)
                    m_byReferralMostRecent = ReferredEntityBase.PatientMostRecentReferredBy(this);

                return m_byReferralMostRecent;
            }
        }
        #endregion

        #region private and dumb properties
        /// <summary>
        /// (boolean) Check if patient has primary insurance from the associated InsuredRecord and return the result.
        /// </summary>
        public bool HasPrimaryDentalIns
        {
            get
            {
                
                if (m_patient.PrimInsuredId == 0)  // If InsuredId is 0, then the Patient doesn't have dental Ins
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// (boolean) has dessecondary dental insurance ?
        /// </summary>
        public bool HasSecondaryDentalIns
        {
            get
            {
                // True exactly when SecInsuredId is non-zero.
                return !((m_patient.SecInsuredId == 0) ? true : false);

            }
        }

        /// <summary>
        /// (boolean) This property returns a flag to indicate whether the patient's has
        /// a primary medical insurance information. a flag is returned to indicate whether
        /// there is med Ins data linked to the PrimMedInsuredId value in the patient table.
        /// </summary>
        /// <returns></returns>
        public bool HasPrimaryMedicalInsurance
        {
            get
            {
                if (m_patient.PrimMedInsuredId != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// This property returns a flag to indicate whether the patient's has
        /// a secondary medical insurance information. a flag is returned to indicate whether
        /// there is med Ins data linked to the SecMedInsuredId value in the Patient record.
        /// </summary>
        /// <returns></returns>
        public bool HasSecondaryMedicalInsurance
        {
            get
            {
                if (m_patient.SecMedInsuredId != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        [Obsolete(" this should be internally used only, see InsuredPrimaryDental")]
        public InsuredRecord PrimInsured
        {
            get
            {
                if (m_primInsured == null)
                {
                    m_primInsured = new InsuredRecord(m_patient.PrimInsuredId);
                }
                return m_primInsured;
            }
        }

        // primary sec insured key

        //if the memeber is null return the record of the insured - Builds new info (cannot add!)
		[Obsolete()]
        public InsuredRecord SecInsured
        {
            get
            {
                if (m_secInsured == null)
                {
                    m_secInsured = new InsuredRecord(m_patient.SecInsuredId);
                }
                return m_secInsured;
            }
        }
        [Obsolete("Use PrimaryDentalInsurance property instead")]
        public InsCarrierRecord PrimaryInsuranceCarrier
        {
            get
            {
                // This builds from the obsolete PrimInsured record, which is loaded separately
                // from PrimaryDentalInsuranceRecord.
                if (m_primInsCarrier == null)
                {
                    m_primInsCarrier = new InsCarrierRecord(this.PrimInsured.InsPlanId);
                }
                return m_primInsCarrier;
            }
        }
        [Obsolete("Use SecondardyDentalInsurance properity instead")]
        public InsCarrierRecord SecondaryInsuranceCarrier
        {
            get
            {
                if (m_secInsCarrier == null)
                {
                    m_secInsCarrier = new InsCarrierRecord(this.SecInsured.InsPlanId);
                }
                return m_secInsCarrier;
            }
        }
        #endregion

        #region IDocumentAttachmentEntity methods and props

        /// <summary>
        /// The key ties Document Center attachments to this patient's id. A new patient has id 0
        /// until saved.
        /// </summary>
        public DocumentAttachmentKey AttachmentKey
        {
            get 
            { return new DocumentAttachmentKey() 
                { ForiegnKey = PatientId, 
                  Type = EAttachmentEntityType.Patient 
                }; 
            }
        }
        #endregion

        #region User Name Formats
        /// <summary>
        /// First Middle Last, middle not included if non-existant
        /// </summary>
        public string Name_FML
        {
            get
            {
                string name = FirstName + " ";
                // For example, "Ann Q. Roe", and with no middle name "Ann Roe". A period is always
                // added after the middle name.
                if (MiddleName.Length > 0) name += MiddleName + ". ";
                name += LastName;
                return name;
            }
        }

        /// <summary>
        /// Last(, FirstMiddle)
        /// </summary>
        public string Name_LFM  // First, Middle,Last
        {
            get
            {
                string name = LastName + ", ";
                name += FirstName;
                // For example, "Roe, Ann Q". No period is added here, unlike Name_FML.
                if (MiddleName.Length > 0) name += " " + MiddleName;
                return name;
            }
        }
        /// <summary>
        /// (Title) Last, First Middle
        /// </summary>
        
        public string Name_TLFM  // First, Middle,Last
        {
            get
            {
               // A null or empty title gives plain Name_LFM.
               if ( Title == null || Title.Length == 0)
                { 
                   return Name_LFM;
                }
                return String.Format("{0} {1}",Title,Name_LFM);
            }
        }

        /// <summary>
        /// Last( (Preferred) ), First Middle
        /// </summary>
        public string Name_LFMP  // Last, First, Middle(Preferred)
        {
            get
            {
                // The preferred name goes in parentheses only when it is set. For example, "Roe,
                // Ann Q (Annie)".
                if (PreferredName.Length != 0)
                {
                    return String.Format("{0} ({1})", Name_LFM, PreferredName);
                }
                return Name_LFM;
            }
        }

        /// <summary>
        /// Last(, FirstMiddle[ChartNumber])
        /// </summary>
        public string Name_LFMP_Chart		// Last, First, Middle (Preferred) [ChartNumber] 
        {
            get
            {
                // With a chart number the result includes the preferred name, for example "Roe,
                // Ann (Annie) [001234]". Without one it falls back to Name_LFM, which has no
                // preferred name.
                if (!string.IsNullOrEmpty(ChartNum))
                {
                    // The chart number is read straight from the record, and ChartNum can be null.
                    return String.Format("{0} [{1}]", Name_LFMP, m_patient.ChartNum);
                }
                return Name_LFM;
            }
        } 

        public string Name_LFMP_Chart_PRIVACY  // First, Middle,Last[ChartNumber] - privacy indication
        {
            get
            {
                string name = Name_LFMP_Chart;
                // Any privacy flag at all adds the suffix. The flags are not told apart.
                if (PrivacyFlags != EPrivacyFlag.None)
                {
                    name += " - PRIVACY REQUESTS";
                }
                return name;
            }
        }

        /// <summary>
        /// First, Middle, Last Title
        /// </summary>
        public string Name_FMLT		// First, Last Title
        {
            get
            {
                // Only a null title is left out. An empty title still adds a trailing space.
                if (m_patient.Title == null)
                {
                    return Name_FML;
                }
                else
                {
                    return Name_FML + " " + m_patient.Title;
                }
            }
        }

        /// <summary>
        /// (LastName, FirstName MiddleName) - plus an option asterisk - indicating that this patient
        /// has privacy requsted restrictions. From the privacy flags and so forth. If none, the asterisk
        /// won't appear.
        /// </summary>
		public string Name_LFMP_PRIVACY			// Last, First, Middle (Preferred) - privacy?
        {
            get
            {
                string name = Name_LFMP;
                if (PrivacyFlags != EPrivacyFlag.None)
                {
                    name += " - PRIVACY REQUESTS";
                }
                return name;
            }
        } // First, Middle,Last - privacy indication

        /// <summary>
        /// The node for DC attachment should look like.
        /// </summary>
        public string Name_AttachmentNode
        {
            get
            { 
                return Name_LFMP_Chart;
            }
        }

        /// <summary>
        /// Used for message box titles whenever formatting as self patient (merged
        /// to multi objects). Format similar to LFM_PRIVACY, but includes chart
        /// number.
        /// </summary>
        public string Name_TitleBar
        {
            get
            {
                return Name_LFMP_Chart_PRIVACY;
            }
        }

        #endregion

        #region individual property accessors for the core patientRecord
        /// <summary>
        /// FirstName - Required. Editbox on patient file tab 1.
        /// </summary>
		public string FirstName
        {
            get
            {
                if (m_patient.FirstName == null)
                {
                    return "";
                }
                else
                {
                    return m_patient.FirstName;
                }
            }
            set { m_patient.FirstName = value; }
        }
		
        /// <summary>
        /// LastName - Required. Editbox on patient file tab 1.
        /// </summary>
		public string LastName
        {
            get
            {
                if (m_patient.LastName == null)
                {
                    return "";
                }
                else
                {
                    return m_patient.LastName;
                }
            }
            set { m_patient.LastName = value; }
        }
		
        /// <summary>
        /// MiddleName - Required. Editbox on patient file tab 1.
        /// </summary>
		public string MiddleName
        {
            get
            {
                if (m_patient.MiddleName == null)
                {
                    return "";
                }
                else
                {
                    return m_patient.MiddleName;
                }
            }
            set { m_patient.MiddleName = value; }
        }
		
        /// <summary>
        /// PreferredName - Required. Editbox on patient file tab 1.
        /// </summary>
		public string PreferredName
        {
            get
            {
                if (m_patient.PreferredName == null)
                {
                    return "";
                }
                else
                {
                    return m_patient.PreferredName;
                }
            }
            set { m_patient.PreferredName = value; }
        }
        /// <summary>
        /// This updates the patient in memory and the DB if need be for the
        /// default claim information defaults for future sessions. 
        /// </summary>
        public bool UpdatedPatientClaimInfoId(int newId)
        {
            bool ret = false;
            // The patient row is written only when the id differs. The method returns true only
            // when it changed and the update succeeded.
            if (m_patient.ClaimInfoId != newId)
            {
                m_patient.ClaimInfoId = newId;
                if (m_patient.Update() == true)
                {
                    ret = true;
                }
            }
            return ret;
        }

        public int DefaultClaimInfoId
        {
            get
            {
                return m_patient.ClaimInfoId;
            }
        }

		public int GuarantorId
        {
            get { return m_patient.GuarantorId; }
            // Setting the guarantor also moves the patient to that guarantor's family, so the two
            // ids always match after a set.
            set { m_patient.GuarantorId = value; m_patient.FamilyId = value; }
        }
		
        /// <summary>
        /// returns the family associated with this patient. If not valid patient,
        /// will return a NULL member collection.
        /// </summary>
		public Patient[] FamilyMembers
        {
            get
            {
            	// The family is loaded once and then cached until Clear, Refresh or Select drops
            	// it.
            	if (m_family == null)
				{
                    m_family = new Family(this);
                }
                return m_family.Members;
            }
        }

        /// <summary>
        /// if the person referenced is married, this is their spouse. if they are
        /// not married, the return patient will be null.
        /// </summary>
		public Patient Spouse
        {
            get
            {
                // Only a FamPos of 2 counts as married. The spouse is the first other family
                // member who also has FamPos 2, or null when there is none.
                if (this.FamPos == 2)
                {
                    Patient[] family = FamilyMembers;
                    if (family != null)
                    {
                        foreach (Patient p in family)
                        {
                            if (p.FamPos == 2 && p.PatientId != this.PatientId)
                            {
                                return p;
                            }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The guarantor is the key holder (i.e. the guy that owns the family record.)
        /// </summary>
        public Patient Guarantor
        {
            get
            {
                // A patient whose id equals the guarantor id is its own guarantor. Otherwise the
                // guarantor is looked up among the family members, and the result is null when not
                // found.
                if (this.PatientId == this.GuarantorId)
                {
                    // This is the guarantor
                    return this;
                }
                else
                {
                    // This patient is not the guarantor
                    Patient[] family = FamilyMembers;
                    if (family != null)
                    {
                        foreach (Patient p in family)
                        {
                            if (p.PatientId == this.GuarantorId)
                            {
                                return p;
                            }
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// This interface transfers the Email address to and from the database.
        /// Set never saves, only updates in memory! 
        /// </summary>
        public string Email_Address
        {
            get
            {
                return m_patient.Email;
            }
            set
            {
                m_patient.Email = value;
            }
        }

        /// <summary>
        /// Title is a text data which pre-suffixes a name as either written first
        /// or which goes in front of a name when spoken/typed. Not available from
        /// POA EXCEPT To specify whether on a form you want "WELCOME FirstName_LastName" or
        /// "Welcome Title FirstName_LastName" whther you want to style the letter.
        /// This holds an object interface to the db.
        /// </summary>
		public string Title
        {
            get
            {
                return m_patient.Title;
            }
            set
            {
                m_patient.Title = value;
            }
        }

        /// <summary>
        /// This is a "Nickname" for a user i.e. Joseph or Joey. Only auto filled in CH19pp0 for
        /// one page and unedited since then.
        /// </summary>
		public string Salutation
        {
            get
            {
                return m_patient.Salutation;
            }
            set
            {
                m_patient.Salutation = value;
            }
        }

        /// <summary>
        /// WorkPhone holds the Work Phone Number for a patient and is in a.phone #,
        /// no format checking. 
        /// Editbox on patient file tab 1.
        /// </summary>
		public string WorkPhone
        {
            get
            {
                return m_patient.WorkPhone;
            }
            set
            {
                m_patient.WorkPhone = value;
            }
        }

        /// <summary>
        /// WorkExtension holds the work extension number, no format checking. 
        /// Editbox on patient file tab 1.
        /// </summary>
		public string WorkExt
        {
            get
            {
                return m_patient.WorkExt;
            }
            set
            {
                m_patient.WorkExt = value;
            }
        }

        /// <summary>
        /// WorkBestTime holds a string value that a dentist or any other person here
        /// can interpret. It is based on Business Hours. Somewhat loose formatting.
        /// Editbox on patient file tab 1.
        /// </summary>
		public string BestTime
        {
            get
            {
                return m_patient.BestTime;
            }
            set
            {
                m_patient.BestTime = value;
            }
        }

		/// <summary>
        /// Fax number, no formatting done. 
        /// Editbox on patient file tab 1.
        /// </summary>
        public string Fax
        {
            get
            {
                return m_patient.Fax;
            }
            set
            {
                m_patient.Fax = value;
            }
        }

        /// <summary>
        /// A phone number for a person having some kind of relationship with
        /// the family. No object currently assigned to it.
        /// </summary>
		public string OtherPhone
        {
            get
            {
                return m_patient.OtherPhone;
            }
            set
            {
                m_patient.OtherPhone = value;
            }
        }

        /// <summary>
        /// Mobile number, no formating done. 
        /// Editbox on patient file tab 1.
        /// </summary>
		public string MobilePhone
        {
            get
            {
                return m_patient.Pager;
            }
            set
            {
                m_patient.Pager = value;
            }
        }

		/// <summary>
        /// Chart Num is a Chart num required by our verification system.
        /// Editbox on patient file tab 2.
        /// </summary>
        public string ChartNum
        {
            get
            {
                return m_patient.ChartNum;
            }
            set
            {
                m_patient.ChartNum = value;
            }
        }

        /// <summary>
        /// IsGuarantor says whether the patient should be considered a
        /// guarantor. It will always be true if this is the case and 
        /// f'ing with that will likely cause data to rupture.
        /// Checkbox on patient file tab 1.
        /// </summary>
		public bool IsGuarantor
        {
            get
            {
                return m_patient.IsGuarantor;
            }
            set
            {
                m_patient.IsGuarantor = value;
            }
        }

        /// <summary>
        /// IsInsSubcriber says whether this patient has insurance under
        /// their own credit rating. The user in memory can say yes, but adding
        /// and removing insurance information will make the def corrent and
        /// will leak out to the database. Therefore don't plan for this cacl info
        /// to carry much weight and dont be all that concerned if guarantor is a name
        /// in value2. (TRUE to say for grading).
        /// Checkbox on patient file tab 3.
        /// </summary>
		public bool IsInsSubcriber
        {
            get
            {
                return m_patient.IsInsSubcriber;
            }
            set
            {
                m_patient.IsInsSubcriber = value;
            }
        }

        /// <summary>
        /// IsHeadOfHouse will determines whether this patient is the head of the
        /// family HOUSE. Notice that this is NOT the same as the guarantor report, which
        /// will eventually become a financial responsibility list. For now, it is not
        /// well used because our company traditionally only works with one family in
        /// a house. (FamilyIds are marked tho in case we need to start multiple families
        /// in the same garage or something).
        /// Checkbox on patient file tab 1.
        /// </summary>
		public bool IsHeadOfHouse
        {
            get
            {
                return m_patient.IsHeadOfHouse;
            }
            set
            {
                m_patient.IsHeadOfHouse = value;
            }
        }

        /// <summary>
        /// Identifies whether a patient in our system is male or female.
        /// Radio buttons group on patient file tab 1.
        /// </summary>
		public EPatientGender Gender
        {
            get
            {
                // Any stored value other than "M", including null, reads as Female.
                if (m_patient.Gender == "M")
                {
                    return EPatientGender.Male;
                }
                return EPatientGender.Female;
            }
            set
            {
                if (value == EPatientGender.Male)
                {
                    m_patient.Gender = "M";
                }
                else
                {
                    m_patient.Gender = "F";
                }
            }
        }

        /// <summary>
        /// FamPos describes what position the person plays inside the family
        /// - do not mess!
        /// Editbox on patient file tab 3.
        /// </summary>
		public short FamPos
        {
            get
            {
                return m_patient.FamPos;
            }
            set
            {
                m_patient.FamPos = value;
            }
        }

        /// <summary>
        /// Prob related to a combobox entry, this allows the user to select the
        /// code that defines the relationship of the patient rel. to their primary
        /// insured person. Editbox on patient file tab 1.
        /// Editbox on patient file tab 3.
        /// </summary>
        public short PrInsCDADepCode
        {
            get
            {
                return m_patient.PrInsCDADepCode;
            }
            set
            {
                m_patient.PrInsCDADepCode = value;
            }
        }

        /// <summary>
        /// Lets user define how the hell someone relates to the person holding the
        /// secondary ins. Editbox on patient file tab 3.
        /// </summary>
        public short ScInsCDADepCode
        {
            get
            {
                return m_patient.ScInsCDADepCode;
            }
            set
            {
                m_patient.ScInsCDADepCode = value;
            }
        }

        /// <summary>
        /// Property for Date of Birth.
        /// Combobox on Patient File tab 1 containing all info.
        /// </summary>
        public DateTime BirthDate
        {
            get
            {
                return m_patient.BirthDate;
            }
            set
            {
                m_patient.BirthDate = value;
            }
        }

        /// <summary>
        /// Simple property (not in GUI!) to determine the firstvisit date of the
        /// patient. We mgiht not need this in our current level of build.
        /// </summary>
        public DateTime FirstVisit
        {
            get
            {
                return m_patient.FirstVisit;
            }
            set
            {
                m_patient.FirstVisit = value;
            }
        }

        /// <summary>
        /// LastVisit indicates the last visit that a patient has had, and we should
        /// use this as the primary keystone for when people have been in and out of
        /// the practice. Probably the most important date in POA.
        /// </summary>
        public DateTime LastVisit
        {
            get
            {
                return m_patient.LastVisit;
            }
            set
            {
                m_patient.LastVisit = value;
            }
        }
		#endregion

        #region Class Database Support Methods
        /// <summary>
        ///  This routine actually loops through child records, like employer and set
        ///  up faster configs.
        /// </summary>
        /// <returns></returns>
        private DBOpResult SaveRelatedData()
        {
            // assume the object has been fixed up to the determination of adding or updating
            // and has had set up the related other sub-objects, if any, to allow pushing of
            // data. base try?
            DBOpResult res = new DBOpResult(EDBResult.Success);

            // Yeah, this kinda sucks, but it's reuseable, and works...
            // The trouble is that we've got master objects and children.
            //  for example, this is a master object patient, and the 
            //  employer is a child. Employer has no children, so one
            //  function is okay, but the dental and medical insurance 
            //  classes each have 1 primary parent (insurance carrier)
            //  and have 1 child (insured record). So managing these
            //  becomes nuts.


            if (m_address != null)
            {
                if (m_address.IsModified == true)
                {
                    if (m_address.AddressId == 0)
                    {
                        res = m_address.DbAdd();
                    }
                    else
                    {
                        res = m_address.DbUpdate();
                    }
                    // do synch things
                }
                m_patient.AddressId = m_address.AddressId;
            }

            if (m_employer != null)
            {
                // From here on, each step runs only while every earlier step has returned Success
                // or SuccessWithInfo. The first failure skips everything after it, and that
                // failure is the result returned.
                if (res.Result == EDBResult.Success ||
                    res.Result == EDBResult.SuccessWithInfo)
                {
                    if (m_employer.IsModified == true)
                    {
						if (m_employer.EmployerId == 0)
						{
                				res = m_employer.DbAdd();
						}
						else
						{
                        		res = m_employer.DbUpdate();
						}
                    }
                    // do synch things
                    m_patient.EmployerId = m_employer.EmployerId;
                }
            }

            if (m_primaryDentalInsurance != null)
            {
                if (res.Result == EDBResult.Success ||
                    res.Result == EDBResult.SuccessWithInfo)
                {
                    if (m_primaryDentalInsurance.IsModified == true)
                    {
                        // A carrier with CarrierId 0 has never been stored, so it is added.
                        // Otherwise it is updated. Either way, its id is then copied into the
                        // insured record so the record points at the saved plan.
                        if (m_primaryDentalInsurance.CarrierId == 0)
                        {
                            res = m_primaryDentalInsurance.DbAdd();
                        }
                        else
                        {
                            res = m_primaryDentalInsurance.DbUpdate();
                        }                        
                        // do other 'synch' things
                    }
                    PrimaryDentalInsuranceRecord.InsPlanId = m_primaryDentalInsurance.CarrierId;
                }
            }
            // The insured record is written after its carrier, so the InsPlanId set just above
            // goes out with it. This step is skipped when an earlier save has failed.
            if (m_primaryDentalInsuredRecord != null)
            {
                if (res.Result == EDBResult.Success ||
                    res.Result == EDBResult.SuccessWithInfo)
                {
                        m_primaryDentalInsuredRecord.Update();
                }
            }

            if (m_secondaryDentalInsurance != null)
            {
                if (res.Result == EDBResult.Success ||
                    res.Result == EDBResult.SuccessWithInfo)
                {
                    if (m_secondaryDentalInsurance.IsModified == true)
                    {
                        if (m_secondaryDentalInsurance.CarrierId == 0)
                        {
                            res = m_secondaryDentalInsurance.DbAdd();
                        }
                        else
                        {
                            res = m_secondaryDentalInsurance.DbUpdate();
                        }
                        // do other 'synch' things
                    }
                    SecondaryDentalInsuranceRecord.InsPlanId = m_secondaryDentalInsurance.CarrierId;
                }
            }
            if (m_secondaryDentalInsuredRecord != null)
            {
                if (res.Result == EDBResult.Success ||
                    res.Result == EDBResult.SuccessWithInfo)
                {
                        m_secondaryDentalInsuredRecord.Update();
                }
            }

            if (m_primaryMedicalInsurance != null)
            {
                if (res.Result == EDBResult.Success ||
                    res.Result == EDBResult.SuccessWithInfo)
                {
                    if (m_primaryMedicalInsurance.IsModified == true)
                    {
                        if (m_primaryMedicalInsurance.CarrierId == 0)
                        {
                            res = m_primaryMedicalInsurance.DbAdd();
                        }
                        else
                        {
                            res = m_primaryMedicalInsurance.DbUpdate();
                        }
                        // do other 'synch' things
                    }
                    PrimaryMedicalInsuranceRecord.InsPlanId = m_primaryMedicalInsurance.CarrierId;
                }
            }
            if (m_primaryMedicalInsuredRecord != null)
            {
                if (res.Result == EDBResult.Success ||
                    res.Result == EDBResult.SuccessWithInfo)
                {
                        m_primaryMedicalInsuredRecord.Update();
                }
            }

            if (m_secondaryMedicalInsurance != null)
            {
                if (res.Result == EDBResult.Success ||
                    res.Result == EDBResult.SuccessWithInfo)
                {
                    if (m_secondaryMedicalInsurance.IsModified == true)
                    {
                        if (m_secondaryMedicalInsurance.CarrierId == 0)
                        {
                            res = m_secondaryMedicalInsurance.DbAdd();
                        }
                        else
                        {
                            res = m_secondaryMedicalInsurance.DbUpdate();
                        }
                        // do other 'synch' things
                    }
                    SecondaryMedicalInsuranceRecord.InsPlanId = m_secondaryMedicalInsurance.CarrierId;
                }
            }
            if (m_secondaryMedicalInsuredRecord != null)
            {
                if (res.Result == EDBResult.Success ||
                    res.Result == EDBResult.SuccessWithInfo)
                {
                        m_secondaryMedicalInsuredRecord.Update();
                }
            }

            // The to-referrals are saved before the by-referrals. The by-referrals are skipped
            // when any to-referral failed.
            if ( m_toReferrals != null )
            {
                if (res.Result == EDBResult.Success ||
                    res.Result == EDBResult.SuccessWithInfo)
                {
                    // The referrals are saved one at a time. The loop stops at the first failure,
                    // and that result is returned. Unmodified referrals keep whatever result the
                    // step before produced.
                    foreach (ReferredEntityBase re in m_toReferrals.Referrals)
                    {
                        if (re.IsModified == true)
                        {
                            if (re.ReferralId == 0)
                            {
                                res = re.DbAdd();
                            }
                            else
                            {
                                res = re.DbUpdate();
                            }
                        }

                        // do other 'synch' things
                        if (res.Result != EDBResult.Success &&
                            res.Result != EDBResult.SuccessWithInfo)
                        {
                            break;
                        }
                    }
                }
            }

            if (m_byReferrals != null)
            {
                if (res.Result == EDBResult.Success ||
                    res.Result == EDBResult.SuccessWithInfo)
                {
                    foreach (ReferredEntityBase re in m_byReferrals.Referrals)
                    {
                        if (re.IsModified == true)
                        {
                            if (re.ReferralId == 0)
                            {
                                res = re.DbAdd();
                            }
                            else
                            {
                                res = re.DbUpdate();
                            }
                        }
                        if (res.Result != EDBResult.Success &&
                            res.Result != EDBResult.SuccessWithInfo)
                        {
                            break;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// This function works off the patient object to do most of the work in
        ///  setting things up. Note that Select version defaults back to original
        ///  and doesnt check whether the record is in use.
        /// </summary>
        public bool BeginEdit()
        {
            if (m_patient != null)
            {
                // A patient with id 0 has no stored row to lock, so editing is allowed at once.
                // Existing patients take the record's edit lock and may be refused.
                if (m_patient.PatientId == 0)
                {
                    // If this is a new patient, we can always edit it
                    return true;
                }
                else
                {
                    return m_patient.BeginEdit();
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// This function should backout any work that the begin edit and subsequently
        /// the user has occured. This should be careful to try and restore the
        /// original db image as well as the in memory image.
        /// </summary>
        public void CancelEdit()
        {
            if (m_patient != null)
            {
                m_patient.CancelEdit();
            }
            return;
        }

        /// <summary>
        /// Inherited from idbware, this function acts on the in-memory
        ///  instance of the object and forces it out to the database.
        ///  If the object is in edit mode, changes are saved, and after
        ///  a successful write, edit mode is canceled.
        /// </summary>
        /// <returns>string containing failure reason if cant save, else empty</returns>
        public DBOpResult DbAdd()
        {
            DBOpResult resRet = Validate(EValidationOperation.AddRecord);
            if ((resRet.Result == EDBResult.Success) ||
                (resRet.Result == EDBResult.SuccessWithInfo))
            {
                // save all related objects:
                resRet = SaveRelatedData();
                if ((resRet.Result != EDBResult.Success) &&
                    (resRet.Result != EDBResult.SuccessWithInfo))
                {
                    return resRet;
                }

                // GuidId is cleared before Save. A newly added patient therefore reports its
                // PatientId as PatientIdentifier until something sets the GuidId.
                m_patient.GuidId = "";
                // patient.Save turns off edit mode!
                if (m_patient.Save() != true)
                {
                    resRet.Result = EDBResult.GenericOperationFailure;
                    resRet.AdditionalInfoText = "Validation OK. Save Patient failed.";
                }
                else
                {
                    // notify that the change has occured in the db and object (forced)
                    POAEventArgs e = new POAEventArgs(EInfoChangedReason.SpecificDataModified);
                    e.ModifiedObjects = new Object[] {this};

                    // inform subscribers to out changed event - dont care who.
                    OnInfoChanged(e);
                }
            }
            return resRet;
        }


        /// <summary>
        /// Inherited from idbware, this function acts on the in-memory
        ///  instance of the object and forces it out to the database.
        ///  If the object is in edit mode, changes are saved, and after
        ///  a successful write, edit mode is canceled.
        /// </summary>
        /// <returns>string containing failure reason if cant save, else empty</returns>
        public DBOpResult DbUpdate()
        {
            DBOpResult resRet = Validate(EValidationOperation.UpdateRecord);
            if ((resRet.Result == EDBResult.Success) ||
                (resRet.Result == EDBResult.SuccessWithInfo))
            {

                // We are diverging from the usual Db Ops to enforce locking first.
                if (m_patient.IsInUse())
                {
                    // Favor locks over recency. I.e. if someone else has stepped in front of the register
                    // bail out the edit.
                    resRet.Result = EDBResult.RecordWasInUse;
                    resRet.AdditionalInformation = EDBAdditionalInformation.Undefined;
                    resRet.AdditionalInfoText = "Patient Record in use on another workstation.";
                }
                else
                {
                    // push the related objects (instantiated or had been previously instantiated onto
                    // the database.
                    resRet = SaveRelatedData();

                    // There has been no work on this, except pushing to the db, so we are finished.
                    // Our save method ends edit mode, which we assume they started in dlg contect..
                    if ((resRet.Result == EDBResult.Success) ||
                        (resRet.Result == EDBResult.SuccessWithInfo))
                    {
                        // Patient.Update Leaves edit mode on it's own
                        if (m_patient.Update() != true)
                        {
                            resRet.Result = EDBResult.GenericOperationFailure;
                            resRet.AdditionalInfoText = "Validation OK. Update failed.";
                        }
                        else
                        {
                            // notify that the change has occured in the db and object
                            POAEventArgs e = new POAEventArgs(EInfoChangedReason.SpecificDataModified);
                            e.ModifiedObjects = new Object[] {this};

                            // inform subscribers to out changed event - dont care who.
                            OnInfoChanged(e);
                        }
                    }
                }
            }
            return resRet;
        }

        /// <summary>
        /// Deleting a patient is not supported.
        /// </summary>
        /// <returns>never returns</returns>
        public DBOpResult DbDelete()
        {
            // Always throws, so callers must not call DbDelete.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Reload has a problem, obtaining the most recent db objects, but we dont
        /// really have a mechanism for this right now. Therefore I'll be lazy and
        /// start with the object loaded straight out of the db. Buggy.
        /// </summary>
        /// <returns>DBOpResult with info</returns>
        public DBOpResult Reload()
        {
            // Refresh runs only when Validate reports success for a reload.
            DBOpResult res = Validate(EValidationOperation.ReloadRecord);
            if ((res.Result == EDBResult.Success) ||
                (res.Result == EDBResult.SuccessWithInfo))
            {
                // no in mem object. we do request a refresh though. which
                // may however invalidate any other objects on the graph nodes.
                // For now this is done quick and nasty.
                Refresh();               
            }
            return res;
        }

        /// <summary>
        ///  Check if the data is correct entered
        /// </summary>
        /// <param name="eOperation">validation enum (add, update or delete)</param>
        /// <returns>string containing failure reason if cant validate, else empty</returns>
        public DBOpResult Validate(EValidationOperation eOperation)
        {
            DBOpResult result = new DBOpResult(EDBResult.ValidationFailed);
            // Only add and update are checked. Last name, first name and primary provider are
            // required, in that order, and the first one missing sets the message. Every other
            // operation returns ValidationFailed.
            switch (eOperation)
            {
                case EValidationOperation.AddRecord:
                case EValidationOperation.UpdateRecord:
                    if (!string.IsNullOrEmpty(m_patient.LastName))
                    {
                        if (!string.IsNullOrEmpty(m_patient.FirstName))
                        {
                            if (!string.IsNullOrEmpty(m_patient.PrimProviderId))
                            {
                                result.Result = EDBResult.Success;
                            }
                            else
                            {
                                result.AdditionalInfoText = "Patient doesn't have a primary provider";
                            }
                        }
                        else
                        {
                            result.AdditionalInfoText = "Patient doesn't have first name";
                        }
                    }
                    else
                    {
                        result.AdditionalInfoText = "Patient doesn't have last name";
                    }
                    break;
            }
            return result;
        }

        #endregion

        #region Support Member Functions
        /// <summary>
        /// create chart number
        /// </summary>
        /// <returns></returns>
        public string CreateChartNumber(string newPatientLastName)
        {
            string newPatientNumber = "";
            string holderString = "";
            string oldPatientNumber = "";
            EAutoChartNumberingStyle thisStyle = EAutoChartNumberingStyle.Undefined;
            NotesAutoChartNumberRecord noteRec = null;

            try
            {
                // this assumes the style is the same for all records the function tries to load....
                EntityCollection col = NotesAutoChartNumberRecord.LoadAll();
                // Only the first note record is looked at, because every branch below breaks out.
                // With no records, the style stays Undefined and the chart number is empty.
                foreach (NotesAutoChartNumberRecord anoteRec in col)
                {
                    noteRec = anoteRec;
                    // this first case will be where to do the conversion
                    // it will any 1's at the beginning of the string in either position
                    // we will have to conver from alpha to numeric and convert the alpha idents to init val's
                    // and we dont have the alpha init ident right now, so we will get into this the first pass and
                    // do the function , but in the init of letters
                    string sTempFix = noteRec.Text; // This is because we get rid of the warning that noteRec.Text is not referenced!
                    // Text must have at least two characters, or the index throws. The catch below
                    // would then turn that into an empty chart number.
                    if (noteRec.Text[0] == '1')
                    {
                        thisStyle = EAutoChartNumberingStyle.Numeric;
                        break;
                    }
                    else if (noteRec.Text[1] == '1')
                    {
                        thisStyle = EAutoChartNumberingStyle.AlphaNumeric;
                        break;
                    }
                    else
                    {
                        thisStyle = EAutoChartNumberingStyle.Undefined;
                        break;
                    }

                }

                switch ((int)thisStyle)
                {
                    case (int)EAutoChartNumberingStyle.Undefined:
                        newPatientNumber = "";
                        break;

                    // Numeric style adds one to the stored counter, builds a six-digit number, and
                    // writes the counter back. For example, a stored counter of 41 gives the chart
                    // number "000042".
                    case (int)EAutoChartNumberingStyle.Numeric: // this will be case 0 for first time
                        oldPatientNumber = StripOutLastUsedNumber(noteRec.Text, null, EAutoChartNumberingStyle.Numeric);
                        oldPatientNumber = GetNextNumberToUse(oldPatientNumber, thisStyle);
                        BuildNumericChartNum(out newPatientNumber, ref oldPatientNumber, 6);
                        // The first three characters of the note text are kept, and the new
                        // counter follows, padded to six digits.
                        noteRec.Text = noteRec.Text.Substring(0, 3) + BuildPaddedNumber(oldPatientNumber, 6);
                        noteRec.Update();
                        break;

                    case (int)EAutoChartNumberingStyle.AlphaNumeric:
                        // The first two letters of the last name, in upper case, become the
                        // prefix. A last name shorter than two characters throws, and the catch
                        // turns that into an empty chart number.
                        holderString = newPatientLastName.Substring(0, 2).ToUpper();
                        NotesAutoChartNumberRecord noteRec1 = new NotesAutoChartNumberRecord((short)13, (int)newPatientLastName[0]                    
                        ); // not quite sure what value to place here
                        // The constructor's load leaves the key unset when the letter has no
                        // counter record yet; one is then stored with every counter at zero.
                        if (noteRec1.NoteId != (int)newPatientLastName[0])
                        {
                            char[] cDefaultString = new char[105];
                            noteRec1.Type = 13;
                            noteRec1.NoteId = (int)newPatientLastName[0];
                            for (int i = 0; i < 105; i++)
                                cDefaultString[i] = '0';
                            noteRec1.Text = new string(cDefaultString);
                            noteRec1.Save();
                        }
                        oldPatientNumber = StripOutLastUsedNumber(noteRec1.Text, holderString, EAutoChartNumberingStyle.AlphaNumeric);

                        oldPatientNumber = GetNextNumberToUse(oldPatientNumber, EAutoChartNumberingStyle.AlphaNumeric);
                        // For example, the prefix "SM" with counter 42 gives "SM0042": the prefix,
                        // then zeros, then the number, six characters in all.
                        BuildAlphaNumericChartNum(out newPatientNumber, ref holderString, ref oldPatientNumber, 6);

                        // Each second letter has its own four-character counter slot, starting at
                        // (letter - 'A') * 4. For example, "SM" uses the slot at (77 - 65) * 4 =
                        // 48. The slot is replaced with the new counter padded to four digits.
                        noteRec1.Text = noteRec1.Text.Remove((holderString[1] - 65) * 4, 4);
                        noteRec1.Text = noteRec1.Text.Insert((holderString[1] - 65) * 4, BuildPaddedNumber(oldPatientNumber, 4));
                        noteRec1.Update();
                        break;
                }
                ChartNumberExists(newPatientNumber);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);

            }
            return newPatientNumber;
        }

        /// <summary>
        /// Extracts the last used number from the stored text, without leading zeros.
        /// </summary>
        /// <param name="holdingNumber"></param>
        /// <param name="stringToKeyOff"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        private string StripOutLastUsedNumber(string holdingNumber, string stringToKeyOff, EAutoChartNumberingStyle style)
        {
            string retValue = "";
            int i;
            switch ((int)style)
            {
                case (int)EAutoChartNumberingStyle.Numeric:
                    retValue = holdingNumber.Substring(2, holdingNumber.Length - 2);
                    break;

                case (int)EAutoChartNumberingStyle.AlphaNumeric:
                    i = (stringToKeyOff[1] - 65) * 4;
                    retValue = holdingNumber.Substring(i, 4);
                    break;
            }
            // Leading zeros are stripped, and an all-zero slot becomes "0". For example, "0041"
            // gives "41" and "0000" gives "0", so the next number is 1.
            retValue = retValue.TrimStart('0');
            if (retValue.Length == 0)
                retValue = "0";
            return retValue;
        }

        /// <summary>
        /// This function gets from storage what was the last chart Number entered
        /// and increments it by 1 removing the padded characters and then passes it back
        /// from when the function was called.
        /// </summary>
        /// <param name="style">Chart Numbering Style the user had selected</param>
        /// <returns>string of the last chart number removed of its padding</returns>
        private string GetNextNumberToUse(string sOldNumber, EAutoChartNumberingStyle style)
        {
            string sRetStr = "";
            int iVal;
            switch ((int)style)
            {
                case (int)EAutoChartNumberingStyle.Numeric:
                    // The stored text must parse as a base-10 integer. Otherwise Convert throws,
                    // and CreateChartNumber catches it.
                    iVal = System.Convert.ToInt32(sOldNumber, 10);
                    iVal++;
                    // The six-digit counter wraps from 999999 back to 1, never to 0.
                    if (iVal > 999999)
                    {
                        iVal = 1;
                    }
                    sRetStr = iVal.ToString();
                    break;
                case (int)EAutoChartNumberingStyle.AlphaNumeric:
                    iVal = System.Convert.ToInt32(sOldNumber, 10);
                    iVal++;
                    // The four-digit alphanumeric counter wraps from 9999 back to 1.
                    if (iVal > 9999)
                    {
                        iVal = 1;
                    }
                    sRetStr = iVal.ToString();
                    break;
            }
            return sRetStr;

        }
        /// <summary>
        /// Checks a new chart number; currently always returns true.
        /// </summary>
        /// <param name="newChartNumber"></param>
        /// <returns></returns>
        private bool ChartNumberExists(string newChartNumber)
        {
            return true;
        }
        
        /// <summary>
        /// THis member function generates a chartNum of s string length of xCount characters
        /// and then shoves the passed newPatientNum at the end of that passed string. Both are referenced
        /// and passed back.
        /// </summary>
        /// <param name="builtChartNum"></param>
        /// <param name="numToUse"></param>
        /// <param name="strSize"></param>
        private void BuildNumericChartNum(out string builtChartNum, ref string numToUse, int strSize )
        {
            builtChartNum = "";
            // Zeros are added on the left to make strSize characters. For example, "42" with size
            // 6 gives "000042". PadLeft throws when the number is already longer than strSize.
            builtChartNum = builtChartNum.PadLeft(strSize - (numToUse.Length), '0') + numToUse;
        }

        /// <summary>
        /// Stuffs both of the passed in strings when combined together and padded out and validated to make
        /// 1 usable chart number that is only used by poa and the program
        /// </summary>
        /// <param name="builtChartNum"></param>
        /// <param name="alphaToUse"></param>
        /// <param name="numToUse"></param>
        /// <param name="strSize"></param>
        private void BuildAlphaNumericChartNum(out string builtChartNum, ref string alphaToUse, ref string numToUse, int strSize)
        {
            string zeroString = "";
            builtChartNum = "";
            BuildNumericChartNum(out builtChartNum, ref numToUse, strSize - (alphaToUse.Length));
            // The prefix length is taken off the total width before padding, so prefix plus zeros
            // plus number is exactly strSize characters long.
            builtChartNum = alphaToUse + zeroString.PadLeft(strSize - (alphaToUse.Length) - (numToUse.Length), '0') + numToUse;

        }

        /// <summary>
        /// padds the number with leading 0's based on the new number that is going
        /// to replace it and sends it back to where it came from.
        /// </summary>
        /// <param name="sNumber"> this is the new string that will be replacing this one eventually</param>
        /// <param name="strSize"> size of the number you wish returned and to ahndle padding</param>
        /// <returns></returns>
        private string BuildPaddedNumber(string sNumber, int strSize)
        {
            string retStr ="";
            // For example, "42" with size 4 gives "0042". A number longer than strSize makes
            // PadLeft throw.
            retStr = retStr.PadLeft(strSize - (sNumber.Length), '0') + sNumber;
            return retStr;
        }
            #endregion
    }
}
