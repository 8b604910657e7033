using System;

namespace Rallato.POAssist
{
	public enum EInfoChangedReason
	{
		Reserved,
		/// <summary>
		/// Undefined is not the default value; Reserved is, since it is 0.
		/// </summary>
		Undefined,					// don't rely on undefined!
		ObjectRefreshed,
		ObjectCleared,
		NewObjectSelected,
		SpecificDataModified,
		Add,
		Delete,
		Modify,
		DBModified
	};

	public enum EValidationOperation
	{
		Undefined,
		AddRecord,
		UpdateRecord,
		DeleteRecord,
		ReloadRecord,
		ArchiveRecord,
	}

	public enum EToothNumberingSystem
	{
		US,
		International,
		AADRA = US,
	};

	public enum EBusinessRuleRegion
	{
		Undefined = 0,
		USA,
		Canada,
		Australia,
		USCanada = USA
	}

	/// <summary>
	/// Composite members are bitwise unions: 3 = 1|2, 7 = 1|2|4. All sets every bit of the low
	/// byte.
	/// </summary>
	[Flags]
	public enum EUserFilter : short
	{
		None = 0,
		Primary = 1,
		Secondary = 2,
		PrimaryAndSecondary = 3,
		Staff = 4,
		PrimarySecondaryStaff = 7,
		Inactive = 8,
		/// <summary>
		/// Composite values must remain unions of the single bits listed.
		/// </summary>
		IncludeFakeAllGuy = 16,
		All = 255,
		AllActive = PrimarySecondaryStaff,
		AllPrimary = Primary | Inactive,
		AllSecondary = Secondary | Inactive,
		AllStaff = Staff | Inactive,
	}

	public enum EPOAEventSpecifics
	{
		Reserved,
		NoAdditionalInfo,
		PrimPermChange,
		ChangedItemsNotSpeficied,
		NewItemsAdded,
		ExistingItemRemoved,
		ExistingItemModified,
		RelatedReferralChanged,
		ToothInMouthChanged,
	};

#if POASSIST_CONST_EVENT_ARGS // POAEventArgs is built from POAEventArgs.cs
	/// <summary>
	/// ModifiedObjects and SpecificUpdate are left at their defaults unless the sender sets them.
	/// </summary>
	public class POAEventArgs : EventArgs
	{
		public EInfoChangedReason InfoChangedReason;
		public object[] ModifiedObjects;
		public EPOAEventSpecifics SpecificUpdate;
		public POAEventArgs(EInfoChangedReason reason)
		{
			this.InfoChangedReason = reason;
		}
	}

#endif
	public delegate void InfoChanged(object changedObject, POAEventArgs e);

	/// <summary>
	/// Interface
	/// </summary>
	public interface IPOAssistInfoChanged
	{
		event InfoChanged InfoChangedEvent;
		void OnInfoChanged(POAEventArgs e);
	}

#if POASSIST_CONST_EVENT_ARGS // POAssistCancelEventArgs is built from POAssistCancelEventArgs.cs
	public class POAssistCancelEventArgs : EventArgs
	{
		/// <summary>
		/// A handler sets this to true to stop the pending change; the senders return without
		/// changing anything.
		/// </summary>
		public bool Cancel;
	}

#endif
	public delegate void CancelablePOAssistEventHandler(object sender, POAssistCancelEventArgs e);

	public interface IPOAssistInfoChanging
	{
		event CancelablePOAssistEventHandler InfoChangingEvent;
		void OnInfoChanging(POAssistCancelEventArgs e);
	}

	public interface IPOAssist : IPOAssistInfoChanged, IPOAssistInfoChanging
	{
		void Clear(bool FireClearEvent);
		void Refresh();
	}

	/// <summary>
	/// Event supension functionality added as needed.  This is clearly needed for unit testing
	/// but is conceivably needed by any object that uses a POA object to change database contents
	/// without repercussion.  An example may be an observer to a provider POA object where the
	/// patient preferred provider is Dr X and the watcher needs to perform db changes as if it were
	/// really the true Dr X
	/// </summary>
	internal interface IPOSuspendEnabled :IPOAssistInfoChanged
	{
		void SuspendEvents();
		void ResumeEvents();
	}
}
