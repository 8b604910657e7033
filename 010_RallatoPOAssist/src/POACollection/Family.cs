namespace	Rallato.POAssist.POACollection
{
	using System.Collections.Generic;

	using Rallato.PORep.FamilyFile;
	using Rallato.Persist;

	/// <summary>
	/// This class will represent a family which is kept together by unique ID,
	/// which in most cases will refer to a single patient, but can also represent
	/// multiple patients with the same last name and unique ID.
	/// 
	/// It is used for creating lists of patients that can be hooked to the UI
	/// better than a simple collection of patients.
	/// </summary>
	public class			Family : IPOAssist, IPOAssistInfoChanged, IPOAssistInfoChanging
	{
		private Patient		m_loader = null;
		private List< Patient >		m_familyArray;
		#region Constructors
		/// <summary>
		/// The parameter passed is the [guarantor_] id and not any of the family members
		/// </summary>
		/// <param name="guarantorId"></param>
		public	Family( int guarantorId )
		{
			LoadFamily( guarantorId );
		}

		/// <summary>
		/// Remembers the patient that created the family so Refresh can find the guarantor again.
		/// </summary>
		internal Family( Patient loader )
		{
			m_loader = loader;
			LoadFamily( m_loader.GuarantorId );
		}

		#endregion

		#region HelperFunctions

		private void				LoadFamily( int guarantorId )
		{
			// Each record is wrapped in a new Patient, so Members never returns the same objects
			// as any other Family instance.
			EntityCollection entityColl = Rallato.PORep.FamilyFile.PatientRecord.LoadFamily( guarantorId );
			m_familyArray = new List< Patient >();

			Patient pat;
			foreach (Rallato.PORep.FamilyFile.PatientRecord entity in entityColl)
			{
				pat = new Patient( entity );
				m_familyArray.Add( pat );
			}
		}

        #endregion

        #region public methods

		/// <summary>
		/// Returns a fresh array on each call; null after Clear.
		/// </summary>
		public Patient[]		Members
		{
			get
			{
				if( m_familyArray != null )
					return m_familyArray.ToArray();

				return null;
			}
		}
		#endregion

		#region IPOAssistInfoChanged Members
		public event			Rallato.POAssist.InfoChanged InfoChangedEvent;
		
		public void				OnInfoChanged( POAEventArgs e )
		{
			if( InfoChangedEvent != null )
				InfoChangedEvent( this, e );
		}
		
		/// <summary>
		/// Drops both the loader and the members; Members is null afterwards until a new Family is
		/// built.
		/// </summary>
		public void				Clear( bool FireClearEvent )
		{
			m_loader = null;
			
			m_familyArray = null;

			if( FireClearEvent )
				OnInfoChanged( new POAEventArgs( EInfoChangedReason.ObjectCleared ) );
		}
		
		/// <summary>
		/// Nothing is reloaded here; only the refreshed event is raised, so listeners keep the
		/// members they already have.
		/// </summary>
		public void				Refresh()
		{
			if( m_loader != null )
			{
				int familyGuarantor = m_loader.GuarantorId;
			}
			else if( m_familyArray != null && m_familyArray.Count > 0 )
			{
				int familyGuarantor = m_familyArray[ 0 ].GuarantorId;
			}

			OnInfoChanged( new POAEventArgs( EInfoChangedReason.ObjectRefreshed ) );
		}

		#endregion

		#region IPOAssistPreInfoChanged Members

		public event			Rallato.POAssist.CancelablePOAssistEventHandler InfoChangingEvent;

		public void				OnInfoChanging(POAssistCancelEventArgs e)
		{
			if( InfoChangingEvent != null )
				InfoChangingEvent( this, e );
		}
		#endregion
	}
}
