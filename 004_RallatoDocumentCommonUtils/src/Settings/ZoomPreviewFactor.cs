using System;

namespace Rallato.Document.CommonUtils.Settings
{
	/// <summary>
	/// How a preview is zoomed: not set, fitted to the whole document, its width or height, or a percent.
	/// Its text ("&lt;None&gt;", "Whole Document", "Document Width", "Document Height", "75%") is what is stored
	/// and shown; Parse reads it back.
	/// </summary>
	public class ZoomPreviewFactor
	{
		private const string NoneText = "<None>", WholeDocumentText = "Whole Document", DocumentWidthText = "Document Width", DocumentHeightText = "Document Height";

		public EZoomPreviewType PreviewType { get; set; }
		public int Percent { get; set; }

		public ZoomPreviewFactor(EZoomPreviewType previewType)
		{
			PreviewType = previewType;
			Percent = 100;
		}

		public ZoomPreviewFactor(int percent) : this(EZoomPreviewType.Percent)
		{
			Percent = percent;
		}

		/// <summary>Reads the text ToString writes; throws FormatException on other text.</summary>
		public static ZoomPreviewFactor Parse(string text)
		{
			switch (text.Trim())
			{
				case NoneText:
					return new ZoomPreviewFactor(EZoomPreviewType.None);
				case WholeDocumentText:
					return new ZoomPreviewFactor(EZoomPreviewType.WholeDocument);
				case DocumentWidthText:
					return new ZoomPreviewFactor(EZoomPreviewType.DocumentWidth);
				case DocumentHeightText:
					return new ZoomPreviewFactor(EZoomPreviewType.DocumentHeight);
			}
			return new ZoomPreviewFactor(int.Parse(text.Trim().TrimEnd('%')));
		}

		public override string ToString()
		{
			switch (PreviewType)
			{
				case EZoomPreviewType.WholeDocument:
					return WholeDocumentText;
				case EZoomPreviewType.DocumentWidth:
					return DocumentWidthText;
				case EZoomPreviewType.DocumentHeight:
					return DocumentHeightText;
				case EZoomPreviewType.Percent:
					return Percent + "%";
			}
			return NoneText;
		}

		public override bool Equals(object obj)
		{
			ZoomPreviewFactor other = obj as ZoomPreviewFactor;
			return other != null && other.ToString() == ToString();
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}

		public static bool operator ==(ZoomPreviewFactor a, ZoomPreviewFactor b)
		{
			return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
		}

		public static bool operator !=(ZoomPreviewFactor a, ZoomPreviewFactor b)
		{
			return !(a == b);
		}
	}
}
