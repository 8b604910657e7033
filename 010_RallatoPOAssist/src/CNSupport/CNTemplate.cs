using System;

namespace Rallato.POAssist.CNSupport
{
	using Persist;
	using Rallato.PORep;
	using Rallato.PORep.CNSupport;

	// The Clinical Note Template Object (Database Object)
	public class CNTemplate : IDBAware    
	{
		/// <summary>
		/// Add validation refuses a new template once the cached template list already holds this
		/// many.
		/// </summary>
		public const int MAX_ALLOWED_TEMPLATES = 5000;
		/// <summary>
		/// Generated template XML longer than this is refused by DbAdd and DbUpdate, so a long raw
		/// text or many prompt ids can block a save.
		/// </summary>
		public const int MAX_XLM_LENGTH = 3999;

		private CNTemplateRecord m_clinicalTemplateRecord;
		private string m_rawText;

		// Raw Text data members
		private CNPromptArray m_promptsList;	  // List of Prompts in our Template 
		private string m_voiceCommand;		      // A String which will launch the template
		

		/// <summary>
		/// Only the wrapped record is kept; raw text, prompts and voice command stay null until a
		/// getter triggers a parse of the record's XML.
		/// </summary>
		internal CNTemplate(CNTemplateRecord cntr)
		{
			// Save our CNTemplateRecord
			m_clinicalTemplateRecord = cntr;
		}

        public CNPrompt[] Prompts
		{
			get
			{
				// Let's make sure that we've got items to serve 
				if (m_promptsList == null)
				{
					// Parsing fills m_promptsList through AppendPromptToPrompList, and only when
					// the XML lists prompt ids that resolve in the cache.
					XMLParseMonkey.Parse(this);
				}

				// Now let's see if we've gotten something
				if (m_promptsList == null)
				{
					// If we don't have anything let's return nothing as a value. A template without
					// prompts keeps an empty list, so a later read does not parse again over an
					// edited raw text.
					m_promptsList = new CNPromptArray(false);
					return new CNPrompt[0];
				}
				else
				{
					// Give the list of Prompts back
					return m_promptsList.ToArray();
				}
			}
			// Assigning the same prompt ids in the same order is a no-op and fires no event; a
			// null value always counts as a change and empties the list.
			set
			{
                // track if it's a change by checking ids
                bool changed = false;

				// A list should always be present
				if (m_promptsList == null)
				{
					m_promptsList = new CNPromptArray(false);
				}

                // make sure all columns are the same
                if (value != null && m_promptsList.Count == value.Length)
                {
                    for (int idx = 0; idx < value.Length; ++idx)
                    {
                        // Ids are compared by position, so the same prompts in a new order count
                        // as a change.
                        if (((CNPrompt)m_promptsList[idx]).Id != value[idx].Id)
                        {
                            changed = true;
                            break;
                        }
                    }
                }
                else
                {
                    changed = true;
                }

                // if change, then apply
                if (changed)
                {
                    // Clear any data that we may have
                    m_promptsList.Clear();
				
				    // push in our Prompts
				    if (value != null)
				    {
					    foreach(CNPrompt cnp in value)
					    {
						    m_promptsList.Add(cnp);
					    }
				    }

				    // Let's fire off an information changed event now
    				POAEventArgs eve = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified);
				    eve.ModifiedObjects = new object[] { this };
				    // The event reports a change in memory only; nothing is saved until DbUpdate.
				    RallatoSysCache.ClinicalNoteTemplates.OnInfoChanged(eve);				
                }
			}
		}

		/// <summary>
		/// Appends without a duplicate check, so a template may hold the same prompt twice.
		/// </summary>
		public void AppendPromptToPrompList(CNPrompt cnp)
		{
			// Create a blank InList if there isn't already one...
			if (m_promptsList == null)
			{
				m_promptsList = new CNPromptArray(false);
			}

			// push in our Prompt
			m_promptsList.Add(cnp);
		}

