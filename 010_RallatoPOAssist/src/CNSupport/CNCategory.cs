/*
 * Wraps one stored category record and keeps an in-memory, ordered list of the templates that
 * belong to it. Template order rests on each template's Position value. The move methods pick a
 * new Position from the neighbouring templates, save it through the template's DbUpdate, and then
 * re-sort the list. The IDBAware methods validate first and then write the record. After a
 * successful write they update the shared ClinicalNoteTemplates cache and raise an info-changed
 * event on it. Template moves run with that cache's events suspended, so events raised during a
 * move go to its suspender instead of straight to handlers.
 */
using System;
using Rallato.PORep.CNSupport;
using Rallato.Persist;

namespace Rallato.POAssist.CNSupport
{
	public class CNCategory : IDBAware
	{
		#region Constants
		/// <summary>
		/// Add validation refuses a new category once the cache's Categories list already holds
		/// this many.
		/// </summary>
		public const int MAX_ALLOWED_CATEGORIES = 255;
		/// <summary>
		/// Names that no user category may take; IsNameReserved matches against them
		/// case-insensitively.
		/// </summary>
		private static readonly string[] RESERVED_CATEGORY_NAMES = 
			new string [] { "Imported[Unresolved]",
							"New Installed Templates"};
		#endregion
		

		#region Member variables
		private	CNCategoryRecord					m_category;
		/// <summary>
		/// Holds only templates whose CategoryId matches this category; it is re-sorted after each
		/// addition and after each move.
		/// </summary>
		private CNTemplateArray						m_templates			= new CNTemplateArray( false );
		#endregion

		#region Constructors

		/// <summary>
		/// Picks out of the full template set only those whose CategoryId equals this record's Id,
		/// keeping their order from the given array; templates with any other CategoryId are
		/// ignored.
		/// </summary>
		internal CNCategory( CNCategoryRecord inCategory, CNTemplate[] templates )
		{
			m_category							= inCategory;
			foreach( CNTemplate curr in templates )
			{
				if( curr.CategoryId == m_category.Id )
				{
					m_templates.Add( curr );
				}
			}
		}

		/// <summary>
		/// Starts with an empty template list; CreateNewCategory uses this for a category that
		/// nothing belongs to yet.
		/// </summary>
		internal CNCategory( CNCategoryRecord inCategory )
		{
			m_category							= inCategory;
		}

		#endregion

		#region Properties

		public short Id 
		{
			get { return m_category.Id; }
		}

		public short ImageIndex 
		{
			get { return m_category.ImageIndex; }
			set { m_category.ImageIndex = value; }
		}

		public short Position
		{
			get { return m_category.Position; }
			set { m_category.Position = value; }
		}

		public string Description 
		{
			get { return m_category.Description; }
			set { m_category.Description = value; }
		}

		public override string ToString()
		{
			return this.Description;
		}

		#endregion

		#region Instance Methods
		/// <summary>
		/// The comparison ignores case, so a reserved name typed with different casing still counts
		/// as reserved; CategoryNameExist relies on this.
		/// </summary>
		public static bool IsNameReserved( string s )
		{
			foreach( string curr in RESERVED_CATEGORY_NAMES )
			{
				if( string.Compare(curr, s, true ) == 0 ) return true;
			}

			return false;
		}

		internal void RemoveTemplateFromList( CNTemplate removeMe )
		{
			m_templates.Remove( removeMe );
		}

		/// <summary>
		/// A template that is already present is ignored, so repeated calls cannot list it twice;
		/// after a real addition the list is re-sorted.
		/// </summary>
		internal void AddTemplateToList( CNTemplate addMe )
		{
			if( !m_templates.Contains( addMe ) )
			{
				m_templates.Add( addMe );
				m_templates.Resort();
			}
		}

		public CNTemplate[] Templates
		{
			get
			{
				return m_templates.ToArray();
			}
		}

		/// <summary>
		/// Returns the index of the speicified CNTemplate in the collection of templates.  If the object isn't here it will return -1.
		/// </summary>
		internal int GetIndexOfTemplate( CNTemplate cnt )
		{
			return m_templates.IndexOf( cnt );
		}

		public bool	Contians( CNTemplate cnt )
		{
			return m_templates.Contains( cnt );
		}

