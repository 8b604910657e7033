// Stand-in for the VintaSoft TWAIN library (a scanner device): one data source, which delivers no pages.
using System;
using System.Drawing;

namespace VintaSoft.Twain
{
	/// <summary>
	/// A TWAIN device with one data source (index 0) that opens but never delivers a page:
	/// AcquireModal returns false at once, Acquire raises ScanCompleted without ImageAcquired,
	/// NumImages stays 0 and ErrorCode stays NONE. Scan settings are kept but change nothing.
	/// </summary>
	public class VSTwain
	{
		public delegate void ImageAcquiredEventHandler(object sender, EventArgs e);
		public delegate void ScanCompletedEventHandler(object sender, EventArgs e);

		private const string SourceName = "No scanner";
		private const string OneSource = "There is one data source, index 0.";

		private int m_sourceIndex;

		public event ImageAcquiredEventHandler ImageAcquired;
		public event ScanCompletedEventHandler ScanCompleted;

		public DataSourceState DataSourceState { get; private set; }
		public ErrorCode ErrorCode { get { return ErrorCode.NONE; } }
		public string ErrorString { get { return ""; } }

		// The one source has no feeder and no pages.
		public bool FeederPresent { get { return false; } }
		public bool FeederLoaded { get { return false; } }
		public int NumImages { get { return 0; } }

		// Settings the caller makes before a scan.
		public bool FeederEnabled { get; set; }
		public bool AutoFeed { get; set; }
		public bool DuplexEnabled { get; set; }
		public int Resolution { get; set; }
		public PixelType PixelType { get; set; }
		public bool DisableAfterAcquire { get; set; }
		public bool ShowUI { get; set; }
		public int MaxImages { get; set; }
		public int XferCount { get; set; }

		// Settings for saving a page.
		public string FileName { get; set; }
		public FileFormat FileFormat { get; set; }
		public TiffCompression TiffCompression { get; set; }
		public bool TiffMultiPage { get; set; }
		public int JpegQuality { get; set; }

		public VSTwain()
		{
			FileName = "";
			Resolution = 300;
			PixelType = PixelType.RGB;
			MaxImages = -1;
			XferCount = -1;
			JpegQuality = 75;
		}

		/// <summary>Index of the data source to open; the one source is 0.</summary>
		public int SourceIndex
		{
			get { return m_sourceIndex; }
			set
			{
				if (value != 0)
				{
					throw new ArgumentOutOfRangeException("value", value, OneSource);
				}
				m_sourceIndex = value;
			}
		}

		public void StartDevice()
		{
		}

		public void StopDevice()
		{
		}

		/// <summary>The number of data sources: the one that delivers nothing.</summary>
		public int SourcesCount
		{
			get { return 1; }
		}

		public string GetSourceProductName(int index)
		{
			if (index != 0)
			{
				throw new ArgumentOutOfRangeException("index", index, OneSource);
			}
			return SourceName;
		}

		public bool OpenDataSource()
		{
			DataSourceState = DataSourceState.Open;
			return true;
		}

		public void CloseDataSource()
		{
			DataSourceState = DataSourceState.Closed;
		}

		public int[] GetResolutions()
		{
			return new int[] { 150, 300, 600 };
		}

		/// <summary>Blocking scan of one page: there is never a page, so it returns false.</summary>
		public bool AcquireModal()
		{
			return false;
		}

		/// <summary>Scan through events: no page is acquired, the scan completes at once.</summary>
		public void Acquire()
		{
			ScanCompletedEventHandler completed = ScanCompleted;
			if (completed != null)
			{
				completed(this, EventArgs.Empty);
			}
		}

		// There is no page at any index, so every call by index throws; the image filters'
		// other settings are ignored.
		public Image GetImage(int index)
		{
			throw NoImage(index);
		}

		/// <summary>The page last acquired: there is none.</summary>
		public Image GetCurrentImage()
		{
			return null;
		}

		public bool SaveImage(int index, string path)
		{
			throw NoImage(index);
		}

		public bool DespeckleImage(int index, int a, int b, int c, int d)
		{
			throw NoImage(index);
		}

		public bool DeskewImage(int index, BorderColor borderColor, int a, int b)
		{
			throw NoImage(index);
		}

		public bool DetectImageBorder(int index, int a, int b, int c)
		{
			throw NoImage(index);
		}

		private static ArgumentOutOfRangeException NoImage(int index)
		{
			return new ArgumentOutOfRangeException("index", index, "No image has been acquired.");
		}
	}
}
