/*
 * A wizard page that edits correspondence settings in a shared WizardSettings object and syncs
 * three reminder channels with a web service. The constructor fills the filter list from
 * CorrTypesList and the status combo from status records, then asks the service for the current
 * channel flags. New, Edit and Delete open EditCorrespondence or change CorrTypesList, then
 * rebuild the list box. When the form is deactivated and Cancel was not pressed, the chosen status
 * is stored and the checkbox states are posted back as XML. Posting needs the element name that
 * GetCommServices stored in m_rootTag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Rallato.Persist;
using System.Xml;
using System.IO;

namespace Rallato.BridaTo.BridaToTools.SetupWizard
{
	public class CorrespondencePane : Rallato.Controls.RallatoForm
	{
		/// <summary>
		/// Settings whose CorrTypesList and CorrSettings this pane reads and writes; the same
		/// object is passed by ref to each EditCorrespondence dialog.
		/// </summary>
		private WizardSettings	 m_wSettings;
		private SetupWizardMain	m_parent;
		private IdentServices.IdentServices l_Services;
		/// <summary>
		/// Set while GetCommServices parses the reply; it stays null when the reply is null or
		/// parsing fails first, and SetCommServices then sends nothing.
		/// </summary>
		private string m_rootTag;
		/// <summary>
		/// Set only by the Cancel handler; it makes the Deactivate handler skip saving.
		/// </summary>
		private bool	m_cancelled;		//did the user press Cancel.  (vs. close)

		//	Tags that will be used for WebSync Correspondence Comms
		//	Services.  Those with string variables, we don't yet
		//	support, and may never actually use
		private	const string	emTag		= "email";
		private	const string	tmTag		= "text_messaging";
		private const string	pcTag		= "postcards";
		private const string	vmTag		= "voice_messaging";


		#region User and/or Form generated code
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.LinkLabel llTerms;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ListBox lbCorrFilters;
		private System.Windows.Forms.ComboBox cmbStatus;
		private System.Windows.Forms.CheckBox cbEmail;
		private System.Windows.Forms.CheckBox cbPostcard;
		private System.Windows.Forms.CheckBox cbTextMsg;
		private System.Windows.Forms.LinkLabel llHelp;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnBack;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnNext;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnCancel;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnNew;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnEdit;
		private Rallato.CustomControl.PinkieControls.ButtonXP bttnDelete;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox1;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox2;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox3;

		/// <summary>
		/// InitializeComponent must run first because the fill methods write into its controls;
		/// GetCommServices makes a service call during construction.
		/// </summary>
		public CorrespondencePane(SetupWizardMain myParent, ref WizardSettings settings)
		{
			InitializeComponent();

			m_parent = myParent;
			m_wSettings = settings;
			l_Services = new Rallato.BridaTo.BridaToTools.IdentServices.IdentServices();
			
			// Set the Title scheme
			m_parent.TitleModifier("WebSync Wizard - Correspondence Setup");

			//	Setup and populate controls
			FillFilterListBox();
			FillStatusCombo();
			GetCommServices();
		}
		#endregion

		private void FillFilterListBox()
		{
			lbCorrFilters.Items.Clear();

			// The list box is Sorted, so its order can differ from CorrTypesList; that is why Edit
			// and Delete match entries by name, not by index.
			for( int i=0; i<m_wSettings.CorrTypesList.Count; i++ )
				lbCorrFilters.Items.Add(m_wSettings.CorrTypesList[i].corrName);
			//	Note: Hard Limit of twenty to Correspondence Filter List Box
			if( lbCorrFilters.Items.Count > 19)
			{
				// With 20 names, Count 20 > 19 disables New; at 19 it stays enabled.
				bttnNew.Enabled = false;
			}
			else
			{
				bttnNew.Enabled = true;
			}
		}

		private void bttnBack_Click(object sender, System.EventArgs e)
		{
			// Child.Corr tells the parent which page is asking to move.
			m_parent.BackHandler(Child.Corr);
		}

		private void bttnNext_Click(object sender, System.EventArgs e)
		{
			m_parent.NextHandler(Child.Corr);
		}

		private void bttnCancel_Click(object sender, System.EventArgs e)
		{
			// The flag is set before the parent handles Cancel, so a Deactivate raised afterwards
			// does not save.
			m_cancelled = true;
			m_parent.CancelHandler();
		}

		private void bttnNew_Click(object sender, System.EventArgs e)
		{
			//	launch pane w/ empty fields, index to keep track
			//	of where to put things
			EditCorrespondence eCorrefilter = new EditCorrespondence(ref m_wSettings);
			// ShowDialog blocks until the dialog closes; the list is rebuilt however it was
			// closed, which also re-checks the New limit.
			eCorrefilter.ShowDialog();

			//	reflect properties, like name, in list box
			FillFilterListBox();
		}

		private void bttnEdit_Click(object sender, System.EventArgs e)
		{
			//	First, launch pane, with passed index
			//	Second, update list box properties
			if( lbCorrFilters.SelectedItems.Count == 0 )
				return;
			
			//	Get Text from list box, so we can get the filter mapping
			string filterText = lbCorrFilters.SelectedItem.ToString();

			// -1 means no match, and then no dialog opens; the first entry with an equal name
			// supplies the id.
			int filterID = -1;
			for( int i=0; i<m_wSettings.CorrTypesList.Count; i++ )
			{
				// CompareTo returns 0 only when the two strings compare equal under the current
				// culture.
				if( m_wSettings.CorrTypesList[i].corrName.CompareTo( filterText ) == 0 )
				{
					filterID = m_wSettings.CorrTypesList[i].filterID;
					break;
				}
			}

			if( filterID != -1 )
			{
				EditCorrespondence eCorrefilter = new EditCorrespondence(ref m_wSettings, filterID);
				eCorrefilter.ShowDialog();

				//	reflect properties, like name, in list box
				FillFilterListBox();
			}
		}

		private void bttnDelete_Click(object sender, System.EventArgs e)
		{
			//	Get the item selected from the Filter list box
			//	so we know what to erase from the correspondence filter list
			if( lbCorrFilters.SelectedItems.Count == 0 )
				return;
			string filterText = lbCorrFilters.SelectedItem.ToString();

			//	Get the CorrespondenceFilter object and remove it
			//	from the list
			CorrespondenceFilters myCorr = null;
			bool bFound = false;
			// The loop does not break, so when names repeat the last matching entry is the one
			// removed.
			for( int i=0; i<m_wSettings.CorrTypesList.Count; i++ )
			{
				if( m_wSettings.CorrTypesList[i].corrName.CompareTo( filterText ) == 0 )
				{
					myCorr = m_wSettings.CorrTypesList[i];
					bFound = true;
				}
			}

			//	Remove, reindex
			if( bFound )
			{
				m_wSettings.CorrTypesList.Remove(myCorr);

				for( int i = 0; i < m_wSettings.CorrTypesList.Count; i++)
				{
					// typeID is renumbered 0..n-1 in list order; removing the middle of three
					// leaves ids 0 and 1. filterID is left as it was.
					m_wSettings.CorrTypesList[i].typeID = i;
				}
			}

			//	Remove from list box
			lbCorrFilters.Items.RemoveAt( lbCorrFilters.SelectedIndex );
			//	Activate New Button from Document Filter
			bttnNew.Enabled = true;
		}

		private void FillStatusCombo()
		{
			//	Just use defrsstatus types for now, with correct substring
			EntityCollection ec = DefRsStatusRecord.LoadAll();
			foreach( DefRsStatusRecord drs in ec )
			{
				// Only type 7 records are listed, with the first 11 characters of each description
				// cut off; a shorter description makes Substring throw.
				if( drs.Type == 7 )
				{
					cmbStatus.Items.Add(drs.Description.Substring(11));
				}
			}

			// confirmStatus is 1-based: a value of 3 with five items selects index 2. A stored 0
			// gives index -1, which means no selection.
			if( m_wSettings.CorrSettings.confirmStatus <= cmbStatus.Items.Count )
				cmbStatus.SelectedIndex = m_wSettings.CorrSettings.confirmStatus - 1;
		}

		private void CorrespondencePane_Deactivate(object sender, System.EventArgs e)
		{
			// Deactivate fires each time the form loses activation, so this can save more than
			// once. With no status chosen, SelectedIndex -1 is stored as 0.
			if( !m_cancelled )
			{
				//	Get Status Choice
				m_wSettings.CorrSettings.confirmStatus = cmbStatus.SelectedIndex + 1;

				//	Call Corr Web Services for comm_types
				SetCommServices();
			}
		}

		private void GetCommServices()
		{
			//	Make call to WebSync Comm Service, read back 
			//	the XML, and set the checkboxes
			try
			{
				string xmlWebSyncComms = l_Services.getCorrespondenceStatus(m_wSettings.WebSyncSettings.userID, m_wSettings.WebSyncSettings.password);

				StringReader stringReader;
				XmlTextReader xmlReader;

				// A null reply checks all three channels and returns early, which leaves m_rootTag
				// null.
				if( xmlWebSyncComms != null )
				{
					stringReader = new StringReader(xmlWebSyncComms);
					xmlReader = new XmlTextReader(stringReader);
				}
				else
				{
					//	Defaults if xml doc is blank
					cbEmail.Checked = true;
					cbTextMsg.Checked = true;
					cbPostcard.Checked = true;
					return;
				}

				// Skipping whitespace makes the Read after a comm_type start tag land on its text.
				// The null resolver stops the reader from fetching external resources.
				xmlReader.WhitespaceHandling = WhitespaceHandling.None;
				xmlReader.XmlResolver = null;
				while( xmlReader.Read() )
				{
					if( xmlReader.NodeType == XmlNodeType.Element )
					{
						if( xmlReader.Name == "comm_type"  )
						{
							//	Switch w/ if/else since we don't support
							//	a switch statement occupying these substrings

							//	Email Node
							if( xmlReader.GetAttribute("name") == emTag )
							{
								// Convert.ToBoolean accepts "true" or "false" in any case; any
								// other text, or an empty element, throws, and the catch below
								// stops parsing.
								xmlReader.Read();
								cbEmail.Checked = System.Convert.ToBoolean(xmlReader.Value);
							}
							//	Text Msg Node
							else if( xmlReader.GetAttribute("name") == tmTag )
							{
								xmlReader.Read();
								cbTextMsg.Checked = System.Convert.ToBoolean(xmlReader.Value);
							}
							//	Postcard Node
							else if( xmlReader.GetAttribute("name") == pcTag )
							{
								xmlReader.Read();
								cbPostcard.Checked = System.Convert.ToBoolean(xmlReader.Value);
							}
						}
						else
						{
							// Every element not named comm_type overwrites this, so the last such
							// name read is the one later used as the wrapper.
							m_rootTag = xmlReader.Name;

							//	Default Case ( root node, parent node is
							//	the root tag itself...skip it
							//	We're definitely not planning on supporting
							//	the root nodes changing
						}
					}
				}
				xmlReader.Close();
			}
			catch( Exception e )
			{
				// Every exception is swallowed; checkboxes not yet set keep the state they had
				// before.
				string eMsg = e.Message;
			}
		}

		/// <summary>
		/// Sends the full channel set, with false for unchecked channels. Nothing is sent when all
		/// three are unchecked, or when no root element was read from the service, so the service
		/// keeps its previous state.
		/// </summary>
		private void SetCommServices()
		{
			//	Create the xml doc, and call the service,
			//	with only those that are checked - for 
			//	form requirements, we should always have email
			//	checked
			if( !String.IsNullOrEmpty( m_rootTag ) && ( cbEmail.Checked || cbTextMsg.Checked || cbPostcard.Checked ) )
			{
				// The email and postcards names are written as literals that match emTag and
				// pcTag.
				string x = "<?xml version=\"1.0\"?>";

				x += "<" + m_rootTag + ">";

				//	Email to True/False
				string eMail = cbEmail.Checked ? "true" : "false";
				x += "<comm_type name=\"email\">" + eMail + "</comm_type>";

				//	Text Messaging
				string bTextMsg = cbTextMsg.Checked ? "true" : "false";
				//	TimeZone section
				bool IsDST;
				Int32 timeZone;
				TimeSpan ts = TimeZone.CurrentTimeZone.GetUtcOffset( DateTime.Now );

				IsDST = TimeZone.CurrentTimeZone.IsDaylightSavingTime( DateTime.Now );
				// Only whole hours are kept: an offset of -5:30 becomes -5. IsDST is written as
				// "True" or "False".
				timeZone = ts.Hours;

				// Only the text messaging entry carries the timezone and dst attributes.
				x += "<comm_type name=\"" + tmTag + "\" timezone=\"" + timeZone + "\" dst=\"" + IsDST.ToString() + "\">" + bTextMsg + "</comm_type>";

				//	Postcard
				string bPost = cbPostcard.Checked ? "true" : "false";
				x += "<comm_type name=\"postcards\">" + bPost + "</comm_type>";

				x += "</" + m_rootTag + ">";

				//	Now do the call
				l_Services.setCorrespondenceStatus(m_wSettings.WebSyncSettings.userID, m_wSettings.WebSyncSettings.password, x );
			}
		}

		private void llTerms_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string uri = "http://" + m_wSettings.webServer +"/correspondence_center/termsAndConditions.jsp";
			
			// Process.Start passes the address to the shell, which opens it in the default
			// browser.
			System.Diagnostics.Process.Start(uri);	
		}

		private void llHelp_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			string uri = "http://" + m_wSettings.webServer;
			uri += "/outside_login.jsp";
			uri += "?goto=ecentral_help";
			// %23 is an encoded '#', so the page anchor travels inside the help_url parameter and
			// is not taken as a fragment of the outer address.
			uri += "&help_url=help/eCentral_Online_Help.htm%23WebSync_Setup_Wizard/WebSync/";
			uri += "Correspondence/Correspondence_Setup.htm";
			
			System.Diagnostics.Process.Start(uri);	
		}

		protected override  void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the layout and wires the button Click handlers, the link handlers and the
		/// Deactivate handler that saves settings.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbPostcard = new System.Windows.Forms.CheckBox();
			this.cbTextMsg = new System.Windows.Forms.CheckBox();
			this.cbEmail = new System.Windows.Forms.CheckBox();
			this.llTerms = new System.Windows.Forms.LinkLabel();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.bttnNew = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.lbCorrFilters = new System.Windows.Forms.ListBox();
			this.bttnEdit = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.bttnDelete = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.cmbStatus = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.llHelp = new System.Windows.Forms.LinkLabel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.bttnBack = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.bttnNext = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.bttnCancel = new Rallato.CustomControl.PinkieControls.ButtonXP();
			this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
			this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
			this.rallatoGroupBox3 = new Rallato.Controls.RallatoGroupBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.rallatoGroupBox1.SuspendLayout();
			this.rallatoGroupBox2.SuspendLayout();
			this.rallatoGroupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbPostcard
			// 
			this.cbPostcard.AutoSize = true;
			this.cbPostcard.Location = new System.Drawing.Point(267, 53);
			this.cbPostcard.Name = "cbPostcard";
			this.cbPostcard.Size = new System.Drawing.Size(145, 17);
			this.cbPostcard.TabIndex = 2;
			this.cbPostcard.Text = "*Postcard (Print and Mail)";
			this.cbPostcard.UseVisualStyleBackColor = true;
			// 
			// cbTextMsg
			// 
			this.cbTextMsg.AutoSize = true;
			this.cbTextMsg.Location = new System.Drawing.Point(87, 53);
			this.cbTextMsg.Name = "cbTextMsg";
			this.cbTextMsg.Size = new System.Drawing.Size(174, 17);
			this.cbTextMsg.TabIndex = 1;
			this.cbTextMsg.Text = "*Text Message (Cellular Phone)";
			this.cbTextMsg.UseVisualStyleBackColor = true;
			// 
			// cbEmail
			// 
			this.cbEmail.AutoSize = true;
			this.cbEmail.Location = new System.Drawing.Point(27, 53);
			this.cbEmail.Name = "cbEmail";
			this.cbEmail.Size = new System.Drawing.Size(55, 17);
			this.cbEmail.TabIndex = 0;
			this.cbEmail.Text = "*Email";
			this.cbEmail.UseVisualStyleBackColor = true;
			// 
			// llTerms
			// 
			this.llTerms.AutoSize = true;
			this.llTerms.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.llTerms.Location = new System.Drawing.Point(411, 76);
			this.llTerms.Name = "llTerms";
			this.llTerms.Size = new System.Drawing.Size(126, 13);
			this.llTerms.TabIndex = 4;
			this.llTerms.TabStop = true;
			this.llTerms.Text = "Pricing and Terms of Use";
			this.llTerms.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llTerms_LinkClicked);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new System.Drawing.Point(22, 76);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(369, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "*Enabling Email, Postcards or Text Messaging indicates that you agree to the";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(22, 33);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(291, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Select the following reminders to be sent during a WebSync:";
			// 
			// bttnNew
			// 
			this.bttnNew.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.bttnNew.DefaultScheme = true;
			this.bttnNew.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnNew.Hint = "";
			this.bttnNew.Location = new System.Drawing.Point(31, 189);
			this.bttnNew.Name = "bttnNew";
			this.bttnNew.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnNew.Size = new System.Drawing.Size(76, 23);
			this.bttnNew.TabIndex = 1;
			this.bttnNew.Text = "New";
			this.bttnNew.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Left;
			this.bttnNew.Click += new System.EventHandler(this.bttnNew_Click);
			// 
			// lbCorrFilters
			// 
			this.lbCorrFilters.FormattingEnabled = true;
			this.lbCorrFilters.HorizontalScrollbar = true;
			this.lbCorrFilters.Location = new System.Drawing.Point(13, 26);
			this.lbCorrFilters.Name = "lbCorrFilters";
			this.lbCorrFilters.Size = new System.Drawing.Size(281, 147);
			this.lbCorrFilters.Sorted = true;
			this.lbCorrFilters.TabIndex = 0;
			// 
			// bttnEdit
			// 
			this.bttnEdit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.bttnEdit.DefaultScheme = true;
			this.bttnEdit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnEdit.Hint = "";
			this.bttnEdit.Location = new System.Drawing.Point(111, 189);
			this.bttnEdit.Name = "bttnEdit";
			this.bttnEdit.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnEdit.Size = new System.Drawing.Size(76, 23);
			this.bttnEdit.TabIndex = 2;
			this.bttnEdit.Text = "Edit";
			this.bttnEdit.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Left;
			this.bttnEdit.Click += new System.EventHandler(this.bttnEdit_Click);
			// 
			// bttnDelete
			// 
			this.bttnDelete.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.bttnDelete.DefaultScheme = true;
			this.bttnDelete.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnDelete.Hint = "";
			this.bttnDelete.Location = new System.Drawing.Point(192, 189);
			this.bttnDelete.Name = "bttnDelete";
			this.bttnDelete.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnDelete.Size = new System.Drawing.Size(76, 23);
			this.bttnDelete.TabIndex = 3;
			this.bttnDelete.Text = "Delete";
			this.bttnDelete.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Left;
			this.bttnDelete.Click += new System.EventHandler(this.bttnDelete_Click);
			// 
			// cmbStatus
			// 
			this.cmbStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbStatus.FormattingEnabled = true;
			this.cmbStatus.Location = new System.Drawing.Point(61, 79);
			this.cmbStatus.Name = "cmbStatus";
			this.cmbStatus.Size = new System.Drawing.Size(148, 21);
			this.cmbStatus.TabIndex = 0;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(11, 79);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(40, 13);
			this.label6.TabIndex = 8;
			this.label6.Text = "Status:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(11, 51);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(198, 13);
			this.label5.TabIndex = 7;
			this.label5.Text = "for appointments confirmed electronically";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(11, 36);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(203, 13);
			this.label4.TabIndex = 6;
			this.label4.Text = "Select the appropriate appointment status";
			// 
			// llHelp
			// 
			this.llHelp.AutoSize = true;
			this.llHelp.BackColor = System.Drawing.Color.Transparent;
			this.llHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.llHelp.Image = global::Rallato.BridaTo.BridaToTools.Properties.Resources.help;
			this.llHelp.Location = new System.Drawing.Point(565, 13);
			this.llHelp.Name = "llHelp";
			this.llHelp.Size = new System.Drawing.Size(25, 20);
			this.llHelp.TabIndex = 6;
			this.llHelp.TabStop = true;
			this.llHelp.Text = "    ";
			this.llHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llHelp_LinkClicked);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = global::Rallato.BridaTo.BridaToTools.Properties.Resources.correspondTitle;
			this.pictureBox1.Location = new System.Drawing.Point(25, 13);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(217, 68);
			this.pictureBox1.TabIndex = 13;
			this.pictureBox1.TabStop = false;
			// 
			// bttnBack
			// 
			this.bttnBack.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
			this.bttnBack.DefaultScheme = true;
			this.bttnBack.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnBack.Hint = "";
			this.bttnBack.Location = new System.Drawing.Point(332, 454);
			this.bttnBack.Name = "bttnBack";
			this.bttnBack.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnBack.Size = new System.Drawing.Size(76, 23);
			this.bttnBack.TabIndex = 4;
			this.bttnBack.Text = "Back";
			this.bttnBack.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Left;
			this.bttnBack.Click += new System.EventHandler(this.bttnBack_Click);
			// 
			// bttnNext
			// 
			this.bttnNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
			this.bttnNext.DefaultScheme = true;
			this.bttnNext.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnNext.Hint = "";
			this.bttnNext.Location = new System.Drawing.Point(414, 454);
			this.bttnNext.Name = "bttnNext";
			this.bttnNext.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnNext.Size = new System.Drawing.Size(76, 23);
			this.bttnNext.TabIndex = 3;
			this.bttnNext.Text = "Next";
			this.bttnNext.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Left;
			this.bttnNext.Click += new System.EventHandler(this.bttnNext_Click);
			// 
			// bttnCancel
			// 
			this.bttnCancel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
			this.bttnCancel.DefaultScheme = true;
			this.bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnCancel.Hint = "";
			this.bttnCancel.Location = new System.Drawing.Point(514, 454);
			this.bttnCancel.Name = "bttnCancel";
			this.bttnCancel.Scheme = Rallato.CustomControl.PinkieControls.ButtonXP.Schemes.Blue;
			this.bttnCancel.Size = new System.Drawing.Size(76, 23);
			this.bttnCancel.TabIndex = 5;
			this.bttnCancel.Text = "Cancel";
			this.bttnCancel.TextAlignment = Rallato.CustomControl.PinkieControls.ButtonBase.Alignments.Left;
			this.bttnCancel.Click += new System.EventHandler(this.bttnCancel_Click);
			// 
			// rallatoGroupBox1
			// 
			this.rallatoGroupBox1.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox1.Controls.Add(this.cbPostcard);
			this.rallatoGroupBox1.Controls.Add(this.cbTextMsg);
			this.rallatoGroupBox1.Controls.Add(this.label2);
			this.rallatoGroupBox1.Controls.Add(this.cbEmail);
			this.rallatoGroupBox1.Controls.Add(this.label3);
			this.rallatoGroupBox1.Controls.Add(this.llTerms);
			this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.LinearGradientInTitleBar;
			this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox1.Location = new System.Drawing.Point(26, 88);
			this.rallatoGroupBox1.Name = "rallatoGroupBox1";
			this.rallatoGroupBox1.Size = new System.Drawing.Size(564, 106);
			this.rallatoGroupBox1.TabIndex = 0;
			this.rallatoGroupBox1.TabStop = false;
			this.rallatoGroupBox1.Text = "Correspondence Types";
			this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.LeftJustified;
			this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
			// 
			// rallatoGroupBox2
			// 
			this.rallatoGroupBox2.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox2.Controls.Add(this.cmbStatus);
			this.rallatoGroupBox2.Controls.Add(this.label6);
			this.rallatoGroupBox2.Controls.Add(this.label4);
			this.rallatoGroupBox2.Controls.Add(this.label5);
			this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.LinearGradientInTitleBar;
			this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox2.Location = new System.Drawing.Point(365, 220);
			this.rallatoGroupBox2.Name = "rallatoGroupBox2";
			this.rallatoGroupBox2.Size = new System.Drawing.Size(225, 118);
			this.rallatoGroupBox2.TabIndex = 2;
			this.rallatoGroupBox2.TabStop = false;
			this.rallatoGroupBox2.Text = "Appointment Status";
			this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.LeftJustified;
			this.rallatoGroupBox2.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
			// 
			// rallatoGroupBox3
			// 
			this.rallatoGroupBox3.BackColor = System.Drawing.Color.Transparent;
			this.rallatoGroupBox3.Controls.Add(this.bttnNew);
			this.rallatoGroupBox3.Controls.Add(this.lbCorrFilters);
			this.rallatoGroupBox3.Controls.Add(this.bttnDelete);
			this.rallatoGroupBox3.Controls.Add(this.bttnEdit);
			this.rallatoGroupBox3.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox3.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox3.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.LinearGradientInTitleBar;
			this.rallatoGroupBox3.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox3.Location = new System.Drawing.Point(26, 220);
			this.rallatoGroupBox3.Name = "rallatoGroupBox3";
			this.rallatoGroupBox3.Size = new System.Drawing.Size(307, 228);
			this.rallatoGroupBox3.TabIndex = 1;
			this.rallatoGroupBox3.TabStop = false;
			this.rallatoGroupBox3.Text = "Select Correspondence";
			this.rallatoGroupBox3.TextOrientation = Rallato.Controls.ETextOrientation.LeftJustified;
			this.rallatoGroupBox3.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox3.UseBackgroundGradientInTitle = false;
			// 
			// CorrespondencePane
			// 
			this.AcceptButton = this.bttnNext;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(217)))));
			this.BackgroundImage = global::Rallato.BridaTo.BridaToTools.Properties.Resources.WizBkgWtrMrk;
			this.CancelButton = this.bttnCancel;
			this.ClientSize = new System.Drawing.Size(620, 487);
			this.Controls.Add(this.rallatoGroupBox3);
			this.Controls.Add(this.rallatoGroupBox2);
			this.Controls.Add(this.rallatoGroupBox1);
			this.Controls.Add(this.bttnBack);
			this.Controls.Add(this.bttnNext);
			this.Controls.Add(this.bttnCancel);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.llHelp);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CorrespondencePane";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "CorrespondencePane";
			this.Deactivate += new System.EventHandler(this.CorrespondencePane_Deactivate);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.rallatoGroupBox1.ResumeLayout(false);
			this.rallatoGroupBox1.PerformLayout();
			this.rallatoGroupBox2.ResumeLayout(false);
			this.rallatoGroupBox2.PerformLayout();
			this.rallatoGroupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