		/// <summary>
		/// Walks the prompts of every template and matches on prompt Id, not object identity; a
		/// template is added once for each of its prompts that carries that Id.
		/// </summary>
		public CNTemplate[] FindTemplatesWithPrompt( CNPrompt prompt )
		{
			CNTemplateArray		retVal	= new CNTemplateArray( false );

			foreach( CNTemplate curr2 in m_templates )
			{
				foreach( CNPrompt curr3 in curr2.Prompts )
				{
					if( curr3.Id == prompt.Id ) retVal.Add( curr2 );
				}
			}

			return retVal.ToArray();
		}


		/// <summary>
		/// Returns TRUE if this CNTemplate object is the first one in the array.
		/// </summary>
		public bool IsFirstTemplate( CNTemplate cnt )
		{
			return( GetIndexOfTemplate( cnt ) == 0 );
		}

		/// <summary>
		/// Returns TRUE if this CNTemplate object is the last one in the array.
		/// </summary>
		public bool IsLastTemplate( CNTemplate cnt )
		{
			// On an empty list both sides of the comparison are -1, so any template counts as last
			// there.
			return( GetIndexOfTemplate( cnt ) == ( m_templates.Count - 1 ) );
		}

		public short GetLastTemplatePosition()
		{
			// Takes the Position of the last entry in list order, or 0 for an empty category.
			// CreateNewTemplate adds 10 to it, so the first template of an empty category gets 10.
			short		retVal	= 0;
			if( m_templates.Count > 0 )
			{
				retVal	= ((CNTemplate)m_templates[m_templates.Count-1]).Position;
			}

			return retVal;
		}

		public bool MoveTemplateUp( CNTemplate moveMe )
		{
			bool		retVal		= false;

			int			whereAmI	= GetIndexOfTemplate( moveMe );

			if( whereAmI > 0 && !IsFirstTemplate(moveMe) )
			{
				// From index 1 the template becomes first. From index n it goes after index n-2:
				// for example, index 3 is placed after index 1 and ends up at index 2.
				if( whereAmI == 1 )
				{
					retVal			= MoveTemplateAfter( moveMe, null );
				}
				else
				{
					retVal			= MoveTemplateAfter( moveMe, (CNTemplate)m_templates[whereAmI-2] );
				}
			}

			return retVal;
		}

		public bool MoveTemplateDown( CNTemplate moveMe )
		{
			bool		retVal		= false;

			int			whereAmI	= GetIndexOfTemplate( moveMe );

			// Moving down means going after the next template: for example, index 2 is placed
			// after index 3.
			if( whereAmI >= 0 && !IsLastTemplate(moveMe) )
			{
				retVal			= MoveTemplateAfter( moveMe, (CNTemplate)m_templates[whereAmI+1] );
			}

			return retVal;
		}

