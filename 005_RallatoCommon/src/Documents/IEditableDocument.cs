/*
 * Extends IDocument so pages can be created and the page list replaced, and adds locking, saving
 * and unlocking of the page file.
 */
namespace Rallato.Common.Documents {
	public interface IEditableDocument : IDocument
	{
		bool IsLocked {get;}
		IDocumentPage CreateBlankPage();
		/// <summary>
		/// Uses new to hide the get-only base property with a settable one.
		/// </summary>
		new System.Collections.Generic.List<IDocumentPage> DocumentPages {get; set;}
		bool LockPageFile();
		bool SavePageFile();
		void UnlockPageFile();
		void RefreshManager();
	}
}