		/// <summary>
		/// Turns each ~id~ marker in the raw text into ~description~; for example "~12~" becomes
		/// "~Tooth~" for prompt 12 described as "Tooth".
		/// </summary>
		public string DisplayText
		{
			get
			{
				// Start with what is in the Text area -- wherein lies Prompt text markers...
				string returnValue = RawText;
				
				foreach (CNPrompt subCNP in Prompts)
				{
					returnValue = returnValue.Replace(CNTemplate.GeneratePromptIdLabel(subCNP), CNTemplate.GeneratePromptLabel(subCNP));
				}

				return returnValue;
			}
		}

		
		public string VoiceCommand
		{
            get 
			{ 
				// If we don't have a Raw Text, let's try to parse it
				if (m_rawText == null)
				{
                    XMLParseMonkey.Parse(this);
				}

				// If we don't know our vice command, map it to a generic 
				if (m_voiceCommand == null)
				{
					System.Console.WriteLine("Voice Command is getting defaulted to a blank string, this indicates that the XML parsing failed.");
					m_voiceCommand = "";
				}

				// Let's pass back our Voice Command.
				return m_voiceCommand; 
			}
            set { m_voiceCommand = value;  }
		}

		public bool ContiansPrompt(CNPrompt findMe)
		{
            // Prompts parses the stored XML when the list has not been loaded yet.
            return Array.IndexOf(Prompts, findMe) >= 0;
		}

		public static string GeneratePromptLabel(CNPrompt prompt)
		{
			return string.Format("~{0}~",prompt.Description);
		}

		private static string GeneratePromptIdLabel(CNPrompt prompt)
		{
			return string.Format("~{0}~",prompt.Id);
		}
	
		public static string GeneratePreviousPrompLabel(CNPrompt prompt)
		{
			return string.Format("~{0}~", prompt.PreviousDescription);
		}

		public override string ToString()
		{
			return DisplayText;
		}

		public CNCategory Category
		{
			get
			{
				return RallatoSysCache.ClinicalNoteTemplates.GetCategoryById(this.CategoryId);
			}
		}

		/// <summary>
		/// Reverse of DisplayText: each ~description~ label is turned back into its ~id~ marker.
		/// Prompts is read before RawText is set, since reading it may parse the stored XML, and
		/// that parse would overwrite the new RawText.
		/// </summary>
		public void RegenerateRawText(string displayText)
		{
			CNPrompt[] prompts = Prompts;

			// Set the RawText to the new value presented
			RawText = displayText;
			
			// Now discover and update the Prompts
			foreach (CNPrompt subPrompt in prompts)
			{
				// Any prompts that were altered need to be included as a new referenced prompt on 
				// the new CN Template
				RawText = RawText.Replace(CNTemplate.GeneratePromptLabel(subPrompt), CNTemplate.GeneratePromptIdLabel(subPrompt));
			}
		}
			
	
		internal string RawText
		{
			get
			{
				// If we don't have a Raw Text, let's try to parse it
				if (m_rawText == null)
				{
					// A null raw text means unparsed; Reload sets it back to null to force a fresh
					// parse.
					XMLParseMonkey.Parse(this);
				}

				// Let's pass back our Raw Text.
				return m_rawText; 
			}
			set { m_rawText = value; }
		}

		internal string TemplateXML
		{
			get 
			{ 
				return m_clinicalTemplateRecord.XMLText; 
			}
			set 
			{ 
				m_clinicalTemplateRecord.XMLText = value;
			} 
		}

		public int Id
		{ 
			get { return m_clinicalTemplateRecord.Key; } 
		}

