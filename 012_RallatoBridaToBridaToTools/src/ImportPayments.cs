/*
 * Shows a form that lists pending online patient payments and lets the user post or remove the
 * selected ones. Each list row's Tag holds the payment record Id. Loading fills the list from the
 * payment table, reusing the table cached by GetPendingPaymentCount if that ran first, then sorts
 * it and selects the first row. Selecting rows fills a details panel by re-reading the payment,
 * patient and address records. Posting builds a packed PAYMENT_INFO_SHORT for each payment and
 * hands it to an exported native helper, which removes the row when it reports success; removing
 * deletes the payment record after a confirmation. The Select All box and the list's selection
 * handler keep each other in step, and the handler is detached while they change the selection.
 */
using System;
using Rallato.DBThunk;
using Rallato.BizRules;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Rallato.BridaTo.BridaToTools
{
	/// <summary>
	/// Lists pending online patient payments so they can be posted or removed.
	/// </summary>
	public class ImportPayments : Form
	{
		/// <summary>
		/// Payment information passed to the payment helper.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=1)]
			public struct PAYMENT_INFO_SHORT {
			/// <summary>
			/// Sequential layout with Pack=1 places the fields back to back in declaration order
			/// with no padding. Each ByValTStr field is an inline buffer of SizeConst characters,
			/// converted to ANSI by the import's CharSet, and longer text is cut to fit. The order
			/// and sizes of the fields must therefore match what the native helper reads.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
			public string szPayerId;
			public int lPatId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szPaymentNote;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string szPayerName;
			/// <summary>
			/// Holds the amount in hundredths, as Post_Click multiplies the stored decimal by 100.
			/// </summary>
			public int TotalGuarantorPaymentAmount;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 10)]
			public string szCheckNumber;
			/// <summary>
			/// Filled from the payment's approved date through MiscUtils.ConvertDateTimeToDTXDATE,
			/// or from the default DateTime when that date is null.
			/// </summary>
			public int FundsNotificationDate;
			public int paymentType;
		};

		/// <summary>
		/// Values for paymentType. Post_Click maps a stored PaymentType of 0 to the check value and
		/// any other value to the card value.
		/// </summary>
		public const int PIS_ELECTRONIC_CHECK_PAYMENT_TYPE = 0;
		public const int PIS_ELECTRONIC_CC_PAYMENT_TYPE = 1;
		//Payment helper dll for C# use.

		[DllImport("bridato.dll", CallingConvention=CallingConvention.StdCall, CharSet=CharSet.Ansi, EntryPoint="BRIDATO_PaymentHelper")]
		public static extern bool BRIDATO_PaymentHelper (PAYMENT_INFO_SHORT payInfo );

		/// <summary>
		/// Payment table cached by GetPendingPaymentCount. When it is set, FillListView lists its
		/// rows instead of querying again.
		/// </summary>
		private System.Data.DataTable m_ImportTable;
		/// <summary>
		/// Clinic id passed to every patient lookup in this form.
		/// </summary>
		private int m_clinicId;

		private System.Windows.Forms.ListView m_lvPatients;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label m_lblSS;
		private System.Windows.Forms.Label m_lblCardType;
		private System.Windows.Forms.Label m_lblCardNumber;
		private System.Windows.Forms.Label m_lblExpireDate;
		private System.Windows.Forms.Button m_btnPost;
		private System.Windows.Forms.Button m_btnRemove;
		private System.Windows.Forms.Button m_btnClose;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label lbl_Option4;
		private System.Windows.Forms.Label lbl_Option3;
		private System.Windows.Forms.Label lbl_Option2;
		private System.Windows.Forms.Label lbl_Option1;
		private Rallato.CustomControl.LabelCollection.LabelContainer m_lblNameCollection;
		private System.Windows.Forms.Label m_lblFirstName;
		private System.Windows.Forms.Label m_lblLastName;
		private System.Windows.Forms.Label m_lblMI;
		private System.Windows.Forms.Label m_lblCity;
		private System.Windows.Forms.Label m_lblState;
		private System.Windows.Forms.Label m_lblZip;
		private System.Windows.Forms.Label m_lblStreet;
		private System.Windows.Forms.Label m_lblStreet2;
		private System.Windows.Forms.Label m_lblPhone;
		private System.Windows.Forms.CheckBox m_chkSelectAll;
		private Rallato.CustomControl.LabelCollection.LabelContainer m_lblAddressCollection;
		private System.Windows.Forms.Label m_lblAmount;
		private System.Windows.Forms.Label m_lblCardholder;
		private System.Windows.Forms.Label m_lblEmail;
		private System.Windows.Forms.Label m_lblApproved;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ImportPayments()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must run after InitializeComponent, which creates the labels and containers this
			// links together.
			AddLabelsToContainers();
		}

		/// <summary>
		/// Re-reads the payment by its Id and then the patient and the patient's first address row.
		/// It fills every detail label, so the panel always reflects the database rather than the
		/// list row.
		/// </summary>
		private void PopulatePatientInfoGroupBox(int PatientPaymentId) {

			System.Data.DataTable tblPayments = Rallato.DBThunk.SP_BridaTo.Sel_BridaToPatientPayments(PatientPaymentId, 0);

			// When no payment row matches the Id, the labels keep whatever they showed before.
			if (tblPayments.Rows.Count > 0) {
				System.Data.DataRow drPatPayment = tblPayments.Rows[0];
				System.Data.DataRow drPatient = SP_Patient.Sel_PatientRowById((int)drPatPayment[BridaToPaymentsCol.PatId], m_clinicId);
				System.Data.DataTable tblAddress = SP_Address.Sel_AddressById((Int32)drPatient[PatCol.AddressId], 0);
				System.Data.DataRow drAddress = tblAddress.Rows[0];

				m_lblFirstName.Text = drPatient[PatCol.FirstName].ToString();
				m_lblLastName.Text = drPatient[PatCol.LastName].ToString();
				m_lblMI.Text = drPatient[PatCol.Initial].ToString();
				m_lblStreet.Text = drAddress[AddressCol.Street].ToString();
				m_lblStreet2.Text = drAddress[AddressCol.Street2].ToString();
				m_lblCity.Text = drAddress[AddressCol.City].ToString();
				m_lblState.Text = drAddress[AddressCol.State].ToString();
				m_lblZip.Text = drAddress[AddressCol.Zip].ToString();
				m_lblPhone.Text = drAddress[AddressCol.Phone].ToString();
				m_lblSS.Text = drPatient[PatCol.SSN].ToString();
				m_lblEmail.Text = drPatient[PatCol.Email].ToString();
				// A null approved date leaves the default DateTime, so the label shows the year-1
				// date rather than a blank.
				DateTime dateApproved = new DateTime();
				if (!drPatPayment.IsNull(BridaToPaymentsCol.Approved)) {
					dateApproved = (DateTime)drPatPayment[BridaToPaymentsCol.Approved];
				}
				m_lblApproved.Text = dateApproved.ToString("d");
				m_lblAmount.Text = ((decimal)drPatPayment[BridaToPaymentsCol.Amount]).ToString("c");
				// PaymentType 0 is an electronic check. Its Number and CardType columns hold the
				// routing and account numbers, and the check number sits where a card shows its
				// expiry date, so the captions are swapped to match.
				if (Convert.ToInt32(drPatPayment[BridaToPaymentsCol.PaymentType]) == 0) {
					lbl_Option1.Text = "Name on Acct:";
					lbl_Option2.Text = "Routing #:";
					lbl_Option3.Text = "Account #:";
					lbl_Option4.Text = "Check #:";
					m_lblCardholder.Text = drPatPayment[BridaToPaymentsCol.Name].ToString();
					m_lblCardType.Text = drPatPayment[BridaToPaymentsCol.Number].ToString();
					m_lblCardNumber.Text = drPatPayment[BridaToPaymentsCol.CardType].ToString();
					m_lblExpireDate.Text = drPatPayment[BridaToPaymentsCol.CheckNumber].ToString();
				}
				else{
					lbl_Option1.Text = "Cardholder:";
					lbl_Option2.Text = "Card Type:";
					lbl_Option3.Text = "Card Number:";
					lbl_Option4.Text = "Exp. Date:";
					m_lblCardholder.Text = drPatPayment[BridaToPaymentsCol.Name].ToString();
					m_lblCardType.Text = drPatPayment[BridaToPaymentsCol.CardType].ToString();
					m_lblCardNumber.Text = drPatPayment[BridaToPaymentsCol.Number].ToString();
					m_lblExpireDate.Text = drPatPayment[BridaToPaymentsCol.ExpireDate].ToString();
				}
			}
		}

		/// <summary>
		/// This method clears all fields in the Patient Info group box.
		/// </summary>
		private void ClearPatientInfoGroupBox() {
			m_lblFirstName.Text = "";
			m_lblLastName.Text = "";
			m_lblMI.Text = "";
			m_lblStreet.Text = "";
			m_lblStreet2.Text = "";
			m_lblCity.Text = "";
			m_lblState.Text = "";
			m_lblZip.Text = "";
			m_lblPhone.Text = "";
			m_lblSS.Text = "";
			m_lblEmail.Text = "";
			m_lblApproved.Text = "";
			m_lblAmount.Text = "";
			m_lblCardholder.Text = "";
			m_lblCardType.Text = "";
			m_lblCardNumber.Text = "";
			m_lblExpireDate.Text = "";
		}

		/// <summary>
		/// The name and address labels are not added to any control collection. They reach the
		/// screen only through these containers, whose FormatString in InitializeComponent is "{0},
		/// {1} {2}". The add order therefore gives "Last, First MI" and "City, State Zip".
		/// </summary>
		private void AddLabelsToContainers() {
			// Add labels to the name container.
			m_lblNameCollection.Lables.Add(m_lblLastName);
			m_lblNameCollection.Lables.Add(m_lblFirstName);
			m_lblNameCollection.Lables.Add(m_lblMI);
			// Add labels to the address container.
			m_lblAddressCollection.Lables.Add(m_lblCity);
			m_lblAddressCollection.Lables.Add(m_lblState);
			m_lblAddressCollection.Lables.Add(m_lblZip);
		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImportPayments));
			this.m_lvPatients = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_lblNameCollection = new Rallato.CustomControl.LabelCollection.LabelContainer();
			this.m_lblAddressCollection = new Rallato.CustomControl.LabelCollection.LabelContainer();
			this.m_lblExpireDate = new System.Windows.Forms.Label();
			this.m_lblCardNumber = new System.Windows.Forms.Label();
			this.m_lblCardType = new System.Windows.Forms.Label();
			this.m_lblCardholder = new System.Windows.Forms.Label();
			this.m_lblAmount = new System.Windows.Forms.Label();
			this.m_lblApproved = new System.Windows.Forms.Label();
			this.m_lblEmail = new System.Windows.Forms.Label();
			this.m_lblSS = new System.Windows.Forms.Label();
			this.m_lblPhone = new System.Windows.Forms.Label();
			this.m_lblStreet2 = new System.Windows.Forms.Label();
			this.m_lblStreet = new System.Windows.Forms.Label();
			this.lbl_Option4 = new System.Windows.Forms.Label();
			this.lbl_Option3 = new System.Windows.Forms.Label();
			this.lbl_Option2 = new System.Windows.Forms.Label();
			this.lbl_Option1 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.m_btnPost = new System.Windows.Forms.Button();
			this.m_btnRemove = new System.Windows.Forms.Button();
			this.m_btnClose = new System.Windows.Forms.Button();
			this.m_lblFirstName = new System.Windows.Forms.Label();
			this.m_lblLastName = new System.Windows.Forms.Label();
			this.m_lblMI = new System.Windows.Forms.Label();
			this.m_lblCity = new System.Windows.Forms.Label();
			this.m_lblState = new System.Windows.Forms.Label();
			this.m_lblZip = new System.Windows.Forms.Label();
			this.m_chkSelectAll = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_lvPatients
			// 
			this.m_lvPatients.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.m_lvPatients.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.columnHeader1,
																							this.columnHeader2,
																							this.columnHeader3,
																							this.columnHeader4,
																							this.columnHeader6});
			this.m_lvPatients.FullRowSelect = true;
			this.m_lvPatients.HideSelection = false;
			this.m_lvPatients.Location = new System.Drawing.Point(8, 8);
			this.m_lvPatients.Name = "m_lvPatients";
			this.m_lvPatients.Size = new System.Drawing.Size(536, 160);
			this.m_lvPatients.TabIndex = 0;
			this.m_lvPatients.View = System.Windows.Forms.View.Details;
			this.m_lvPatients.SelectedIndexChanged += new System.EventHandler(this.Patients_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 186;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "SS#";
			this.columnHeader2.Width = 74;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Pmt. Type";
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Amount";
			this.columnHeader4.Width = 73;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Date";
			this.columnHeader6.Width = 75;
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.m_lblNameCollection);
			this.panel1.Controls.Add(this.m_lblAddressCollection);
			this.panel1.Controls.Add(this.m_lblExpireDate);
			this.panel1.Controls.Add(this.m_lblCardNumber);
			this.panel1.Controls.Add(this.m_lblCardType);
			this.panel1.Controls.Add(this.m_lblCardholder);
			this.panel1.Controls.Add(this.m_lblAmount);
			this.panel1.Controls.Add(this.m_lblApproved);
			this.panel1.Controls.Add(this.m_lblEmail);
			this.panel1.Controls.Add(this.m_lblSS);
			this.panel1.Controls.Add(this.m_lblPhone);
			this.panel1.Controls.Add(this.m_lblStreet2);
			this.panel1.Controls.Add(this.m_lblStreet);
			this.panel1.Controls.Add(this.lbl_Option4);
			this.panel1.Controls.Add(this.lbl_Option3);
			this.panel1.Controls.Add(this.lbl_Option2);
			this.panel1.Controls.Add(this.lbl_Option1);
			this.panel1.Controls.Add(this.label7);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.panel1.Location = new System.Drawing.Point(8, 192);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(536, 136);
			this.panel1.TabIndex = 1;
			// 
			// m_lblNameCollection
			// 
			this.m_lblNameCollection.FormatString = "{0}, {1} {2}";
			this.m_lblNameCollection.Location = new System.Drawing.Point(88, 8);
			this.m_lblNameCollection.Name = "m_lblNameCollection";
			this.m_lblNameCollection.Size = new System.Drawing.Size(152, 16);
			this.m_lblNameCollection.TabIndex = 27;
			this.m_lblNameCollection.Text = "labelContainer1";
			// 
			// m_lblAddressCollection
			// 
			this.m_lblAddressCollection.BackColor = System.Drawing.Color.White;
			this.m_lblAddressCollection.FormatString = "{0}, {1} {2}";
			this.m_lblAddressCollection.Location = new System.Drawing.Point(88, 56);
			this.m_lblAddressCollection.Name = "m_lblAddressCollection";
			this.m_lblAddressCollection.Size = new System.Drawing.Size(152, 16);
			this.m_lblAddressCollection.TabIndex = 26;
			// 
			// m_lblExpireDate
			// 
			this.m_lblExpireDate.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblExpireDate.Location = new System.Drawing.Point(352, 88);
			this.m_lblExpireDate.Name = "m_lblExpireDate";
			this.m_lblExpireDate.Size = new System.Drawing.Size(168, 16);
			this.m_lblExpireDate.TabIndex = 23;
			// 
			// m_lblCardNumber
			// 
			this.m_lblCardNumber.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblCardNumber.Location = new System.Drawing.Point(352, 72);
			this.m_lblCardNumber.Name = "m_lblCardNumber";
			this.m_lblCardNumber.Size = new System.Drawing.Size(168, 16);
			this.m_lblCardNumber.TabIndex = 22;
			// 
			// m_lblCardType
			// 
			this.m_lblCardType.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblCardType.Location = new System.Drawing.Point(352, 56);
			this.m_lblCardType.Name = "m_lblCardType";
			this.m_lblCardType.Size = new System.Drawing.Size(168, 16);
			this.m_lblCardType.TabIndex = 21;
			// 
			// m_lblCardholder
			// 
			this.m_lblCardholder.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblCardholder.Location = new System.Drawing.Point(352, 40);
			this.m_lblCardholder.Name = "m_lblCardholder";
			this.m_lblCardholder.Size = new System.Drawing.Size(168, 16);
			this.m_lblCardholder.TabIndex = 20;
			// 
			// m_lblAmount
			// 
			this.m_lblAmount.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblAmount.Location = new System.Drawing.Point(352, 24);
			this.m_lblAmount.Name = "m_lblAmount";
			this.m_lblAmount.Size = new System.Drawing.Size(168, 16);
			this.m_lblAmount.TabIndex = 19;
			// 
			// m_lblApproved
			// 
			this.m_lblApproved.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblApproved.Location = new System.Drawing.Point(352, 8);
			this.m_lblApproved.Name = "m_lblApproved";
			this.m_lblApproved.Size = new System.Drawing.Size(168, 16);
			this.m_lblApproved.TabIndex = 18;
			// 
			// m_lblEmail
			// 
			this.m_lblEmail.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblEmail.Location = new System.Drawing.Point(88, 104);
			this.m_lblEmail.Name = "m_lblEmail";
			this.m_lblEmail.Size = new System.Drawing.Size(152, 16);
			this.m_lblEmail.TabIndex = 17;
			// 
			// m_lblSS
			// 
			this.m_lblSS.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblSS.Location = new System.Drawing.Point(88, 88);
			this.m_lblSS.Name = "m_lblSS";
			this.m_lblSS.Size = new System.Drawing.Size(152, 16);
			this.m_lblSS.TabIndex = 16;
			// 
			// m_lblPhone
			// 
			this.m_lblPhone.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblPhone.Location = new System.Drawing.Point(88, 72);
			this.m_lblPhone.Name = "m_lblPhone";
			this.m_lblPhone.Size = new System.Drawing.Size(152, 16);
			this.m_lblPhone.TabIndex = 15;
			// 
			// m_lblStreet2
			// 
			this.m_lblStreet2.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblStreet2.Location = new System.Drawing.Point(88, 40);
			this.m_lblStreet2.Name = "m_lblStreet2";
			this.m_lblStreet2.Size = new System.Drawing.Size(152, 13);
			this.m_lblStreet2.TabIndex = 13;
			// 
			// m_lblStreet
			// 
			this.m_lblStreet.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_lblStreet.Location = new System.Drawing.Point(88, 24);
			this.m_lblStreet.Name = "m_lblStreet";
			this.m_lblStreet.Size = new System.Drawing.Size(152, 13);
			this.m_lblStreet.TabIndex = 12;
			// 
			// lbl_Option4
			// 
			this.lbl_Option4.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_Option4.Location = new System.Drawing.Point(256, 88);
			this.lbl_Option4.Name = "lbl_Option4";
			this.lbl_Option4.Size = new System.Drawing.Size(88, 16);
			this.lbl_Option4.TabIndex = 10;
			this.lbl_Option4.Text = "Exp. Date:";
			// 
			// lbl_Option3
			// 
			this.lbl_Option3.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_Option3.Location = new System.Drawing.Point(256, 72);
			this.lbl_Option3.Name = "lbl_Option3";
			this.lbl_Option3.Size = new System.Drawing.Size(88, 16);
			this.lbl_Option3.TabIndex = 9;
			this.lbl_Option3.Text = "Card Number:";
			// 
			// lbl_Option2
			// 
			this.lbl_Option2.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_Option2.Location = new System.Drawing.Point(256, 56);
			this.lbl_Option2.Name = "lbl_Option2";
			this.lbl_Option2.Size = new System.Drawing.Size(88, 16);
			this.lbl_Option2.TabIndex = 8;
			this.lbl_Option2.Text = "Card Type:";
			// 
			// lbl_Option1
			// 
			this.lbl_Option1.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbl_Option1.Location = new System.Drawing.Point(256, 40);
			this.lbl_Option1.Name = "lbl_Option1";
			this.lbl_Option1.Size = new System.Drawing.Size(88, 16);
			this.lbl_Option1.TabIndex = 7;
			this.lbl_Option1.Text = "Cardholder:";
			// 
			// label7
			// 
			this.label7.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(256, 24);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(88, 16);
			this.label7.TabIndex = 6;
			this.label7.Text = "Amount:";
			// 
			// label6
			// 
			this.label6.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(256, 8);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(88, 16);
			this.label6.TabIndex = 5;
			this.label6.Text = "Date:";
			// 
			// label5
			// 
			this.label5.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(24, 104);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 16);
			this.label5.TabIndex = 4;
			this.label5.Text = "E-Mail:";
			// 
			// label4
			// 
			this.label4.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(24, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 16);
			this.label4.TabIndex = 3;
			this.label4.Text = "SS#:";
			// 
			// label3
			// 
			this.label3.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(24, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "Phone:";
			// 
			// label2
			// 
			this.label2.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(24, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 1;
			this.label2.Text = "Address:";
			// 
			// label1
			// 
			this.label1.Font= new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(24, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name:";
			// 
			// m_btnPost
			// 
			this.m_btnPost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnPost.Location = new System.Drawing.Point(248, 336);
			this.m_btnPost.Name = "m_btnPost";
			this.m_btnPost.Size = new System.Drawing.Size(96, 23);
			this.m_btnPost.TabIndex = 3;
			this.m_btnPost.Text = "&Post Selected";
			this.m_btnPost.Click += new System.EventHandler(this.Post_Click);
			// 
			// m_btnRemove
			// 
			this.m_btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnRemove.Location = new System.Drawing.Point(360, 336);
			this.m_btnRemove.Name = "m_btnRemove";
			this.m_btnRemove.Size = new System.Drawing.Size(104, 23);
			this.m_btnRemove.TabIndex = 4;
			this.m_btnRemove.Text = "&Remove Selected";
			this.m_btnRemove.Click += new System.EventHandler(this.Remove_Click);
			// 
			// m_btnClose
			// 
			this.m_btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_btnClose.Location = new System.Drawing.Point(480, 336);
			this.m_btnClose.Name = "m_btnClose";
			this.m_btnClose.Size = new System.Drawing.Size(64, 23);
			this.m_btnClose.TabIndex = 5;
			this.m_btnClose.Text = "&Close";
			this.m_btnClose.Click += new System.EventHandler(this.m_btnClose_Click);
			// 
			// m_lblFirstName
			// 
			this.m_lblFirstName.Location = new System.Drawing.Point(56, 136);
			this.m_lblFirstName.Name = "m_lblFirstName";
			this.m_lblFirstName.TabIndex = 28;
			// 
			// m_lblLastName
			// 
			this.m_lblLastName.Location = new System.Drawing.Point(192, 136);
			this.m_lblLastName.Name = "m_lblLastName";
			this.m_lblLastName.TabIndex = 29;
			// 
			// m_lblMI
			// 
			this.m_lblMI.Location = new System.Drawing.Point(352, 136);
			this.m_lblMI.Name = "m_lblMI";
			this.m_lblMI.TabIndex = 30;
			// 
			// m_lblCity
			// 
			this.m_lblCity.Location = new System.Drawing.Point(472, 136);
			this.m_lblCity.Name = "m_lblCity";
			this.m_lblCity.TabIndex = 31;
			// 
			// m_lblState
			// 
			this.m_lblState.Location = new System.Drawing.Point(24, 136);
			this.m_lblState.Name = "m_lblState";
			this.m_lblState.TabIndex = 32;
			// 
			// m_lblZip
			// 
			this.m_lblZip.Location = new System.Drawing.Point(320, 144);
			this.m_lblZip.Name = "m_lblZip";
			this.m_lblZip.TabIndex = 33;
			// 
			// m_chkSelectAll
			// 
			this.m_chkSelectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_chkSelectAll.Location = new System.Drawing.Point(8, 168);
			this.m_chkSelectAll.Name = "m_chkSelectAll";
			this.m_chkSelectAll.Size = new System.Drawing.Size(104, 16);
			this.m_chkSelectAll.TabIndex = 6;
			this.m_chkSelectAll.Text = "Select &All";
			this.m_chkSelectAll.CheckedChanged += new System.EventHandler(this.SelectAll_CheckedChanged);
			// 
			// ImportPayments
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(552, 366);
			this.Controls.Add(this.m_chkSelectAll);
			this.Controls.Add(this.m_btnClose);
			this.Controls.Add(this.m_btnRemove);
			this.Controls.Add(this.m_btnPost);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.m_lvPatients);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(420, 300);
			this.Name = "ImportPayments";
			this.Text = "WebSync - Import Payments";
			this.Load += new System.EventHandler(this.ImportPayments_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// If no payments are listed, the form closes at once and the rest of the setup is skipped.
		/// </summary>
		private void ImportPayments_Load(object sender, System.EventArgs e)
		{
			FillListView();
			if (m_lvPatients.Items.Count == 0) {
				this.Close();
				return;
			}

			// Set initial sorting.
			ListViewItemComparer columnSorter = new ListViewItemComparer();
			// Use case-insensitive string comparison...
			columnSorter.AddSortColumn(new ColumnSortingInfo(4, SortOrder.Descending, ColumnSortingInfo.CompareSense.DateTimeString));
			// The Date column (index 4, descending, compared as dates) is added first and then the
			// Name column (index 0, ascending, case-insensitive), so ties on date fall back to
			// name.
			columnSorter.AddSortColumn(new ColumnSortingInfo(0, SortOrder.Ascending, ColumnSortingInfo.CompareSense.CaseInsensitiveString));
			m_lvPatients.ListViewItemSorter = columnSorter;

			// Do IT !
			m_lvPatients.Sort();

			// Selects the top row after sorting and fills the details panel for that row.
			m_lvPatients.Items[0].Selected = true;

			PopulatePatientInfoGroupBox((int)m_lvPatients.SelectedItems[0].Tag);
		}

		/// <summary>
		///	Function to return count of pending patient payments.
		/// </summary>
		/// <returns></returns>
		public int GetPendingPaymentCount()
		{
			int iCount = 0;

			// Stores the query result in m_ImportTable so a later FillListView lists this same
			// table. A null result counts as zero.
			m_ImportTable = Rallato.DBThunk.SP_BridaTo.Sel_BridaToPatientPayments(0);
			if (m_ImportTable != null)
			{
				iCount = m_ImportTable.Rows.Count;
			}

			return iCount;
		}
		
		/// <summary>
		/// Removes the row from the list first, then deletes the payment record found by the row's
		/// Tag Id. It returns true when the delete call returns nonzero. Any exception is shown in
		/// a message box, with the stack trace as the caption, and false is returned.
		/// </summary>
		private bool NukeItem(ListView a_listView, ListViewItem a_nukeMe) {
			bool result = false;
			try{
				a_listView.Items.Remove(a_nukeMe);
				// When nothing is left selected and rows remain, the first row is selected. In any
				// other case Select All is disabled and the details are cleared.
				if ( (a_listView.SelectedItems.Count == 0) && (a_listView.Items.Count > 0 ) ) {
					a_listView.Items[0].Selected = true;
				}
				else {
					m_chkSelectAll.Enabled = false;
					ClearPatientInfoGroupBox();
				}
				System.Data.DataTable tblPayments = Rallato.DBThunk.SP_BridaTo.Sel_BridaToPatientPayments((int)a_nukeMe.Tag, 0);
				result = (Rallato.DBThunk.SP_BridaTo.Delete_PatientPaymentTable(tblPayments, 0) != 0);
			}
			catch (Exception x) {
				// Just in case we get here an error occurred, so we just return false for now.
				System.Windows.Forms.MessageBox.Show(x.Message, x.StackTrace);
			}
			return result;
		}

		/// <summary>
		/// Rebuilds the list from the cached or freshly queried payment table. Each row gets the
		/// columns Name, SS#, Pmt. Type, Amount and Date, plus the payment Id as its Tag. An
		/// exception shows a message box and leaves whatever rows were already added.
		/// </summary>
		private void FillListView()
		{
			try {
				m_lvPatients.Items.Clear();

				System.Data.DataTable tblPayments;
				if (m_ImportTable == null) {
					tblPayments = Rallato.DBThunk.SP_BridaTo.Sel_BridaToPatientPayments(0);
				}
				else {
					tblPayments = m_ImportTable;
				}
				foreach(System.Data.DataRow drPatient in tblPayments.Rows) {
					// Rows marked Deleted in the cached table are skipped, and so are payments
					// with a patient id of 0.
					if (drPatient.RowState != System.Data.DataRowState.Deleted) {
						int patId = (int)drPatient[BridaToPaymentsCol.PatId];
						if (patId != 0) {
							System.Data.DataTable tblPatient = Rallato.DBThunk.SP_Patient.Sel_PatientById((int)drPatient[BridaToPaymentsCol.PatId], m_clinicId);
							Rallato.DBThunk.AddFormatColumn.Name(ENameFormat.FIRST_L_INITIAL, tblPatient);
							System.Data.DataRow drPat = tblPatient.Rows[0];
							// The name comes from the formatted column that AddFormatColumn.Name
							// adds to the patient table.
							ListViewItem item = new ListViewItem((string)drPat[AddFormatColumn.FormattedNameColumn]);
							item.SubItems.Add(drPat[PatCol.SSN].ToString());
							if (Convert.ToInt32(drPatient[BridaToPaymentsCol.PaymentType]) == 0) {
								item.SubItems.Add("E-Check");
							}
							else {
								item.SubItems.Add(drPatient[BridaToPaymentsCol.CardType].ToString());
							}
							// The amount uses currency format, and a null approved date shows as
							// the year-1 date, as in the details panel.
							item.SubItems.Add(((decimal)drPatient[BridaToPaymentsCol.Amount]).ToString("C"));
							DateTime dateApproved = new DateTime();
							if (!drPatient.IsNull(BridaToPaymentsCol.Approved)) {
								dateApproved = (DateTime)drPatient[BridaToPaymentsCol.Approved];
							}
							item.SubItems.Add(dateApproved.ToString("d"));
							// Later lookups, removals and posts find the payment record through
							// this Tag.
							item.Tag = (int)drPatient[BridaToPaymentsCol.Id];
							m_lvPatients.Items.Add(item);
						}
					}
				}
			}
			catch(Exception x) {
				System.Windows.Forms.MessageBox.Show(x.Message, x.StackTrace);
			}
		}

		/// <summary>
		/// Enables Post and Remove when any row is selected. It fills the details only for a single
		/// selection, and keeps the Select All box in step with the selection.
		/// </summary>
		private void Patients_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try {
				if (m_lvPatients.SelectedItems.Count > 0) {
					m_btnPost.Enabled = true;
					m_btnRemove.Enabled = true;

					// Only populate the labels if we have selected one patient
					// otherwise clear the labels.
					if (m_lvPatients.SelectedItems.Count == 1) {
						//.SelectedItems[0].Tag points to BridaToPaymentsId
						PopulatePatientInfoGroupBox((int)m_lvPatients.SelectedItems[0].Tag);
					}
					else {
						// Several selected rows have no single set of details, so the panel is
						// blanked.
						ClearPatientInfoGroupBox();
					}
				}
				else{
					// With no selection, the details panel keeps the last values shown.
					m_btnPost.Enabled = false;
					m_btnRemove.Enabled = false;
				}

				// Check if all items are selected, and adjust
				// select all check box accordingly.
				if (m_lvPatients.SelectedItems.Count == m_lvPatients.Items.Count) {
					// Setting Checked raises SelectAll_CheckedChanged, which selects every row.
					// The handler is detached meanwhile so that change does not re-enter this
					// method.
					m_lvPatients.SelectedIndexChanged -= new System.EventHandler(this.Patients_SelectedIndexChanged);
					m_chkSelectAll.Checked = true;
					m_lvPatients.SelectedIndexChanged += new System.EventHandler(this.Patients_SelectedIndexChanged);
				}
				else {
					// Unchecking raises SelectAll_CheckedChanged, whose unselect branch acts only
					// when every row is selected, which is false here, so the selection stays as
					// it is.
					m_chkSelectAll.Checked = false;
				}
			}
			catch (Exception x) {
				System.Windows.Forms.MessageBox.Show(x.Message, x.StackTrace);
			}
		}

		private void m_btnClose_Click(object sender, System.EventArgs e)
		{
			// Closing reports OK whether or not anything was posted or removed.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		private void Remove_Click(object sender, System.EventArgs e)
		{
			try {
				int count = m_lvPatients.SelectedItems.Count;
				if (count > 0) {
					string MessageString;
					MessageString = "If a payment is removed, it will no longer be available to link\n" + 
						"to a patient.  The payment will still be able to be viewed from\n" + 
						"Payment Administration on the eCentral site.\n\nAre you sure you want to remove the " + 
						count.ToString() + " selected payment(s)?";
					// Button2 makes No the default, so pressing Enter does not remove anything.
					if (System.Windows.Forms.MessageBox.Show(MessageString, "WebSync - Remove Payment(s)", 
						System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, 
						System.Windows.Forms.MessageBoxDefaultButton.Button2) == DialogResult.Yes) {
						foreach(ListViewItem item in m_lvPatients.SelectedItems) {
							NukeItem(m_lvPatients, item);
						}
					}
				}
			}
			catch (Exception x) {
				System.Windows.Forms.MessageBox.Show(x.Message, x.StackTrace);
			}
		}

		private void Post_Click(object sender, System.EventArgs e)
		{
			try {
				PAYMENT_INFO_SHORT paymentInfo = new PAYMENT_INFO_SHORT();
				// The count is taken before the loop because each successful post removes a row
				// and changes the selection.
				int iCountItems = this.m_lvPatients.SelectedItems.Count;
				foreach (ListViewItem item in m_lvPatients.SelectedItems) {
					// Each selected payment is re-read by its Tag Id. One PAYMENT_INFO_SHORT is
					// reused for every row, so each path below sets every field it uses.
					System.Data.DataTable patientRecord = Rallato.DBThunk.SP_BridaTo.Sel_BridaToPatientPayments((int)item.Tag, 0);
					foreach (System.Data.DataRow dr in patientRecord.Rows) {
						System.Data.DataRow drPat = Rallato.DBThunk.SP_Patient.Sel_PatientRowById((int)dr[BridaToPaymentsCol.PatId], m_clinicId);
						// The payer id is taken from the patient's ProvId1 column, and the struct
						// holds at most five of its characters.
						paymentInfo.szPayerId = drPat[PatCol.ProvId1].ToString();
						DateTime paymentDateTime = dr.IsNull(BridaToPaymentsCol.Approved) ? new DateTime() : Convert.ToDateTime(dr[BridaToPaymentsCol.Approved]);
						// Build Payment Note.
						string noteString;
						// Date of payment.
						noteString = "- Online Payment, " 
							+ paymentDateTime.ToString("d") 
							+ " -" 
							+ Environment.NewLine;
						// Payee Name
						paymentInfo.szPayerName = dr[BridaToPaymentsCol.Name].ToString();
						// The payer name forms the second line of the note. The next statement
						// stores the amount in hundredths: 12.34 becomes 1234, and Convert.ToInt32
						// rounds half values to even.
						noteString += paymentInfo.szPayerName + Environment.NewLine;
						// Payment Amount
						paymentInfo.TotalGuarantorPaymentAmount = Convert.ToInt32(((decimal)dr[BridaToPaymentsCol.Amount] * 100));
						// If echeck;
						if (Convert.ToInt32(dr[BridaToPaymentsCol.PaymentType].ToString()) == 0) {
							// Routing Number
							noteString += (dr[BridaToPaymentsCol.Number].ToString() 
								+ "-"
								// Account Number
								+ dr[BridaToPaymentsCol.CardType].ToString()
								+ "-"
								// Check Number
								+ dr[BridaToPaymentsCol.CheckNumber].ToString()
								+ Environment.NewLine);
							// For e-checks the note's third line is routing-account-check, joined
							// by hyphens, and the check number also goes into its own field.
							paymentInfo.szCheckNumber = dr[BridaToPaymentsCol.CheckNumber].ToString();
							paymentInfo.paymentType = PIS_ELECTRONIC_CHECK_PAYMENT_TYPE;
						}
							// If Credit/Debit
						else {
							// Card Type
							noteString += (dr[BridaToPaymentsCol.CardType].ToString() 
								+ Environment.NewLine
								// Card Number
								+ dr[BridaToPaymentsCol.Number].ToString() 
								+ Environment.NewLine
								// Card Expiration Date
								+ dr[BridaToPaymentsCol.ExpireDate].ToString() 
								+ Environment.NewLine);
							// Cleared so that a check number from an earlier e-check row in the
							// same loop is not sent with a card payment.
							paymentInfo.szCheckNumber = "";
							paymentInfo.paymentType = PIS_ELECTRONIC_CC_PAYMENT_TYPE;
						}
						// A card payment gives a note such as "- Online Payment, 3/4/2010 -", then
						// the name, card type, card number and expiry date, each on its own line.
						// The field holds at most 259 characters.
						paymentInfo.szPaymentNote = noteString;

						paymentInfo.lPatId = Convert.ToInt32(drPat[PatCol.PatId].ToString());
						// Uses the same date as the note's first line.
						paymentInfo.FundsNotificationDate = MiscUtils.ConvertDateTimeToDTXDATE(paymentDateTime);

						// Change the cursor while the payment is being posted
						Cursor saveCursor = this.Cursor;
						// The cursor is swapped only for the duration of the native call and then
						// restored.
						this.Cursor = System.Windows.Forms.Cursors.Hand;
						bool postSuccessful = BRIDATO_PaymentHelper(paymentInfo);
						this.Cursor = saveCursor;

						// Remove the item only if the post succeeded
						if (postSuccessful ) {
							// A failed post leaves the row in the list so it can be posted again.
							NukeItem(m_lvPatients, item);
						}

						// Open the ledger when a single payment was posted
						if (iCountItems == 1)
						{
							// Runs whenever exactly one row was selected, even if the post failed,
							// and passes the patient id after /ID.
							MiscUtils.LaunchPelneroApp("Ledger.exe", "/ID" + drPat[PatCol.PatId]); 
						}
					}
				}
			}
			catch (Exception x) {
				System.Windows.Forms.MessageBox.Show(x.Message, x.StackTrace);
			}
		}

		private void SelectAll_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checking selects every row with the selection handler detached, enables the buttons
			// when rows exist and blanks the details. Unchecking clears the selection only when
			// all rows were selected, then selects the first row.
			if (m_chkSelectAll.Checked) {
				// Select all items.  Also turn off index changed event while
				// selecting all, to save needless redrawing.
				m_lvPatients.SelectedIndexChanged -= new System.EventHandler(this.Patients_SelectedIndexChanged);
				foreach (ListViewItem item in m_lvPatients.Items) {
					item.Selected = true;
				}
				if (m_lvPatients.SelectedItems.Count > 0) { 
					m_btnPost.Enabled = true; 
					m_btnRemove.Enabled = true;
				}
				m_lvPatients.SelectedIndexChanged += new System.EventHandler(this.Patients_SelectedIndexChanged);
				ClearPatientInfoGroupBox();
			}
			else {
				// Unselect all items.  Also turn off index changed event while
				// unselecting all, to save needless redrawing.
				if (m_lvPatients.SelectedItems.Count == m_lvPatients.Items.Count) {
					// The handler is re-attached before the first row is selected, so that
					// selection runs Patients_SelectedIndexChanged and refills the details.
					m_lvPatients.SelectedIndexChanged -= new System.EventHandler(this.Patients_SelectedIndexChanged);
					m_lvPatients.SelectedItems.Clear();
					// Fix since .net updates list view selected index even
					// after item un-checked being un-selected.
					m_lvPatients.SelectedIndexChanged += new System.EventHandler(this.Patients_SelectedIndexChanged);
					// Select first item.
					m_lvPatients.Items[0].Selected = true;
				}
			}
		}

		}
}