		/// <summary>
		/// Gives moveMe a Position that sorts it right after insertAfter, or first when insertAfter
		/// is null, then saves it and re-sorts. Returns true only when the save reports Success.
		/// Any exception is caught and written to the console, leaving false.
		/// </summary>
		public bool MoveTemplateAfter( CNTemplate moveMe, CNTemplate insertAfter )
		{
			bool			retVal		= false;

			RallatoSysCache.ClinicalNoteTemplates.SuspendEvents();	//suspend the events while we do this - otherwise a rather large number of events will be generated

			try
			{
				// When the neighbour belongs to another category, moveMe first takes that
				// category's Id, so the saved record sits in the same category as its neighbour.
				if( insertAfter != null && moveMe.CategoryId != insertAfter.CategoryId )
				{
					moveMe.CategoryId	= insertAfter.CategoryId;
				}
			
				//null insert after indicates this obj will become the first in the list
				if( insertAfter == null )
				{
					//If it is the only one, make sure it gets added to the list in case it is being moved
					//From another category
					if( m_templates.Count == 0 )
					{
						AddTemplateToList( moveMe );
						retVal			= true;
					}
					else
					{
						//make sure there is a gap in positions between this and the first one.
						if( ((CNTemplate)m_templates[0]).Position <= 0 )
						{
							m_templates.RegenerateTemplatePositions();
						}

						// One less than the current first template: a first template at 10 gives
						// moveMe 9.
						moveMe.Position		= (short)(((CNTemplate)m_templates[0]).Position - 1);
						retVal				= moveMe.DbUpdate().Result == EDBResult.Success;
					}
				}

					//is this move after the last item?
				else if( this.IsLastTemplate( insertAfter ) )
				{
					// Ten past the last template, for example 40 gives 50, which leaves room for
					// later +1 insertions.
					moveMe.Position			= (short)(insertAfter.Position + 10);
					retVal					= moveMe.DbUpdate().Result == EDBResult.Success;
				}

				else
				{
					int		currentPosition		= this.GetIndexOfTemplate( insertAfter );
					if( currentPosition != -1 )
					{
						if( insertAfter.Position + 1 <= ((CNTemplate)m_templates[currentPosition+1]).Position )
						{
							m_templates.RegenerateTemplatePositions();
						}

						// One past insertAfter, using its Position as read after any regeneration:
						// for example, 20 gives 21.
						moveMe.Position		= (short)(insertAfter.Position + 1);
						retVal				= moveMe.DbUpdate().Result == EDBResult.Success;
					}
				}
			}
			catch( Exception a )
			{
				Console.WriteLine( "Error in MoveTemplateAfter: " + a.Message );
			}
			// Runs whether the move saved, failed or threw, and always before events resume.
			m_templates.Resort();

			// Must stay paired with the SuspendEvents call at the start of this method.
			RallatoSysCache.ClinicalNoteTemplates.ResumeEvents();

			return retVal;
		}

		#endregion

		#region IDBAware Members

		/// <summary>
		/// Validation runs first. Only after Save succeeds is the category added to the cache list
		/// and the NewItemsAdded event raised. A failed Save turns the result into
		/// GenericOperationFailure, while a failed validation is returned as is, with its message.
		/// </summary>
		public DBOpResult DbAdd()
		{
			DBOpResult		retVal		= this.Validate( EValidationOperation.AddRecord );

			if( retVal.Result == EDBResult.Success )
			{
				if( m_category.Save() )
				{
					POAEventArgs		args	= new POAEventArgs( EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.NewItemsAdded );
					args.ModifiedObjects		= new object[] { this };
					RallatoSysCache.ClinicalNoteTemplates.AddCategoryToList( this );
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
			// Validate has no rule for updates, so only a failed Update can make this method fail.
			DBOpResult		retVal		= this.Validate( EValidationOperation.UpdateRecord );

			if( retVal.Result == EDBResult.Success )
			{
				if( m_category.Update() )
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
				// The category leaves the cache list before the ExistingItemRemoved event goes
				// out.
				if( m_category.Delete() )
				{
					POAEventArgs		args	= new POAEventArgs( EInfoChangedReason.SpecificDataModified, EPOAEventSpecifics.ExistingItemRemoved );
					args.ModifiedObjects		= new object[] { this };
					RallatoSysCache.ClinicalNoteTemplates.RemoveCategoryFromList( this );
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
			// Starts from Success and only downgrades it. Adding fails at the category limit,
			// deleting fails while this category still lists templates, and any other operation,
			// updates included, passes.
			DBOpResult			retVal		= new DBOpResult( EDBResult.Success );

			switch( eOperation )
			{
				case EValidationOperation.AddRecord:
					// Reading the cache's Categories builds that list on first use.
					if( RallatoSysCache.ClinicalNoteTemplates.Categories.Length >= MAX_ALLOWED_CATEGORIES )
					{
						retVal.Result				= EDBResult.NoAdditionalRecordsMayBeAdded;
						retVal.AdditionalInfoText	= "Only " + MAX_ALLOWED_CATEGORIES.ToString() + "categories are allowed." ;
						break;
					}

					break;
			
				case EValidationOperation.DeleteRecord:
					if( this.Templates.Length > 0 )
					{
						retVal.Result				= EDBResult.NotInValidStateForDeletion;
						retVal.AdditionalInfoText	= "This category still contians templates, it may not be deleted";
					}
					break;
			}

			return retVal;
		}

		public DBOpResult Reload()
		{
			throw new NotImplementedException("Not yet implemented");
		}

		#endregion
	}
}
