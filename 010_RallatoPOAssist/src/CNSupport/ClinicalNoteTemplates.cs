/*
 * Caches the clinical note categories, templates and prompts, and serves as the hub that the item
 * classes report changes to. Each list is built lazily on the first read of its property, and the
 * categories are built from the template list. Clear drops all three lists so they are rebuilt on
 * next use. The item classes' DbAdd and DbDelete call the internal Add and Remove methods here to
 * keep loaded lists in step, then call OnInfoChanged. While events are suspended, OnInfoChanged
 * hands events to the suspender instead of raising them; the move and regenerate methods rely on
 * this.
 */
using System;
using System.Xml.XPath;

using Rallato.Common;
using Rallato.Persist;
using Rallato.PORep.CNSupport;
using Rallato.Shared.Nondb;

namespace Rallato.POAssist.CNSupport
{
	public class ClinicalNoteTemplates : IPOAssist, IPOAssistInfoChanging, IPOSuspendEnabled, IPOAssistInfoChanged
	{
		CNCategoryArray				m_templateCategories;
		CNTemplateArray				m_templates;
		CNPromptArray				m_prompts;

		/// <summary>
		/// Created with this cache as its owner; OnInfoChanged asks it whether events should be
		/// raised now or cached.
		/// </summary>
		POEventSuspender			m_suspender;

		internal ClinicalNoteTemplates()
		{
			m_suspender			= new POEventSuspender( this );
		}

		#region Category Stuff

		public CNCategory[] Categories
		{
			get
			{
				if( m_templateCategories == null )
				{
					// Built from the full template set, so reading Categories also loads
					// Templates.
					m_templateCategories = new CNCategoryArray( this.Templates );
				}

				return m_templateCategories.ToArray();
			}
		}

		public CNCategory GetCategoryById( short categoryId )
		{
			foreach( CNCategory curr in this.Categories )
			{
				if( curr.Id == categoryId ) return curr;
			}

			return null;
		}

		public CNCategory CreateNewCategory( string categoryName )
		{
			CNCategoryRecord	record	= new CNCategoryRecord();

			// New categories go 10 past the current last position, which leaves room to insert
			// between neighbours with +1 steps before positions must be regenerated. This reads
			// m_templateCategories directly, so the list is loaded first if it is not loaded yet.
			if( m_templateCategories == null )
			{
				m_templateCategories = new CNCategoryArray( this.Templates );
			}
			record.Position				= (short)(m_templateCategories.GetLastCategoryPosition() + 10);
			record.Description			= categoryName.Trim();
			record.ImageIndex			= -1;

			CNCategory newCat			= new CNCategory( record );
			
			// DbAdd checks the category limit and adds the new category to the loaded list; null
			// is returned when either step fails.
			if( newCat.DbAdd().Result != EDBResult.Success )
			{
				return null;
			}

			return newCat;
		}