		public short CategoryId 
		{ 
			get { return m_clinicalTemplateRecord.CategoryId; }
			// The template moves categories only when the target category exists; otherwise the
			// CategoryId stays as it was, yet the template has already left its old category's
			// list.
			set 
			{
				// Only set it if it's different
				if (m_clinicalTemplateRecord.CategoryId != value)
				{
                    // Remove ourselve from the list of the existing category

					// Fetch our category
					CNCategory owner = RallatoSysCache.ClinicalNoteTemplates.GetCategoryById(m_clinicalTemplateRecord.CategoryId);
					if (owner != null)
					{
						// Remove us from the owner
						owner.RemoveTemplateFromList(this);
					}
						
					// Find out the new owner object
					CNCategory newOwner = RallatoSysCache.ClinicalNoteTemplates.GetCategoryById(value);
					if (newOwner != null)
					{
						// Add us to the new owning category object
						newOwner.AddTemplateToList(this);

						// Update the base record now..
						m_clinicalTemplateRecord.CategoryId = value;

						// Let's fire off an information changed event now
						POAEventArgs eve = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified);
						eve.ModifiedObjects = new object[] { this };
						RallatoSysCache.ClinicalNoteTemplates.OnInfoChanged(eve);				
					}
					else
					{
						System.Console.WriteLine("You couldn't change the categoryId becuase the category you tried to change to doesn't exist");
					}
				}
					
			}
		}

		public short ImageIndex 
		{
			get { return m_clinicalTemplateRecord.ImageIndex; }
			set { m_clinicalTemplateRecord.ImageIndex = value; }
		}

		public short Position 
		{
			get { return m_clinicalTemplateRecord.Position; }
			set { m_clinicalTemplateRecord.Position = value; }
		}

		public string Description 
		{
			get { return m_clinicalTemplateRecord.Description; }
			set { m_clinicalTemplateRecord.Description = value; }    
		}

		#region IDBAware Members
		public DBOpResult DbAdd()
		{
			// By default these objects submit their state for saving
			DBOpResult rc = Validate(EValidationOperation.AddRecord);
			if (rc.Result == EDBResult.Success)
			{
				// The XML is built here for the length check and then built again below for
				// saving.
				string xml = XMLParseMonkey.GenerateXML(this);
				if (xml.Length > MAX_XLM_LENGTH)
				{
					rc.Result=EDBResult.DataLenghtExceededAllowed;
				}
				else
				{
					// Set the XML
					m_clinicalTemplateRecord.XMLText = XMLParseMonkey.GenerateXML(this);
					// Save out our Record
					if(m_clinicalTemplateRecord.Save())
					{
						// Fire off an event that we modified old info to the system
						POAEventArgs eve = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.NewItemsAdded);
						eve.ModifiedObjects = new object[] { this };

						// tell the list
						RallatoSysCache.ClinicalNoteTemplates.AddTemplateToList(this);

						// Also update our category
						CNCategory cnCat = RallatoSysCache.ClinicalNoteTemplates.GetCategoryById(this.CategoryId);
						if (cnCat != null)
						{
							cnCat.AddTemplateToList(this);
						}

						// Fire off our event
						RallatoSysCache.ClinicalNoteTemplates.OnInfoChanged(eve);				
					}
					else
					{
						rc.Result=EDBResult.GenericOperationFailure;
					}
				}
			}

			return rc;
		}

		public DBOpResult DbUpdate()
		{
			// By default these objects submit their state for saving
			DBOpResult rc = Validate(EValidationOperation.UpdateRecord);
			if (rc.Result == EDBResult.Success)
			{
				string xml = XMLParseMonkey.GenerateXML(this);
				if (xml.Length > MAX_XLM_LENGTH)
				{
					// Reload drops the in-memory edits so the object matches the stored record
					// again.
					Reload();
					rc.Result=EDBResult.DataLenghtExceededAllowed;
				}
				else
				{
					// Install this XML, or the Prompt Xml...
					m_clinicalTemplateRecord.XMLText = xml;
					// Save out our Record
					if(m_clinicalTemplateRecord.Update())
					{
						// Fire off an event that we modified old info to the system
						POAEventArgs eve = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified);
						eve.ModifiedObjects = new object[] { this };
						RallatoSysCache.ClinicalNoteTemplates.OnInfoChanged(eve);				
					}
					else
					{
						// A failed update also reverts to the stored state; when the record can no
						// longer be loaded, Reload removes the template from the caches.
						Reload();
						rc.Result=EDBResult.GenericOperationFailure;
					}
				}
			}

			return rc;
		}

		public DBOpResult DbDelete()
		{
			// By default these objects submit their state for saving
			DBOpResult rc = Validate(EValidationOperation.DeleteRecord);
			if (rc.Result == EDBResult.Success)
			{
				// Delete our Record
				if (m_clinicalTemplateRecord.Delete())
				{
					// Fire off an event that we modified old info to the system
					POAEventArgs eve = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemRemoved);
					eve.ModifiedObjects = new object[] { this };
					
					// Remove ourself from the list.
					RallatoSysCache.ClinicalNoteTemplates.RemoveTemplateFromList(this);

					// Also update our category
					CNCategory cnCat = RallatoSysCache.ClinicalNoteTemplates.GetCategoryById(this.CategoryId);
					if (cnCat != null)
					{
						cnCat.RemoveTemplateFromList(this);
					}

					// Fire off our event
					RallatoSysCache.ClinicalNoteTemplates.OnInfoChanged(eve);				
				}
				else
				{
					rc.Result=EDBResult.GenericOperationFailure;
				}
			}

			return rc;
		}

		public DBOpResult Validate(EValidationOperation eOperation)
		{
			DBOpResult rc = new DBOpResult(EDBResult.Success);

			// Actions specific to the validation
			switch(eOperation)
			{
				// Only adding has a rule; every other operation passes validation.
				case EValidationOperation.AddRecord: 
				{
					// Make sure we are within limits of the number of templates allowed!
					if (RallatoSysCache.ClinicalNoteTemplates.Templates.Length >= CNTemplate.MAX_ALLOWED_TEMPLATES)
					{
						rc.Result = EDBResult.NoAdditionalRecordsMayBeAdded;
						rc.AdditionalInfoText = "Only "+CNTemplate.MAX_ALLOWED_TEMPLATES+"Prompts are allowed.";
					}
					break;
				}
			}

			return rc;
		}
			
		public DBOpResult Reload()
		{
			DBOpResult rc = Validate(EValidationOperation.ReloadRecord);
			if (rc.Result == EDBResult.Success)
			{
				// If we can't refresh our record -- it basically means we have been deleted, and we need to go away...
				try
				{
					// A failed load means the record is gone, so the template is removed from the
					// list and from its category.
					if (m_clinicalTemplateRecord.Load(this.m_clinicalTemplateRecord.Key))
					{
						// Reset our RawText Parse bits..
						this.RawText = null;
						m_promptsList = null;
				
						// Fire off an information changed event now
						POAEventArgs eve = new POAEventArgs(EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified);
						eve.ModifiedObjects = new object[] { this };
						RallatoSysCache.ClinicalNoteTemplates.OnInfoChanged(eve);
					}
					else
					{
						// Remove ourself from the list.
						RallatoSysCache.ClinicalNoteTemplates.RemoveTemplateFromList(this);

						// Also update our category
						CNCategory cnCat = RallatoSysCache.ClinicalNoteTemplates.GetCategoryById(this.CategoryId);
						if (cnCat != null)
						{
							cnCat.RemoveTemplateFromList(this);
						}

						rc.Result = EDBResult.GenericOperationFailure;
						System.Console.WriteLine("Unable to reload Clinicial Note Template #"+Id);
					}
				}
				catch(Exception err)
				{
					rc.Result = EDBResult.GenericOperationFailure;
					rc.AdditionalInfoText = err.Message;
					System.Console.WriteLine("Error Refreshing Clinicial Note Template : " + err.Message);
				}
			}
			return rc;
		}
		#endregion

	}
}
