using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using VintaSoft.Twain;

using Rallato.Common.Documents;
using Rallato.Controls;
using Rallato.Document.CommonUtils.Import;
using Rallato.Document.CommonUtils.Settings;

namespace Rallato.Document.CommonUtils.Controls
{
	/// <summary>
	/// Used by Document Center TWAIN acquisitions.
	/// Allows easy 'quickscan' feature for preset scan methods.
	/// </summary>
	internal class QuickScanForm : RallatoForm
	{
		private VSTwain _twainDevice;
		private ImagesAcquiredHandler _acquireCompleteCallback;
		private bool _allowOnlyOnePageScan;
		private int _sourceIndex;
        private static int _nextFileNumber;

		private System.ComponentModel.IContainer components;
		private CheckBox scanMultiplePagesCB;
		private CheckBox duplexScanCB;
		private RallatoGroupBox multiPageGB;
		private RallatoGroupBox selectScanTypeGB;
		private ListView listView1;
		private ImageList imageList1;
		private Button scanButton;
		private Button cancelButton;
		private Button useTwainButton;
		private RallatoGroupBox adjustImageFilterGB;
		private CheckBox deskewCB;
		private CheckBox despeckleCB;
		private CheckBox removeBorderCB;

		private List<string> _scannedImages = new List<string>();

		/// <summary>
		/// Constructor
		/// </summary>
		private QuickScanForm()
		{
			InitializeComponent();
			// Preselects the first scan type so that SelectedIndices[0] in
			// SetTwainResolutionAndPixelType has an item to read as soon as the dialog opens.
			listView1.Items[0].Selected = true;
		}

