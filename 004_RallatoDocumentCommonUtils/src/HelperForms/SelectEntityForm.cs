/*
 * Opens the picker dialog that matches a document attachment entity type and returns the entity
 * the user chose. The filter overload calls the type-based overload and stores the result as the
 * filter's default entity only when it is non-null and valid, returning true in that case. The
 * type-based overload creates a blank object of the right concrete type and passes it by ref to
 * the matching shared selection dialog. It keeps that object only when the dialog's result or the
 * object's IsValid shows a real choice. Entity types the switch doesn't list fall through and
 * return null.
 */
namespace Rallato.Document.CommonUtils.HelperForms
{
    public abstract class SelectEntityForm
    {
        public static bool Launch( ref Rallato.POAssist.Documents.DocumentFilter filter, Rallato.Common.Documents.EAttachmentEntityType entityType )
        {
            Rallato.Common.Documents.IDocumentAttachmentEntity entity = SelectEntityForm.Launch( entityType );
            // A cancelled or invalid pick leaves filter.DefaultEntity as it was, so a false return
            // means the caller's previous default is still in place.
            if( entity != null && entity.IsValid )
            {
                filter.DefaultEntity = entity;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Every case either keeps the dialog-filled object or leaves entity null, so callers only
        /// need a null check. The filter overload also checks IsValid.
        /// </summary>
        public static Rallato.Common.Documents.IDocumentAttachmentEntity Launch( Rallato.Common.Documents.EAttachmentEntityType entityType )
        {
            Rallato.Common.Documents.IDocumentAttachmentEntity entity = null;
            switch (entityType)
            {
                case Rallato.Common.Documents.EAttachmentEntityType.Patient:
                    {
                        // The dialog takes this flag by ref, but its value after the call is never
                        // read here.
                        bool anApptPatientsOnly = false;
                        Rallato.POAssist.Patient patient = new Rallato.POAssist.Patient();
                        Rallato.Shared.Forms.SelectPatientForm.ReturnValueEnum selection = Rallato.Shared.Forms.SelectPatientForm.Launch(ref patient, ref anApptPatientsOnly, " " );

                        // Only the A_PATIENT result counts as a choice; any other result leaves
                        // entity null, whatever the dialog did to patient.
                        if (selection == Rallato.Shared.Forms.SelectPatientForm.ReturnValueEnum.A_PATIENT)
                        {
                            entity = patient;
                        }
                    }
                    break;
                case Rallato.Common.Documents.EAttachmentEntityType.Provider:
                    {
                        // The filter widens the provider list to include inactive users, staff
                        // members and secondary providers.
                        Rallato.POAssist.UsersFilter filter = new Rallato.POAssist.UsersFilter();
                        filter.IncludeInactived = true;
                        filter.StaffMember = true;
                        filter.SecondaryProviders = true;
                        Rallato.POAssist.Provider prov = new Rallato.POAssist.Provider();
                        Rallato.Shared.Forms.SelectProviderForm.EProvSelectResult result = Rallato.Shared.Forms.SelectProviderForm.Launch(ref prov, filter, 0);
                        // Picking an existing provider and creating a new one from the dialog both
                        // count as a selection.
                        if (result == Rallato.Shared.Forms.SelectProviderForm.EProvSelectResult.Existing || result == Rallato.Shared.Forms.SelectProviderForm.EProvSelectResult.New)
                        {
                            entity = prov;
                        }
                    }		
                    break;
                case Rallato.Common.Documents.EAttachmentEntityType.MedicalCarrier:
                case Rallato.Common.Documents.EAttachmentEntityType.DentalCarrier:
                    {
                        Rallato.POAssist.Insurance.InsuranceCarrier carrier;
                        // Both carrier kinds share the InsuranceCarrier base, so a single dialog
                        // call below serves either one.
                        if (entityType == Rallato.Common.Documents.EAttachmentEntityType.DentalCarrier)
                        {
                            carrier = new Rallato.POAssist.Insurance.DentalCarrier();
                        }
                        else
                        {
                            carrier = new Rallato.POAssist.Insurance.MedicalCarrier();
                        }
                        // The dialog's return value is ignored, so success is judged only by
                        // carrier.IsValid afterward.
                        Rallato.Shared.Forms.SelectInsuranceCarrier.Launch(ref carrier);

                        if (carrier.IsValid)
                        {
                            entity = carrier;
                        }
                        else
                        {
                            return null;
                        }
                    }

                    break;
                case Rallato.Common.Documents.EAttachmentEntityType.Employer:
                    {
                        Rallato.POAssist.Employer emp = new Rallato.POAssist.Employer();

                        // Because && short-circuits, IsValid is only read when the dialog returned
                        // OK.
                        if (Rallato.Shared.Forms.SelectEmployer.Launch(ref emp) == System.Windows.Forms.DialogResult.OK && emp.IsValid)
                            entity = emp;
                        else
                            entity = null;

                    }
                    break;
                case Rallato.Common.Documents.EAttachmentEntityType.ReferredBy:
                case Rallato.Common.Documents.EAttachmentEntityType.ReferredTo:
                    {
                        Rallato.POAssist.ReferredEntityBase refEntity;

                        // Both referral kinds derive from ReferredEntityBase and go through the
                        // same dialog call.
                        if (entityType == Rallato.Common.Documents.EAttachmentEntityType.ReferredTo)
                        {
                            refEntity = new Rallato.POAssist.ReferredToEntity();
                        }
                        else
                        {
                            refEntity = new Rallato.POAssist.ReferredByEntity();
                        }

                        Rallato.Shared.Forms.SelectReferralEntity.Launch(ref refEntity);

                        // As with carriers, the dialog's result isn't checked; only the entity's
                        // validity decides.
                        if (refEntity.IsValid)
                        {
                            entity = refEntity;
                        }
                        else
                        {
                            entity = null;
                        }


                    }
                    break;
            }
            return entity;
        }

    }
}
