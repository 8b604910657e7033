/*
 * Represents one stored prompt. The record holds the description and the XML text, while the
 * prompt's remaining settings are filled from that XML when the object is built. Saving
 * regenerates the XML from this object before writing, so the object's current state is what gets
 * stored. After a successful add, update or delete, the shared ClinicalNoteTemplates cache list is
 * updated and an info-changed event is raised.
 */
using System;
using System.Xml.XPath;

using Rallato.Common;
using Rallato.PORep.CNSupport;
using Rallato.Persist;

namespace Rallato.POAssist.CNSupport
{
	public class CNPrompt : IDBAware
	{
		/// <summary>
		/// Add validation refuses a new prompt once the cache's Prompts list holds this many.
		/// </summary>
		public const int	MAX_ALLOWED_PROMPTS			= 5000;

		private String m_displayText;
		private string							m_previousDescription;
		private CNPromptRecord					m_record;
		private CNPromptControl					m_control;

		internal CNPrompt( CNPromptRecord ctpr )
		{
			m_control = new CNPromptControl();
			m_record				= ctpr;
			// Parse receives this object only after the record and the control have been set.
			// PreviousDescription then starts out equal to Description.
			XMLParseMonkey.Parse( this );
			m_previousDescription = this.Description;
		}

		#region Properties
		public int Id
		{
			get { return m_record.Key; }
		}

		public short ImageIndex
		{
			get{ return m_record.ImageIndex; }
		}

		public string Description
		{
			get{ return m_record.Description; }
			set 
			{ 
				// Trims before comparing, so setting "Pain " over "Pain" counts as no change and
				// keeps PreviousDescription as it was; a null value throws on Trim.
				value = value.Trim();
				if( m_record.Description != value ) 
				{
					m_previousDescription = m_record.Description;
					m_record.Description = value;
				}
			}
		}

		public string PreviousDescription
		{
			get { return m_previousDescription; }
		}

		public string DisplayText
		{
			get{ return m_displayText; }
			set
			{
				// Every & is rewritten as the word and, so "A & B" becomes "A and B"; a null value
				// throws.
				m_displayText = value.Replace( "&", "and" );
			}
		}

		public CNPromptControl PromptControl
		{
			get { return m_control; }
		}

		/// <summary>
		/// Raw stored XML. DbAdd and DbUpdate overwrite it with XML generated from this object, so
		/// text written here is replaced on the next save.
		/// </summary>
		internal string PromptXLM
		{
			get{ return m_record.XMLText; }
			set{ m_record.XMLText = value; }
		}
		#endregion

		#region IDBAware Members

		public DBOpResult DbAdd()
		{
			DBOpResult		retVal		= this.Validate( EValidationOperation.AddRecord );

			if( retVal.Result == EDBResult.Success )
			{
				// The XML is rebuilt from this object just before Save.
				m_record.XMLText		= XMLParseMonkey.GenerateXML( this );
				if( m_record.Save() )
				{
					POAEventArgs		args	= new POAEventArgs( EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.NewItemsAdded );
					args.ModifiedObjects		= new object[] { this };
					RallatoSysCache.ClinicalNoteTemplates.AddPromptToList( this );
					RallatoSysCache.ClinicalNoteTemplates.OnInfoChanged( args );
				}
				else
				{
					retVal.Result		= EDBResult.GenericOperationFailure;
				}
			}
			
			return retVal;
		}

		public DBOpResult DbUpdate()
		{
			DBOpResult		retVal		= this.Validate( EValidationOperation.UpdateRecord );

			if( retVal.Result == EDBResult.Success )
			{
				m_record.XMLText		= XMLParseMonkey.GenerateXML( this );
				if( m_record.Update() )
				{
					POAEventArgs		args	= new POAEventArgs( EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemModified );
					args.ModifiedObjects		= new object[] { this };
					RallatoSysCache.ClinicalNoteTemplates.OnInfoChanged( args );
				}
				else
				{
					retVal.Result		= EDBResult.GenericOperationFailure;
				}
			}
			return retVal;
		}

		public DBOpResult DbDelete()
		{
			DBOpResult				retVal	= this.Validate( EValidationOperation.DeleteRecord );

			if( retVal.Result == EDBResult.Success )
			{
				if( m_record.Delete() )
				{
					POAEventArgs		args	= new POAEventArgs( EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemRemoved );
					args.ModifiedObjects		= new object[] { this };
					// The prompt leaves the cache list before the ExistingItemRemoved event goes
					// out.
					RallatoSysCache.ClinicalNoteTemplates.RemovePromptFromList( this );
					RallatoSysCache.ClinicalNoteTemplates.OnInfoChanged( args );
				}
				else
				{
					retVal.Result				= EDBResult.GenericOperationFailure;
				}

			}

			return retVal;
		}

		public DBOpResult Validate(EValidationOperation eOperation)
		{
			// Updates have no rule and always pass. Deletion is refused while any template in any
			// category uses this prompt's Id, as found by the cache's FindTemplatesWithPrompt.
			DBOpResult			retVal		= new DBOpResult( EDBResult.Success );

			switch( eOperation )
			{
				case EValidationOperation.AddRecord:
					if( RallatoSysCache.ClinicalNoteTemplates.Prompts.Length >= MAX_ALLOWED_PROMPTS )
					{
						retVal.Result				= EDBResult.NoAdditionalRecordsMayBeAdded;
						retVal.AdditionalInfoText	= "Only " + MAX_ALLOWED_PROMPTS.ToString() + "Prompts are allowed." ;
						break;
					}

					break;
			
				case EValidationOperation.DeleteRecord:
					if( RallatoSysCache.ClinicalNoteTemplates.FindTemplatesWithPrompt( this ).Length > 0 )
					{
						retVal.Result				= EDBResult.NotInValidStateForDeletion;
						retVal.AdditionalInfoText	= "This prompt is already in use in a template, it may not be deleted";
					}
					break;
			}

			return retVal;
		}

		public DBOpResult Reload()
		{
			throw new NotImplementedException("Reload has not yet been implemented");
		}
		#endregion
	}
}