		/// <summary>
		/// Launches the quick scan modal dialog.
		/// </summary>
		/// <param name="twainDevice">Twain device</param>
		/// <param name="sourceIndex">Index of current twain source</param>
		/// <param name="allowMultiAqcuire">Whether to allow multiple page acquisition</param>
		/// <param name="acquireCompleteCallback">Callback called when done scanning</param>
		/// <returns></returns>
        internal static List<Image> Launch(VSTwain twainDevice, int sourceIndex, bool allowMultiAqcuire, ImagesAcquiredHandler acquireCompleteCallback)
        {
            List<Image> returnImages = new List<Image>();

            try
            {
                if (twainDevice != null)
                {
                    QuickScanForm quickScanForm = new QuickScanForm();
                    quickScanForm.Setup(twainDevice, sourceIndex, allowMultiAqcuire, acquireCompleteCallback);
                    quickScanForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error aquiring document via quickscan : " + ex.Message);
            }

            return returnImages;
        }

		/// <summary>
		/// Sets up the quickscan with needed information
		/// </summary>
		/// <param name="twainDevice">Twain device</param>
		/// <param name="sourceIndex">Index of current twain source</param>
		/// <param name="allowMulitAcquire">Whether to allow multiple page acquisition</param>
		/// <param name="acquireCompleteCallback">Callback called when done scanning</param>
		/// <returns>Whether the device has a feeder present</returns>
		private bool Setup(
			VSTwain twainDevice,
			int sourceIndex,
			bool allowMulitAcquire,
			ImagesAcquiredHandler acquireCompleteCallback)
		{
			// Store our twain device object
			_twainDevice = twainDevice;
			_scannedImages.Clear();

			// Store the callback so we can execute it when all scanned images are acquired
			_acquireCompleteCallback = acquireCompleteCallback;

			// A single-page-only dialog never opens the device here, and multi-page and duplex
			// stay disabled.
			_allowOnlyOnePageScan = !allowMulitAcquire;
			_sourceIndex = sourceIndex;

			if (_allowOnlyOnePageScan)
			{
				//Disable the multi-page radio button
				scanMultiplePagesCB.Enabled = false;
				duplexScanCB.Enabled = false;
			}
			else
			{
				// We need to determine if there is a feeder attached to the scanner.  To do
				// this we start the device make it the source, and then check the
				// FeederPresent property.
				_twainDevice.StartDevice();
				_twainDevice.SourceIndex = sourceIndex;
				_twainDevice.OpenDataSource();

				scanMultiplePagesCB.Enabled = _twainDevice.FeederPresent;

				// Canon has a known problem that hangs their scanner when using the TWAIN
				// method, only their own twain driver works.
				if (_twainDevice.GetSourceProductName(sourceIndex) == "Canon DR-2050C TWAIN")
				{
					useTwainButton.Enabled = false;
					useTwainButton.Visible = false;
				}

				// Disengage the source
				_twainDevice.CloseDataSource();
				_twainDevice.StopDevice();
			}

			return true;
		}

		/// <summary>
		/// Grabs the twain resolution from the values the twain device has available 
		/// that is closest to the one being passed in.
		/// </summary>
		/// <param name="findMe">Desired resolution</param>
		/// <returns></returns>
		private int GetClosestResolutionMatch(int findMe)
		{
			// grab all the possible resolutions the device can return
			int[] resolutions = _twainDevice.GetResolutions();
			// Starting value and fallback. Resolutions at or below 300 are never picked unless
			// they match exactly, and an empty list yields 300.
			int retResolution = 300;

			// search for the best return value
			foreach (int res in resolutions)
			{
				// if this resolution is exactly equal to desired we return it
				if (res == findMe)
				{
					retResolution = findMe;
					break;
				}
				else if (
					(res > retResolution) && 
					(res < findMe))
				{
					retResolution = res;
				}
			}

			return retResolution;
		}

		/// <summary>
		/// Sets the Twain resolution and pixel type based on type selected
		/// </summary>
		private void SetTwainResolutionAndPixelType()
		{
			// The cast relies on the list item order matching the EQuickScanTemplate values.
			// Adding or reordering items in InitializeComponent changes which preset runs.
			switch ((EQuickScanTemplate)listView1.SelectedIndices[0])
			{
				case EQuickScanTemplate.BlackAndWhiteText:
					_twainDevice.Resolution = GetClosestResolutionMatch(150);
					_twainDevice.PixelType = PixelType.Gray;
					break;
				case EQuickScanTemplate.ColorImage:
				default:
					_twainDevice.Resolution = GetClosestResolutionMatch(240);
					// GetClosestResolutionMatch(240) can only return 240 or 300, because nothing
					// lies between 300 and 240. When 240 is not offered, the second lookup asks
					// for 300.
					if (_twainDevice.Resolution != 240)
					{
						_twainDevice.Resolution = GetClosestResolutionMatch(300);
					}
					_twainDevice.PixelType = PixelType.RGB;
					break;
				case EQuickScanTemplate.Image:
					_twainDevice.Resolution = GetClosestResolutionMatch(400);
					// When 400 is not offered, the result falls back to the best value up to 600.
					// For example, {300, 600} gives 600, and {300, 500} gives 500.
					if (_twainDevice.Resolution != 400)
					{
						_twainDevice.Resolution = GetClosestResolutionMatch(600);
					}
					_twainDevice.PixelType = PixelType.RGB;
					break;
				case EQuickScanTemplate.GSImage:
					_twainDevice.Resolution = GetClosestResolutionMatch(400);
					if (_twainDevice.Resolution != 400)
					{
						_twainDevice.Resolution = GetClosestResolutionMatch(600);
					}
					_twainDevice.PixelType = PixelType.Gray;
					break;
				case EQuickScanTemplate.HRGSImage:
					// For your sanity, you wish to use high or low not between!
					if (GetClosestResolutionMatch(900) == 900)
					{
						_twainDevice.Resolution = 900;
					}
					else
					{
						_twainDevice.Resolution = GetClosestResolutionMatch(1200);
					}
					_twainDevice.PixelType = PixelType.Gray;
					break;
			}
		}

		/// <summary>
		/// Called when the user clicks the quick scan button
		/// </summary>
		/// <param name="sender">Calling object</param>
		/// <param name="e">Arguments</param>
		private void scanButton_Click(object sender, System.EventArgs e)
		{
			if (listView1.SelectedIndices.Count == 0)
			{
				return;
			}

			useTwainButton.Enabled = false;

			// We need to set up a couple things. First, we will open the source, disable
			// the autoclose, set up the tiff filename and set-up the ADF feeder.  Then
			// we will loop acquiring pages until the ADF is empty (if there is one) or
			// we hit an acquire termination event (hit cancel, or an error occurs)
			_twainDevice.StartDevice();
			_twainDevice.SourceIndex = _sourceIndex;

			if (_twainDevice.OpenDataSource())
			{
				// Diable the closing of our source after we have acquired all images
				_twainDevice.DisableAfterAcquire = false;

                SetTwainResolutionAndPixelType();

				_twainDevice.ShowUI = false;

				// Without multi-page, exactly one page is transferred. With multi-page, XferCount
				// -1 lets the feeder keep transferring until it is empty.
				if (scanMultiplePagesCB.Checked == false)
				{
					_twainDevice.MaxImages = 1;
					_twainDevice.XferCount = 1;
				}
				else
				{
					_twainDevice.XferCount = -1;
					_twainDevice.FeederEnabled = true;
					_twainDevice.AutoFeed = true;
					_twainDevice.DuplexEnabled = duplexScanCB.Checked;
				}

				// The pixel type we requested decides the format the scanned pages are saved in
				PixelType pixelTypeToSave = _twainDevice.PixelType;

				// NOTE: AcquireModal doesn't return until the scanning is completely finished
				// this requires us to place the logic for saving the scanned image(s) inside
				// the loop
				while (_twainDevice.AcquireModal() == true)
				{
					if (despeckleCB.Checked == true)
					{
						_twainDevice.DespeckleImage(0, 8, 25, 30, 400);
					}

					if (deskewCB.Checked == true)
					{
						_twainDevice.DeskewImage(0, default(BorderColor), 5, 5);
					}

					if (removeBorderCB.Checked == true)
					{
						_twainDevice.DetectImageBorder(0, 5, 5, 5);
					}

					// Save the scanned image
					SaveImage(0, pixelTypeToSave);
				}

				// The callback only fires when at least one page was saved. It receives the form's
				// own list instance, not a copy.
				if ((_scannedImages.Count > 0) &&
					(_acquireCompleteCallback != null))
				{
					_acquireCompleteCallback(_scannedImages);
				}

				_twainDevice.StopDevice();
				_twainDevice.CloseDataSource();
			}
			else
			{
				MessageBox.Show(
					_twainDevice.ErrorString,
					"Error in Device",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}

			// The dialog result comes from the device's last error code, so a scan that produced
			// pages but ended with an error still returns Cancel.
			if (_twainDevice.ErrorCode != ErrorCode.NONE)
			{
				DialogResult = System.Windows.Forms.DialogResult.Cancel; 
			}
			else
			{
				DialogResult = System.Windows.Forms.DialogResult.OK; 
			}

			Close();
		}
        
        /// <summary>
        /// called to launch twain dialog
        /// </summary>
        /// <param name="sender">Object calling the function</param>
        /// <param name="e">Arguments</param>
		private void useTwainButton_Click(object sender, System.EventArgs e)
		{
			_twainDevice.StartDevice();
			_twainDevice.SourceIndex = _sourceIndex;

			if (_twainDevice.OpenDataSource() == true)
			{
				// Diable the closing of our source after we have acquired all images
				_twainDevice.DisableAfterAcquire = false;

				// If we don't have a feeder at all, then we will automatically set
				// this device to one page (as the scanner only has the option to 
				// do one at a time.  We will also allow the scanner to be as automatic
				// as possible by disabling the UI and enabling the ADF (if it exists)
				if ((_twainDevice.FeederPresent == false) || (_allowOnlyOnePageScan == true))
				{
					_twainDevice.MaxImages = 1;
					_twainDevice.XferCount = 1;
				}
				else
				{
					_twainDevice.XferCount = -1;
					if (_twainDevice.FeederLoaded == true)
					{
						_twainDevice.FeederEnabled = true;
						_twainDevice.AutoFeed = true;
					}
				}

				// Here the scanner's own UI drives the scan. Results come back through the
				// ImageAcquired and ScanCompleted events rather than a blocking loop, and the form
				// stays open until ScanCompleted closes it.
				_twainDevice.ShowUI = true;

				// To acquire we will now set up our events and encapsulate 
				// the TWAIN communication.  We pass no TWAIN specific 
				// information back to the caller at this point, that is left to 
				// the VSTwain object.  When the image of paper is in the tray this 
				// will prompt the progress modal and scan one page
				_twainDevice.ImageAcquired += new VintaSoft.Twain.VSTwain.ImageAcquiredEventHandler(TwainDevice_ImageAcquired);
				_twainDevice.ScanCompleted += new VintaSoft.Twain.VSTwain.ScanCompletedEventHandler(TwainDevice_ScanCompleted);
                _twainDevice.Acquire();
			}
			else
			{
				MessageBox.Show(
					_twainDevice.ErrorString,
					"Error in Device",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);
			}
		}

        /// <summary>
        /// Called when we are canceling out without getting an item.
        /// </summary>
        /// <param name="sender">sender of message</param>
        /// <param name="e">Agruments</param>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			_scannedImages.Clear();
			DialogResult = System.Windows.Forms.DialogResult.Cancel; 
			Close();
		}

		/// <summary>
		/// When the acquisition process is complete this event will fire
		/// </summary>
		/// <param name="sender">Sender of the message</param>
		/// <param name="e">Arguments</param>
		private void TwainDevice_ScanCompleted(object sender, System.EventArgs e)
		{
			// Make sure we didn't run into a problem
			if (_twainDevice.ErrorCode != VintaSoft.Twain.ErrorCode.NONE)
			{
				MessageBox.Show(_twainDevice.ErrorString);
			}
			else
			{
				// Only one image was requested, so drop any extra images
				if (_twainDevice.MaxImages == 1)
				{
					// Keeps only the first saved file. For example, with 3 files the loop removes
					// index 2 and then index 1, leaving index 0.
					if (_scannedImages.Count > 1)
					{
						for (int removeIndex = _scannedImages.Count; removeIndex > 1; removeIndex--)
						{
							_scannedImages.RemoveAt(removeIndex - 1);
						}
					}
				}

				if ((_scannedImages.Count > 0) &&
					(_acquireCompleteCallback != null))
				{
					// In this case we have a successful scan, so we send off the tables
					// we have acquired to the caller...
					_acquireCompleteCallback(_scannedImages);
				}
			}

			// As in the quick scan path, the result is Cancel whenever the device reports an
			// error, even if pages were delivered before it.
			if (_twainDevice.ErrorCode != ErrorCode.NONE)
			{
				DialogResult = System.Windows.Forms.DialogResult.Cancel; 
			}
			else
			{
				DialogResult = System.Windows.Forms.DialogResult.OK; 
			}

			// The last states to run through are the teardown, we ensure we only 
			// close the data source if one is really present and that the device 
			// doesn't already think we are closed..  This is a fix for the Kodak 
			// Scanner known issue.
			if (_twainDevice.DataSourceState != default(VintaSoft.Twain.DataSourceState))
			{
				_twainDevice.CloseDataSource();
			}
			_twainDevice.StopDevice();

			_twainDevice.ImageAcquired -= new VintaSoft.Twain.VSTwain.ImageAcquiredEventHandler(TwainDevice_ImageAcquired);
			_twainDevice.ScanCompleted -= new VintaSoft.Twain.VSTwain.ScanCompletedEventHandler(TwainDevice_ScanCompleted);

			Close();
		}

		/// <summary>
		/// When an image is acquired through a TWAIN source this function is called 
		/// to place the image into our ImageBase.
		/// </summary>
		/// <param name="sender">Sender of the message</param>
		/// <param name="e">Agruments</param>
		private void TwainDevice_ImageAcquired(object sender, System.EventArgs e)
		{
			// We iterate through each and every page we have scanned on this 
			// iteration, if there is no feeder it will most likely only be one page
			// however if we are using a continuous load device we will get many 
			// images here on one call with this event because as long as we say
			// a count of -1 for XferCount on the FeederLoaded and FeederEnabled 
			// properties are true.
            for (int index = 0; index < _twainDevice.NumImages; index++)
            {
                Image img = _twainDevice.GetImage(index);

                // With ADF jams we could get this error that is worth displaying
                // to the user
                if (img.Height <= 1 || img.Width <= 1)
                {
                    MessageBox.Show("There was a problem acquiring the image.  Please verify that the device settings are not causing the image to be excessively large.",
                        "Pelnero Dental Systems",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
                else
                {
                    // Pages from the scanner's own dialog are always passed as RGB. Their format
                    // therefore follows the compression setting and never takes the BMP branch.
                    SaveImage(index, PixelType.RGB);
                }
            }
		}


        /// <summary>
        /// This will save the specified image with the default compression settings that
        /// the document center uses when scanning and saving images.  
        /// </summary>
        /// <param name="index">The page of the image to save</param>
        /// <returns>True when it has successfully saved the image, otherwise False</returns>
        private bool SaveImage(int index, PixelType pt)
        {
            // The counter is static, so file names keep increasing across every dialog opened in
            // this process. Two scans therefore do not reuse a temp file name.
            _nextFileNumber++;
            _twainDevice.FileName = "ScnImg" + _nextFileNumber.ToString();

            try
            {
                // For JPEG output this enum's numeric value becomes the quality. For example, a
                // value of 75 would mean quality 75.
                EImageCompression compressionType = DCSettingsManager.ImageCompression;

                // Grayscale is always saved as uncompressed single-page BMP, whatever the
                // compression setting says.
                if (pt == PixelType.Gray)
                {
                    _twainDevice.TiffCompression = TiffCompression.NONE;
                    _twainDevice.TiffMultiPage = false;
                    _twainDevice.FileFormat = FileFormat.BMP;
                }
                else if (compressionType == EImageCompression.Lossless)
                {
                    _twainDevice.FileFormat = FileFormat.PNG;
                }
                else
                {
                    // The pixel type is not gray scale, so we save it as a JPEG
                    // using the compression setting as the JPEG quality.
                    _twainDevice.FileFormat = FileFormat.JPEG;
                    // Only the JPEG branch appends an extension. BMP and PNG files keep the bare
                    // "ScnImg<n>" name.
                    _twainDevice.FileName += ".jpg";
                    _twainDevice.JpegQuality = (int)compressionType;
                }

                string fullFilePath = Path.GetTempPath();
                // The temp path returned by Path.GetTempPath ends with a directory separator, so
                // plain concatenation gives a valid file path.
                if (_twainDevice.SaveImage(index, fullFilePath + _twainDevice.FileName) == false)
                {
                    MessageBox.Show("Error generating intermediate file");
                    return false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error generating file defaulting to standard document center save :" + ex.Message);
                // there is a problem finding the path, so we will just save it out to normal document 
                // center save
                if (DocumentImporter.SaveImageWithDocumentCenterCompressionSettings(Path.GetTempPath() + _twainDevice.FileName, _twainDevice.GetCurrentImage()) == false)
                {
                    MessageBox.Show("Error generating intermediate file");
                    return false;
                }
            }

            // The recorded path is built from FileName after any ".jpg" suffix was added, so it
            // matches the file the device wrote.
            _scannedImages.Add(Path.GetTempPath() + _twainDevice.FileName);

            return true;
        }
  
		/// <summary>
		/// Called when changing the multipage check box
		/// </summary>
		/// <param name="sender">Who called it</param>
		/// <param name="e">Arguments</param>
		private void scanMultiplePagesCB_CheckedChanged(object sender, System.EventArgs e)
		{
			// Duplex only applies to feeder scans. It is cleared whenever multi-page is turned
			// off, so a hidden duplex choice cannot carry into a single-page scan.
			duplexScanCB.Enabled = scanMultiplePagesCB.Checked;
			if (duplexScanCB.Enabled == false)
			{
				duplexScanCB.Checked = false;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ListViewItem listViewItem1 = new ListViewItem("Black & White Text", 0);
			ListViewItem listViewItem2 = new ListViewItem("Text with Graphics", 1);
			ListViewItem listViewItem3 = new ListViewItem("Color Image", 2);
			ListViewItem listViewItem4 = new ListViewItem("Black & White Image", 3);
			ListViewItem listViewItem5 = new ListViewItem("High Quality Black & White", 4);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuickScanForm));
			scanMultiplePagesCB = new CheckBox();
			duplexScanCB = new CheckBox();
			multiPageGB = new RallatoGroupBox();
			selectScanTypeGB = new RallatoGroupBox();
			listView1 = new ListView();
			imageList1 = new ImageList(components);
			scanButton = new Button();
			cancelButton = new Button();
			useTwainButton = new Button();
			adjustImageFilterGB = new RallatoGroupBox();
			removeBorderCB = new CheckBox();
			deskewCB = new CheckBox();
			despeckleCB = new CheckBox();
			multiPageGB.SuspendLayout();
			selectScanTypeGB.SuspendLayout();
			adjustImageFilterGB.SuspendLayout();
			SuspendLayout();
			// 
			// scanMultiplePagesCB
			// 
			scanMultiplePagesCB.AutoSize = true;
			scanMultiplePagesCB.Location = new Point(7, 24);
			scanMultiplePagesCB.Name = "scanMultiplePagesCB";
			scanMultiplePagesCB.Size = new Size(121, 17);
			scanMultiplePagesCB.TabIndex = 0;
			scanMultiplePagesCB.Text = "Scan multiple pages";
			scanMultiplePagesCB.UseVisualStyleBackColor = true;
			scanMultiplePagesCB.CheckedChanged += new EventHandler(scanMultiplePagesCB_CheckedChanged);
			// 
			// duplexScanCB
			// 
			duplexScanCB.AutoSize = true;
			duplexScanCB.Enabled = false;
			duplexScanCB.Location = new Point(6, 42);
			duplexScanCB.Name = "duplexScanCB";
			duplexScanCB.Size = new Size(85, 17);
			duplexScanCB.TabIndex = 1;
			duplexScanCB.Text = "Duplex scan";
			duplexScanCB.UseVisualStyleBackColor = true;
			// 
			// multiPageGB
			// 
			multiPageGB.BackColor = Color.Transparent;
			multiPageGB.Controls.Add(scanMultiplePagesCB);
			multiPageGB.Controls.Add(duplexScanCB);
			multiPageGB.GradientColor1 = Color.FromArgb(209, 209, 209);
			multiPageGB.GradientColor2 = Color.White;
			multiPageGB.GroupBoxStyle = ERallatoBackgroundStyle.Gradient;
			multiPageGB.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			multiPageGB.Location = new Point(5, 140);
			multiPageGB.Name = "multiPageGB";
			multiPageGB.Size = new Size(221, 65);
			multiPageGB.TabIndex = 1;
			multiPageGB.TabStop = false;
			multiPageGB.Text = "Multi Page Options";
			multiPageGB.TextOrientation = ETextOrientation.Left;
			multiPageGB.TitleBarColor = SystemColors.ControlDark;
			multiPageGB.UseBackgroundGradientInTitle = false;
			// 
			// selectScanTypeGB
			// 
			selectScanTypeGB.BackColor = Color.Transparent;
			selectScanTypeGB.Controls.Add(listView1);
			selectScanTypeGB.GradientColor1 = Color.FromArgb(209, 209, 209);
			selectScanTypeGB.GradientColor2 = Color.White;
			selectScanTypeGB.GroupBoxStyle = ERallatoBackgroundStyle.Gradient;
			selectScanTypeGB.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			selectScanTypeGB.Location = new Point(5, 10);
			selectScanTypeGB.Name = "selectScanTypeGB";
			selectScanTypeGB.Size = new Size(458, 124);
			selectScanTypeGB.TabIndex = 0;
			selectScanTypeGB.TabStop = false;
			selectScanTypeGB.Text = "Select Scan type";
			selectScanTypeGB.TextOrientation = ETextOrientation.Left;
			selectScanTypeGB.TitleBarColor = SystemColors.ControlDark;
			selectScanTypeGB.UseBackgroundGradientInTitle = false;
			// 
			// listView1
			// 
			listView1.Alignment = ListViewAlignment.Default;
			listView1.AutoArrange = false;
			listView1.Dock = DockStyle.Fill;
			listView1.HeaderStyle = ColumnHeaderStyle.None;
			listView1.HideSelection = false;
			listViewItem1.ToolTipText = "Black & White Text";
			listViewItem2.ToolTipText = "Text with embedded images";
			listViewItem3.ToolTipText = "24bit Color Image";
			listViewItem4.ToolTipText = "Gray Scale Image [600dpi]";
			listViewItem5.ToolTipText = "Gray Scale Image [ up to 1200 dpi]";
			listView1.Items.AddRange(new ListViewItem[] {
				listViewItem1,
				listViewItem2,
				listViewItem3,
				listViewItem4,
				listViewItem5});
			listView1.LargeImageList = imageList1;
			listView1.Location = new Point(3, 16);
			listView1.MultiSelect = false;
			listView1.Name = "listView1";
			listView1.Size = new Size(452, 105);
			listView1.TabIndex = 0;
			listView1.UseCompatibleStateImageBehavior = false;
			// 
			// imageList1
			// 
			imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
			imageList1.TransparentColor = Color.Transparent;
			imageList1.Images.SetKeyName(0, "BnWText.png");
			imageList1.Images.SetKeyName(1, "TextnGraphics.png");
			imageList1.Images.SetKeyName(2, "ColorImage.png");
			imageList1.Images.SetKeyName(3, "BnWImage.png");
			imageList1.Images.SetKeyName(4, "HQBnWImage.png");
			// 
			// scanButton
			// 
			scanButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			scanButton.Location = new Point(296, 222);
			scanButton.Name = "scanButton";
			scanButton.Size = new Size(75, 23);
			scanButton.TabIndex = 3;
			scanButton.Text = "Quick Scan";
			scanButton.UseVisualStyleBackColor = true;
			scanButton.Click += new EventHandler(scanButton_Click);
			// 
			// cancelButton
			// 
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.Location = new Point(388, 222);
			cancelButton.Name = "cancelButton";
			cancelButton.Size = new Size(75, 23);
			cancelButton.TabIndex = 4;
			cancelButton.Text = "Cancel";
			cancelButton.UseVisualStyleBackColor = true;
			cancelButton.Click += new EventHandler(cancelButton_Click);
			// 
			// useTwainButton
			// 
			useTwainButton.Location = new Point(5, 222);
			useTwainButton.Name = "useTwainButton";
			useTwainButton.Size = new Size(117, 23);
			useTwainButton.TabIndex = 5;
			useTwainButton.Text = "Launch OEM dialog";
			useTwainButton.UseVisualStyleBackColor = true;
			useTwainButton.Click += new EventHandler(useTwainButton_Click);
			// 
			// adjustImageFilterGB
			// 
			adjustImageFilterGB.BackColor = Color.Transparent;
			adjustImageFilterGB.Controls.Add(removeBorderCB);
			adjustImageFilterGB.Controls.Add(deskewCB);
			adjustImageFilterGB.Controls.Add(despeckleCB);
			adjustImageFilterGB.GradientColor1 = Color.FromArgb(209, 209, 209);
			adjustImageFilterGB.GradientColor2 = Color.White;
			adjustImageFilterGB.GroupBoxStyle = ERallatoBackgroundStyle.Gradient;
			adjustImageFilterGB.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			adjustImageFilterGB.Location = new Point(242, 140);
			adjustImageFilterGB.Name = "adjustImageFilterGB";
			adjustImageFilterGB.Size = new Size(221, 65);
			adjustImageFilterGB.TabIndex = 2;
			adjustImageFilterGB.TabStop = false;
			adjustImageFilterGB.Text = "Auto Image Adjust Filters";
			adjustImageFilterGB.TextOrientation = ETextOrientation.Left;
			adjustImageFilterGB.TitleBarColor = SystemColors.ControlDark;
			adjustImageFilterGB.UseBackgroundGradientInTitle = false;
			// 
			// removeBorderCB
			// 
			removeBorderCB.AutoSize = true;
			removeBorderCB.Location = new Point(100, 24);
			removeBorderCB.Name = "removeBorderCB";
			removeBorderCB.Size = new Size(99, 17);
			removeBorderCB.TabIndex = 2;
			removeBorderCB.Text = "Remove border";
			removeBorderCB.UseVisualStyleBackColor = true;
			// 
			// deskewCB
			// 
			deskewCB.AutoSize = true;
			deskewCB.Location = new Point(7, 23);
			deskewCB.Name = "deskewCB";
			deskewCB.Size = new Size(65, 17);
			deskewCB.TabIndex = 0;
			deskewCB.Text = "Deskew";
			deskewCB.UseVisualStyleBackColor = true;
			// 
			// despeckleCB
			// 
			despeckleCB.AutoSize = true;
			despeckleCB.Location = new Point(7, 42);
			despeckleCB.Name = "despeckleCB";
			despeckleCB.Size = new Size(77, 17);
			despeckleCB.TabIndex = 1;
			despeckleCB.Text = "Despeckle";
			despeckleCB.UseVisualStyleBackColor = true;
			// 
			// QuickScanForm
			// 
			AcceptButton = scanButton;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			CancelButton = cancelButton;
			ClientSize = new Size(470, 254);
			ControlBox = false;
			Controls.Add(adjustImageFilterGB);
			Controls.Add(useTwainButton);
			Controls.Add(cancelButton);
			Controls.Add(scanButton);
			Controls.Add(selectScanTypeGB);
			Controls.Add(multiPageGB);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			HelpButton = true;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "QuickScanForm";
			Text = "Pelnero Quick Scan";
			multiPageGB.ResumeLayout(false);
			multiPageGB.PerformLayout();
			selectScanTypeGB.ResumeLayout(false);
			adjustImageFilterGB.ResumeLayout(false);
			adjustImageFilterGB.PerformLayout();
			ResumeLayout(false);
		}
	}
}
