/*
 * Declares the contracts for a multi-page document. A disposable IDocument holds a list of
 * IDocumentPage objects, and each page has an orientation and untyped page data. Image pages add a
 * settable cached Image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Rallato.Common.Documents {
	public interface IDocument : IDisposable
	{
		int NumberOfPages {get;}
		EDocumentFormat DocumentFormat {get;}
		List<IDocumentPage> DocumentPages {get;}
		bool DocumentDataCanBeEdited {get;}
		void ClearCachedPageData();
	}

	public interface IDocumentImagePage : IDocumentPage
	{
		Image CachedImage {get; set;}
	}

	public interface IDocumentPage
	{
		EImageOrientation Orientation {get; set;}
		/// <summary>
		/// Typed as object, so a caller must cast it to whatever concrete type the document's
		/// format uses.
		/// </summary>
		Object PageData {get; set;}
	}
}