		public bool CategoryNameExist( string name )
		{
			// The name is trimmed and compared case-insensitively, and reserved names count as
			// existing, so none of them can be used for a new category.
			name						= name.Trim();

			if( CNCategory.IsNameReserved( name ) )
			{
				return true;
			}

			foreach( CNCategory curr in this.Categories )
			{
				if( string.Compare( curr.Description, name, true ) == 0 )
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Given a CNCategory, it returns the index of that object in the list, or -1 if the object isnt in the list.
		/// </summary>
		public int GetIndexOfCategory( CNCategory cnc )
		{
			// Reads m_templateCategories directly, so Categories or CreateNewCategory must have
			// built the list first; otherwise this throws.
			return m_templateCategories.IndexOf( cnc );
		}

		/// <summary>
		/// Returns TRUE if this CNCategory object is the first one in the array.
		/// </summary>
		public bool IsFirstCategory( CNCategory cnc )
		{
			return( GetIndexOfCategory( cnc ) == 0 );
		}

		/// <summary>
		/// Returns TRUE if this CNCategory object is the last one in the array.
		/// </summary>
		public bool IsLastCategory( CNCategory cnc )
		{
			return( GetIndexOfCategory( cnc ) == ( m_templateCategories.Count - 1 ) );
		}

		public bool MoveCategoryUp( CNCategory moveMe )
		{
			bool		retVal		= false;

			int			whereAmI	= GetIndexOfCategory( moveMe );

			if( whereAmI > 0 && !IsFirstCategory(moveMe) )
			{
				// From index 1 the category becomes first; from index 3, for example, it goes
				// after index 1.
				if( whereAmI == 1 )
				{
					retVal			= MoveCategoryAfter( moveMe, null );
				}
				else
				{
					retVal			= MoveCategoryAfter( moveMe, (CNCategory)m_templateCategories[whereAmI-2] );
				}
			}

			return retVal;
		}

		public bool MoveCategoryDown( CNCategory moveMe )
		{
			bool		retVal		= false;

			int			whereAmI	= GetIndexOfCategory( moveMe );

			if( whereAmI >= 0 && !IsLastCategory(moveMe) )
			{
				retVal			= MoveCategoryAfter( moveMe, (CNCategory)m_templateCategories[whereAmI+1] );
			}

			return retVal;
		}

		/// <summary>
		/// Computes a Position between the neighbours, saves moveMe and re-sorts. Returns true only
		/// if DbUpdate reports Success; any exception is caught and logged, leaving false.
		/// </summary>
		public bool MoveCategoryAfter( CNCategory moveMe, CNCategory insertAfter )
		{
			bool			retVal		= false;

			this.SuspendEvents();	//suspend the events while we do this - otherwise a rather large number of events will be generated

			try
			{
				//null insert after indicates this obj will become the first in the list
				if( insertAfter == null )
				{
					//make sure there is a gap in positions between this and the first one.
					if( ((CNCategory)m_templateCategories[0]).Position <= 0 )
					{
						this.RegenerateCategoryPositions();
					}

					// One below the first category: after regeneration the first sits at 10, so
					// moveMe gets 9.
					moveMe.Position	= (short)(((CNCategory)m_templateCategories[0]).Position - 1);
					retVal			= moveMe.DbUpdate().Result == EDBResult.Success;
				}

				//is this move after the last item?
				else if( this.IsLastCategory( insertAfter ) )
				{
					// Ten past the last category, for example 50 gives 60.
					moveMe.Position	= (short)(insertAfter.Position + 10);
					retVal			= moveMe.DbUpdate().Result == EDBResult.Success;
				}

				else
				{
					int		currentPosition		= this.GetIndexOfCategory( insertAfter );
					if( currentPosition != -1 )
					{
						//are these two positions too close? if so regenerate
						if( insertAfter.Position + 1 >= ((CNCategory)m_templateCategories[currentPosition+1]).Position )
						{
							this.RegenerateCategoryPositions();
						}

						// Reads insertAfter.Position after any regeneration, so the result is one
						// past its new value.
						moveMe.Position	= (short)(insertAfter.Position + 1);
						retVal			= moveMe.DbUpdate().Result == EDBResult.Success;
					}
				}
			}
			catch( Exception a )
			{
				Console.WriteLine( "Error in MoveCategoryAfter: " + a.Message );
			}

			m_templateCategories.Resort();

			this.ResumeEvents();

			return retVal;
		}

		/// <summary>
		/// Renumbers every category 10, 20, 30 and so on in current list order and saves each one.
		/// Events stay suspended, so the per-category update events are cached rather than raised
		/// one by one.
		/// </summary>
		private void RegenerateCategoryPositions()
		{
			SuspendEvents();

			try
			{
				int		currPosition	= 10;
				foreach( CNCategory curr in m_templateCategories )
				{
					curr.Position		= (short)currPosition;
					currPosition		+= 10;

					curr.DbUpdate();
				}
			}
			catch( Exception a )
			{
				Console.WriteLine( "Error in generation of category positions" + a.Message );
			}

			ResumeEvents();
		}

		#endregion

		#region Template Stuff

		public CNTemplate[] Templates
		{
			get
			{
				if( m_templates == null )
				{
					m_templates = new CNTemplateArray( true );
				}

				return	m_templates.ToArray();
			}
		}

		/// <summary>
		/// Searches category by category, so only templates held in some category's list are found;
		/// reading Categories builds the lists if needed.
		/// </summary>
		public CNTemplate[] FindTemplatesWithPrompt( CNPrompt prompt )
		{
			CNTemplateArray		retVal		= new CNTemplateArray( false );

			foreach( CNCategory curr in this.Categories )
			{
				foreach( CNTemplate curr2 in curr.FindTemplatesWithPrompt( prompt ) )
				{
					retVal.Add( curr2 );
				}
			}

			return retVal.ToArray();
		}

		public CNTemplate FindTemplateByVoiceCommandString( string command )
		{
			foreach( CNTemplate curr in this.Templates )
			{
				// Returns the first template whose voice command matches case-insensitively, or
				// null when none do.
				if( string.Compare( curr.VoiceCommand, command, true ) == 0 ) return curr;
			}

			return null;
		}

		public CNTemplate CreateNewTemplate( string description, short categoryId )
		{
			CNTemplate			retVal		= null;
			// Null when no category has this Id; the template is still created, with Position 10.
			CNCategory			parentCat	= this.GetCategoryById( categoryId );

			// Create an initial record
			CNTemplateRecord	record		= new CNTemplateRecord();

			record.Description				= description;
			record.CategoryId				= categoryId;

			// Figure out the position
			if( parentCat != null )
			{
				// Ten past the category's last template, for example a last template at 30 gives
				// 40.
				record.Position				=(short)(parentCat.GetLastTemplatePosition() + 10);
			}
			else
			{
				record.Position				= 10;
			}

			// Create the CN Template
			retVal							= new CNTemplate( record );

			// Save this new object
			if( retVal.DbAdd().Result != EDBResult.Success )
			{
				retVal						= null;
			}

			return retVal;
		}


		#endregion

		#region Prompt Stuff

		public CNPrompt[] Prompts
		{
			get
			{
				if( m_prompts == null )
				{
					m_prompts					= new CNPromptArray( true );
				}

				return	m_prompts.ToArray();
			}
		}

		public CNPrompt GetPromptById( int promptId )
		{
			foreach( CNPrompt curr in this.Prompts )
			{
				if( curr.Id == promptId ) return curr;
			}

			return null;
		}

		public CNPrompt CreateNewPrompt( CNPromptRecord source )
		{
			CNPrompt			retVal		= null;
			// The constructor parses the record's XML into the prompt; DbAdd then regenerates the
			// XML, saves it and adds the prompt to the loaded list. Null is returned on failure,
			// for example once 5000 prompts exist.
			retVal							= new CNPrompt( source );

			// Save this new object
			if( retVal.DbAdd().Result != EDBResult.Success )
			{
				retVal						= null;
			}

			return retVal;

		}

		public bool PromptNameExist( string name  )
		{
			// The name is trimmed and matched case-insensitively on Description; unlike category
			// names, no prompt names are reserved.
			name							= name.Trim();

			foreach( CNPrompt curr in this.Prompts )
			{
				if( string.Compare( curr.Description, name, true ) == 0 )
				{
					return true;
				}
			}

			return false;

		}

		internal void RemovePromptFromList( CNPrompt removeMe )
		{
			// Each of these list helpers does nothing while its list is still unbuilt; the next
			// read of the matching property builds it.
			if( m_prompts != null )
			{
				m_prompts.Remove( removeMe );
			}
		}

		internal void AddPromptToList( CNPrompt addMe )
		{
			if( m_prompts != null )
			{
				m_prompts.Add( addMe );
			}
		}

		internal void RemoveTemplateFromList( CNTemplate removeMe )
		{
			if( m_templates != null )
			{
				m_templates.Remove( removeMe );
			}
		}

		internal void AddTemplateToList( CNTemplate addMe )
		{
			// A template already in the list is skipped, and the list is re-sorted after a real
			// addition.
			if( m_templates != null && !m_templates.Contains( addMe ) )
			{
				m_templates.Add( addMe );
				m_templates.Resort();
			}
		}

		internal void AddCategoryToList( CNCategory addMe )
		{
			if( m_templateCategories != null && !m_templateCategories.Contains( addMe ) )
			{
				m_templateCategories.Add( addMe );
				m_templateCategories.Resort();
			}
		}

		internal void RemoveCategoryFromList( CNCategory removeMe )
		{
			if( m_templateCategories != null )
			{
				m_templateCategories.Remove( removeMe );
			}
		}
		#endregion

		#region POAssist stuff

		public event InfoChanged InfoChangedEvent;
		public void OnInfoChanged( POAEventArgs e)
		{
			// With no handler attached, the event is dropped rather than cached. With a handler,
			// it is cached while events are suspended and raised at once otherwise.
			if( InfoChangedEvent != null )
			{
				if( m_suspender.IsSupsended )
				{
					m_suspender.CacheEvent( e );
				}
				else
				{
					InfoChangedEvent( this, e );
				}

			}
		}

		public void Clear( bool FireClearEvent )
		{
			// Drops all three lists so the next property read rebuilds them. The ObjectCleared
			// event is raised directly, not through the suspender, and only when requested.
			m_templateCategories		= null;
			m_templates					= null;
			m_prompts					= null;

			if( FireClearEvent && this.InfoChangedEvent != null )
			{
				this.InfoChangedEvent( this, new POAEventArgs( EInfoChangedReason.ObjectCleared ) );
			}

		}

		public void Refresh()
		{
			// Clears without the ObjectCleared event, so handlers receive only ObjectRefreshed.
			Clear( false );
			if( this.InfoChangedEvent != null )
			{
				this.InfoChangedEvent( this, new POAEventArgs( EInfoChangedReason.ObjectRefreshed ) );
			}
		}

		public event CancelablePOAssistEventHandler InfoChangingEvent;
		public void OnInfoChanging(POAssistCancelEventArgs e)
		{
			if( InfoChangingEvent != null )
			{
				InfoChangingEvent(this, e);
			}
		}

		public void SuspendEvents()
		{
			// Each SuspendEvents call needs a matching ResumeEvents. MoveCategoryAfter,
			// RegenerateCategoryPositions and CNCategory.MoveTemplateAfter each pair them.
			m_suspender.SuspendEvents();
		}
		public void ResumeEvents()
		{
			m_suspender.ResumeEvents();
		}

		#endregion
	}
}
