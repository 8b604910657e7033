namespace Rallato.POAssist
{
	/// <summary>
	/// This internal class can be hooked to any of the IPOSuspendEnabled components so that notification events can be
	/// suspended.  This will allow a component to change a property multiple times but only fire one notification event
	/// at the conclusion of the sequence of changes.
	/// 
	/// The suspender collects the raw data needed to break the integration event into multiple smaller specific
	/// events that also allow the code to be very specific about exactly which items have changed.
	/// </summary>
	internal class POEventSuspender
	{
		private int							m_suspendEventCount = 0;
		/// <summary>
		/// Reserved means "nothing cached"; ResumeEvents fires only when the reason has moved off
		/// Reserved.
		/// </summary>
		private POAEventArgs				    m_eventInfo = new POAEventArgs(EInfoChangedReason.Reserved);
		private System.Collections.ArrayList	m_modifiedItems = new System.Collections.ArrayList();
		private IPOSuspendEnabled				m_actualPOAssistObject = null;

		internal POEventSuspender( IPOSuspendEnabled actualObject )
		{
			m_actualPOAssistObject = actualObject;
		}

		internal void SuspendEvents()
		{
			m_suspendEventCount++;
		}

		internal void ResumeEvents()
		{
			// Extra resumes do not push the count below zero.
			if( m_suspendEventCount > 0 )
				m_suspendEventCount--;

			if( m_suspendEventCount == 0 && m_eventInfo.Reason != EInfoChangedReason.Reserved )
			{
				POAEventArgs eventArg = new POAEventArgs( EInfoChangedReason.ObjectRefreshed );
				// Any cached reason not listed here, including ObjectRefreshed, ends up as the
				// default ObjectRefreshed event.
				switch( m_eventInfo.Reason )
				{
					case EInfoChangedReason.ObjectCleared:
						eventArg = new POAEventArgs( EInfoChangedReason.ObjectCleared );
					break;

					case EInfoChangedReason.SpecificDataModified:
						eventArg = new POAEventArgs( EInfoChangedReason.SpecificDataModified, m_eventInfo.Specifics );
						eventArg.ModifiedObjects = m_modifiedItems.ToArray();
					break;

					case EInfoChangedReason.NewObjectSelected:
						eventArg = new POAEventArgs( EInfoChangedReason.NewObjectSelected, m_eventInfo.Specifics );
						eventArg.ModifiedObjects = m_modifiedItems.ToArray();
					break;

					default:
						m_eventInfo = new POAEventArgs( EInfoChangedReason.ObjectRefreshed );
					break;
				}

				// The cache is reset before the event goes out, so a handler that suspends and
				// changes things again starts from a clean state.
				m_modifiedItems.Clear();

				m_eventInfo.Reason = EInfoChangedReason.Reserved;
				m_eventInfo.Specifics = EPOAEventSpecifics.Reserved;

				m_actualPOAssistObject.OnInfoChanged( eventArg );
			}
		}

		internal bool IsSupsended
		{
			get { return m_suspendEventCount > 0; }
		}

		/// <summary>
		/// While suspended, later events overwrite earlier ones; only SpecificDataModified events
		/// with the same Specifics add up their objects.
		/// </summary>
		internal void CacheEvent( POAEventArgs e )
		{
			if( IsSupsended )
			{
				switch(e.Reason)
				{
					case EInfoChangedReason.ObjectRefreshed:
						m_eventInfo.Reason = e.Reason;
						m_eventInfo.Specifics = e.Specifics;
						break;

					case EInfoChangedReason.ObjectCleared:
						m_eventInfo.Reason = e.Reason;
						m_eventInfo.Specifics = e.Specifics;
						break;

					case EInfoChangedReason.SpecificDataModified:
						//Treat the event settings like a stack.  This will allow you to keep a list of the
						// important changed objects and the reason they have been changed.  As long as
						// your data access and update snchronizer objects are paying attention to the 
						// changed reasons, then perfomance will increase dramatically.
						//
						// When a SpecificDataModified event is received, append the modified object
						// if it is not required.
						if( m_eventInfo.Reason == EInfoChangedReason.Reserved ||
							( m_eventInfo.Reason == EInfoChangedReason.SpecificDataModified
							  &&
							  e.Specifics == m_eventInfo.Specifics
							)
						  )
						{
							m_eventInfo.Reason = e.Reason;
							m_eventInfo.Specifics = e.Specifics;

							if( e.ModifiedObjects != null )
							{
								foreach(object o in e.ModifiedObjects)
									m_modifiedItems.Add( o );
							}
						}
						else
						{
							// Mixed kinds of change cannot be described item by item, so listeners
							// are told to refresh everything.
							m_eventInfo.Reason = EInfoChangedReason.ObjectRefreshed;
							m_eventInfo.Specifics = EPOAEventSpecifics.NoAdditionalInfo;

							m_modifiedItems.Clear();
						}

					break;

					case EInfoChangedReason.NewObjectSelected:
						m_eventInfo.Reason = e.Reason;
						m_eventInfo.Specifics = e.Specifics;
					break;

					default:
						m_eventInfo.Reason = e.Reason;
						m_eventInfo.Specifics = e.Specifics;
					break;
				}
			}
			else
			{
				// When not suspended, events go straight through unchanged.
				m_actualPOAssistObject.OnInfoChanged( e );
			}

		}
	}
}
