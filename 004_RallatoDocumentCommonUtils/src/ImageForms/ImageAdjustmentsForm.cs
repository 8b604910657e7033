/*
 * Shows a modal dialog that applies color, brightness, contrast and saturation adjustments to an
 * image one after another, with a preview of each choice. Launch builds the form, shows it modally
 * and returns the working image held in modifiedPictureBox, but only when the dialog closes with
 * OK. The constructor keeps the caller's image for the original panel and shows a clone of it in
 * both modified boxes. Each thumbnail click calls ApplyAdjustment on that working image. After any
 * change (a click, a slider scroll or a reset by clicking the original),
 * ApplyFiltersToPictureBoxes rebuilds all twelve 64x64 previews. The slider sets the strength of
 * every filter through Degree.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Rallato.Imaging;

namespace Rallato.Document.CommonUtils.ImageForms
{
	/// <summary>
	/// Summary description for ImageAdjustments.
	/// </summary>
	public class ImageAdjustmentsForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Only read here: it is shown in the original panel and cloned on reset, so adjustments
		/// are never applied to it directly.
		/// </summary>
		private System.Drawing.Image			_orginalImage;
		private	System.Windows.Forms.TrackBar	trackBar1;
		/// <summary>
		/// Holds the same Image reference as modifiedPictureBox after every change; it is never
		/// passed to ReassignImage, so it never disposes anything itself.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	topModifiedBoxPictureBox;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	modifiedPictureBox;
		private System.Windows.Forms.Button		button1;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	saturatePictureBox;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	desaturatePictureBox;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	bluePictureBox;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	redPictureBox;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	greenPictureBox;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	yellowPictureBox;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	decContrastPictureBox;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	incContrastPictureBox;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	cyanPictureBox;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	magentaPictureBox;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	lighterPictureBox;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	darkerPictureBox;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox	originalImagePictureBox;
		private System.Windows.Forms.Button		theOKButton;
		private System.Windows.Forms.Label			label1;
		private System.Windows.Forms.Label label2;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox1;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox2;
		private Rallato.Controls.RallatoGroupBox saturateGroupBox;
		private Rallato.Controls.RallatoGroupBox desaturateGroupBox;
		private Rallato.Controls.RallatoGroupBox decContrastGroupBox;
		private Rallato.Controls.RallatoGroupBox inContrastGroupBox;
		private Rallato.Controls.RallatoGroupBox makeBlueGroupBox;
		private Rallato.Controls.RallatoGroupBox makeCyanGroupBox;
		private Rallato.Controls.RallatoGroupBox makeRedGroupBox;
		private Rallato.Controls.RallatoGroupBox rallatoGroupBox10;
		private Rallato.Controls.RallatoGroupBox makeYellowGroupBox;
		private Rallato.Controls.RallatoGroupBox makeGreenGroupBox;
		private Rallato.Controls.RallatoGroupBox makeLighterGroupBox;
		private Rallato.Controls.RallatoGroupBox makeDarkerGroupBox;
		private ModifiedImageGroupBox modifiedImageGroupBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="ImageAdjustmentsForm"/> class.
		/// </summary>
		private ImageAdjustmentsForm(Image image)
		{
			InitializeComponent();

			// The original box shows the caller's own image, while the boxes that get filtered
			// share one clone of it.
			_orginalImage = image;
			originalImagePictureBox.Image = _orginalImage;
			// Clone gives the filters a separate working copy, so the caller's image stays as it
			// was even though the working image is later disposed and replaced.
			modifiedPictureBox.Image = topModifiedBoxPictureBox.Image = _orginalImage.Clone() as Image;
			 // Previews have to exist before the dialog is shown, because the thumbnails are what
			 // the user clicks.
			 ApplyFiltersToPictureBoxes();
		}

		#region Publlic Methods

		/// <summary>
		/// Launches this instance.
		/// </summary>
		public static Image Launch(Image source)
		{
			// Stays null on Cancel or on any exception, so callers must treat null as "no change".
			Image result = null;
			try
			{
				ImageAdjustmentsForm form = new ImageAdjustmentsForm(source);
				// The Cancel button carries DialogResult.Cancel, so it closes the dialog without
				// this branch; the result is only OK after theOKButton_Click.
				if (form.ShowDialog() == DialogResult.OK)
					result = form.ModifiedImage;
				form.Dispose();
			}
			catch(Exception ex)
			{
				// Failures are written to the console and not rethrown; the caller only sees a
				// null result.
				Console.WriteLine("Unable to apply image adjustments : " + ex.Message);
			}
			return result;
		}

		/// <summary>
		/// Applies the filters to picture boxes.
		/// </summary>
		private void ApplyFiltersToPictureBoxes()
		{
			// Every preview filters this 64x64 thumbnail of the current working image rather than
			// the full image, and the thumbnail matches the 64x64 preview boxes.
			Image thumb= (modifiedPictureBox.Image as Image).GetThumbnailImage(64,64,null,new IntPtr(0));
			float degree = this.Degree;
		
			ReassignImage(saturatePictureBox, ImageFilters.AdjustColorValues(thumb, EAdjustColorValue.cvSaturate, degree));
			// Desaturate uses three times the degree, as ApplyAdjustment does, so the preview
			// matches what a click applies; at the default slider value of 30 that is about 0.0909
			// * 3 = 0.2727.
			ReassignImage(desaturatePictureBox, ImageFilters.AdjustColorValues(thumb, EAdjustColorValue.cvDesaturate, degree * 3));
			ReassignImage(bluePictureBox, ImageFilters.AdjustColorValues(thumb, EAdjustColorValue.cvBlue, degree));
			ReassignImage(redPictureBox, ImageFilters.AdjustColorValues(thumb, EAdjustColorValue.cvRed, degree));
			ReassignImage(greenPictureBox, ImageFilters.AdjustColorValues(thumb, EAdjustColorValue.cvGreen, degree));
			ReassignImage(yellowPictureBox, ImageFilters.AdjustColorValues(thumb, EAdjustColorValue.cvYellow, degree));
			ReassignImage(decContrastPictureBox, ImageFilters.AdjustColorValues(thumb, EAdjustColorValue.cvContrastDec, degree));
			ReassignImage(incContrastPictureBox, ImageFilters.AdjustColorValues(thumb, EAdjustColorValue.cvContrastInc, degree));
			ReassignImage(cyanPictureBox, ImageFilters.AdjustColorValues(thumb, EAdjustColorValue.cvCyan, degree));
			ReassignImage(magentaPictureBox, ImageFilters.AdjustColorValues(thumb, EAdjustColorValue.cvMagenta, degree));
			ReassignImage(lighterPictureBox, ImageFilters.AdjustColorValues(thumb, EAdjustColorValue.cvLighter, degree));
			ReassignImage(darkerPictureBox, ImageFilters.AdjustColorValues(thumb, EAdjustColorValue.cvDarker, degree));
		}

		/// <summary>
		/// Reassigns the image.
		/// </summary>
		/// <param name="pb">The pb.</param>
		/// <param name="newImage">The new image.</param>
		private void ReassignImage(Infragistics.Win.UltraWinEditors.UltraPictureBox  pb, Image newImage)
		{
			// The displaced image is disposed once the box holds the new one, so no caller may
			// keep using an image after it has been replaced. The null check covers boxes that had
			// no image yet, as on the first preview pass.
			Image oldImage = pb.Image as Image;
			pb.Image = newImage;
			if (oldImage != null)
				oldImage.Dispose();
		}


		#endregion

		#region Public properties
		/// <summary>
		/// Gets the degree.
		/// </summary>
		private float Degree
		{
			get
			{
				// Casting to float before dividing avoids integer division, which would give 0.
				// With Minimum 5, Maximum 55 and a divisor of 55 * 6 = 330, the range is 5/330 ≈
				// 0.0152 to 55/330 ≈ 0.1667, and the default of 30 gives ≈ 0.0909.
				return ((float)(trackBar1.Value))/(trackBar1.Maximum * 6);
			}
		}
	
		/// <summary>
		/// Returns the modified image.
		/// </summary>
		private Image ModifiedImage
		{
			get
			{
				// Returns the live object held by the picture box, not a copy; Launch reads it
				// before disposing the form.
				return modifiedPictureBox.Image as Image;
			}
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Applies the adjustment.
		/// </summary>
		/// <param name="type">The type.</param>
		private void ApplyAdjustment(EAdjustColorValue type)
		{
			// The current cursor is saved and restored after the try/catch, so the wait cursor is
			// removed whether the filter succeeds or throws.
			Cursor saveCursor = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// A first adjustment makes the result differ from the original, so OK becomes
				// available from this point.
				theOKButton.Enabled = true;
				// The filter runs on the full working image, and ReassignImage disposes the
				// previous one. Adjustments therefore compound: two clicks on Lighter apply the
				// filter twice.
				if (type == EAdjustColorValue.cvDesaturate)
					ReassignImage(modifiedPictureBox , ImageFilters.AdjustColorValues(modifiedPictureBox.Image as Image, EAdjustColorValue.cvDesaturate, Degree * 3));
				else
					ReassignImage(modifiedPictureBox,  ImageFilters.AdjustColorValues(modifiedPictureBox.Image as Image, type, Degree)); 

				// Keeps the large top preview pointing at the new working image.
				topModifiedBoxPictureBox.Image  = modifiedPictureBox.Image;
				// Previews are rebuilt from the new working image, so each one shows the result of
				// one more step on top of the current state.
				ApplyFiltersToPictureBoxes();
			}
			catch(Exception ex)
			{
				Console.WriteLine("An error ocurred appling a color adjustment: " + ex.Message);
			}
			Cursor.Current = saveCursor;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Handles the Scroll event of the trackBar1 control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void trackBar1_Scroll(object sender, System.EventArgs e)
		{
			// Scrolling only changes Degree and the previews; the working image is untouched until
			// a thumbnail is clicked.
			ApplyFiltersToPictureBoxes();
		}

		/// <summary>
		/// Handles the Click event of the originalImagePictureBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void originalImagePictureBox_Click(object sender, System.EventArgs e)
		{
			// Reset brings the working image back to a fresh clone of the original, so OK is
			// disabled again until another adjustment is applied.
			theOKButton.Enabled = false;
			ReassignImage(modifiedPictureBox, _orginalImage.Clone() as Image);
			topModifiedBoxPictureBox.Image = modifiedPictureBox.Image;
			ApplyFiltersToPictureBoxes();
		}

		/// <summary>
		/// Handles the Click event of the greenPictureBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void greenPictureBox_Click(object sender, System.EventArgs e)
		{
			// Each thumbnail handler passes the matching filter to ApplyAdjustment, which applies
			// it with the slider's current Degree.
			ApplyAdjustment(EAdjustColorValue.cvGreen);
		}

		/// <summary>
		/// Handles the Click event of the yellowPictureBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void yellowPictureBox_Click(object sender, System.EventArgs e)
		{
			ApplyAdjustment(EAdjustColorValue.cvYellow);
		}

		/// <summary>
		/// Handles the Click event of the cyanPictureBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void cyanPictureBox_Click(object sender, System.EventArgs e)
		{
			ApplyAdjustment(EAdjustColorValue.cvCyan);
		}

		/// <summary>
		/// Handles the Click event of the magentaPictureBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void magentaPictureBox_Click(object sender, System.EventArgs e)
		{
			ApplyAdjustment(EAdjustColorValue.cvMagenta);
		}

		/// <summary>
		/// Handles the Click event of the lighterPictureBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void lighterPictureBox_Click(object sender, System.EventArgs e)
		{
			ApplyAdjustment(EAdjustColorValue.cvLighter);
		}

		/// <summary>
		/// Handles the Click event of the darkerPictureBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void darkerPictureBox_Click(object sender, System.EventArgs e)
		{
			ApplyAdjustment(EAdjustColorValue.cvDarker);
		}

		/// <summary>
		/// Handles the Click event of the redPictureBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void redPictureBox_Click(object sender, System.EventArgs e)
		{
			ApplyAdjustment(EAdjustColorValue.cvRed);
		}

		/// <summary>
		/// Handles the Click event of the bluePictureBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void bluePictureBox_Click(object sender, System.EventArgs e)
		{
			ApplyAdjustment(EAdjustColorValue.cvBlue);
		}

		/// <summary>
		/// Handles the Click event of the saturatePictureBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void saturatePictureBox_Click(object sender, System.EventArgs e)
		{
			ApplyAdjustment(EAdjustColorValue.cvSaturate);
		}

		/// <summary>
		/// Handles the Click event of the desaturatePictureBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void desaturatePictureBox_Click(object sender, System.EventArgs e)
		{
			ApplyAdjustment(EAdjustColorValue.cvDesaturate);
		}

		/// <summary>
		/// Handles the Click event of the incContrastPictureBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void incContrastPictureBox_Click(object sender, System.EventArgs e)
		{
			ApplyAdjustment(EAdjustColorValue.cvContrastInc);
		}

		/// <summary>
		/// Handles the Click event of the decContrastPictureBox control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void decContrastPictureBox_Click(object sender, System.EventArgs e)
		{
			ApplyAdjustment(EAdjustColorValue.cvContrastDec);
		}

		#endregion

		private void theOKButton_Click(object sender, System.EventArgs e)
		{
			// Setting OK before Close is what makes Launch return ModifiedImage instead of null.
			this.DialogResult = DialogResult.OK;
			Close();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer components are released here; child controls are disposed by
			// base.Dispose.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.button1 = new System.Windows.Forms.Button();
			this.theOKButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.rallatoGroupBox2 = new Rallato.Controls.RallatoGroupBox();
			this.topModifiedBoxPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.rallatoGroupBox1 = new Rallato.Controls.RallatoGroupBox();
			this.originalImagePictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.modifiedImageGroupBox1 = new ModifiedImageGroupBox();
			this.rallatoGroupBox10 = new Rallato.Controls.RallatoGroupBox();
			this.magentaPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.makeRedGroupBox = new Rallato.Controls.RallatoGroupBox();
			this.redPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.makeCyanGroupBox = new Rallato.Controls.RallatoGroupBox();
			this.cyanPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.makeBlueGroupBox = new Rallato.Controls.RallatoGroupBox();
			this.bluePictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.makeLighterGroupBox = new Rallato.Controls.RallatoGroupBox();
			this.lighterPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.makeDarkerGroupBox = new Rallato.Controls.RallatoGroupBox();
			this.darkerPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.makeYellowGroupBox = new Rallato.Controls.RallatoGroupBox();
			this.yellowPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.makeGreenGroupBox = new Rallato.Controls.RallatoGroupBox();
			this.greenPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.decContrastGroupBox = new Rallato.Controls.RallatoGroupBox();
			this.decContrastPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.inContrastGroupBox = new Rallato.Controls.RallatoGroupBox();
			this.incContrastPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.desaturateGroupBox = new Rallato.Controls.RallatoGroupBox();
			this.desaturatePictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.saturateGroupBox = new Rallato.Controls.RallatoGroupBox();
			this.saturatePictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.modifiedPictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.rallatoGroupBox2.SuspendLayout();
			this.rallatoGroupBox1.SuspendLayout();
			this.modifiedImageGroupBox1.SuspendLayout();
			this.rallatoGroupBox10.SuspendLayout();
			this.makeRedGroupBox.SuspendLayout();
			this.makeCyanGroupBox.SuspendLayout();
			this.makeBlueGroupBox.SuspendLayout();
			this.makeLighterGroupBox.SuspendLayout();
			this.makeDarkerGroupBox.SuspendLayout();
			this.makeYellowGroupBox.SuspendLayout();
			this.makeGreenGroupBox.SuspendLayout();
			this.decContrastGroupBox.SuspendLayout();
			this.inContrastGroupBox.SuspendLayout();
			this.desaturateGroupBox.SuspendLayout();
			this.saturateGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// trackBar1
			// 
			this.trackBar1.Location = new System.Drawing.Point(96, 238);
			this.trackBar1.Maximum = 55;
			this.trackBar1.Minimum = 5;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(300, 45);
			this.trackBar1.TabIndex = 1;
			this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar1.Value = 30;
			this.trackBar1.Scroll += new System.EventHandler(this.trackBar1_Scroll);
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Location = new System.Drawing.Point(410, 679);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 3;
			this.button1.Text = "Cancel";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// theOKButton
			// 
			this.theOKButton.Enabled = false;
			this.theOKButton.Location = new System.Drawing.Point(327, 679);
			this.theOKButton.Name = "theOKButton";
			this.theOKButton.Size = new System.Drawing.Size(75, 23);
			this.theOKButton.TabIndex = 2;
			this.theOKButton.Text = "OK";
			this.theOKButton.UseVisualStyleBackColor = true;
			this.theOKButton.Click += new System.EventHandler(this.theOKButton_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(391, 243);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Coarse";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(71, 244);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(27, 13);
			this.label2.TabIndex = 30;
			this.label2.Text = "Fine";
			// 
			// rallatoGroupBox2
			// 
			this.rallatoGroupBox2.Controls.Add(this.topModifiedBoxPictureBox);
			this.rallatoGroupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rallatoGroupBox2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.rallatoGroupBox2.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox2.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox2.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.rallatoGroupBox2.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox2.Location = new System.Drawing.Point(251, 5);
			this.rallatoGroupBox2.Name = "rallatoGroupBox2";
			this.rallatoGroupBox2.Size = new System.Drawing.Size(233, 235);
			this.rallatoGroupBox2.TabIndex = 1;
			this.rallatoGroupBox2.TabStop = false;
			this.rallatoGroupBox2.Text = "Modified Image";
			this.rallatoGroupBox2.TextOrientation = Rallato.Controls.ETextOrientation.Hide;
			this.rallatoGroupBox2.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox2.UseBackgroundGradientInTitle = false;
			// 
			// topModifiedBoxPictureBox
			// 
			appearance1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			appearance1.BackColor2 = System.Drawing.Color.White;
			appearance1.BackGradientAlignment = Infragistics.Win.GradientAlignment.Form;
			appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this.topModifiedBoxPictureBox.Appearance = appearance1;
			this.topModifiedBoxPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.topModifiedBoxPictureBox.Location = new System.Drawing.Point(15, 7);
			this.topModifiedBoxPictureBox.Name = "topModifiedBoxPictureBox";
			this.topModifiedBoxPictureBox.Size = new System.Drawing.Size(205, 205);
			this.topModifiedBoxPictureBox.TabIndex = 1;
			// 
			// rallatoGroupBox1
			// 
			this.rallatoGroupBox1.Controls.Add(this.originalImagePictureBox);
			this.rallatoGroupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rallatoGroupBox1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.rallatoGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.rallatoGroupBox1.GradientColor2 = System.Drawing.Color.White;
			this.rallatoGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.rallatoGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.rallatoGroupBox1.Location = new System.Drawing.Point(8, 5);
			this.rallatoGroupBox1.Name = "rallatoGroupBox1";
			this.rallatoGroupBox1.Size = new System.Drawing.Size(233, 235);
			this.rallatoGroupBox1.TabIndex = 0;
			this.rallatoGroupBox1.TabStop = false;
			this.rallatoGroupBox1.Text = "Original Image";
			this.rallatoGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.Hide;
			this.rallatoGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.rallatoGroupBox1.UseBackgroundGradientInTitle = false;
			// 
			// originalImagePictureBox
			// 
			appearance2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			appearance2.BackColor2 = System.Drawing.Color.White;
			appearance2.BackGradientAlignment = Infragistics.Win.GradientAlignment.Form;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this.originalImagePictureBox.Appearance = appearance2;
			this.originalImagePictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.originalImagePictureBox.Location = new System.Drawing.Point(15, 7);
			this.originalImagePictureBox.Name = "originalImagePictureBox";
			this.originalImagePictureBox.Size = new System.Drawing.Size(205, 205);
			this.originalImagePictureBox.TabIndex = 0;
			this.originalImagePictureBox.Click += new System.EventHandler(this.originalImagePictureBox_Click);
			// 
			// modifiedImageGroupBox1
			// 
			this.modifiedImageGroupBox1.Controls.Add(this.rallatoGroupBox10);
			this.modifiedImageGroupBox1.Controls.Add(this.makeRedGroupBox);
			this.modifiedImageGroupBox1.Controls.Add(this.makeCyanGroupBox);
			this.modifiedImageGroupBox1.Controls.Add(this.makeBlueGroupBox);
			this.modifiedImageGroupBox1.Controls.Add(this.makeLighterGroupBox);
			this.modifiedImageGroupBox1.Controls.Add(this.makeDarkerGroupBox);
			this.modifiedImageGroupBox1.Controls.Add(this.makeYellowGroupBox);
			this.modifiedImageGroupBox1.Controls.Add(this.makeGreenGroupBox);
			this.modifiedImageGroupBox1.Controls.Add(this.decContrastGroupBox);
			this.modifiedImageGroupBox1.Controls.Add(this.inContrastGroupBox);
			this.modifiedImageGroupBox1.Controls.Add(this.desaturateGroupBox);
			this.modifiedImageGroupBox1.Controls.Add(this.saturateGroupBox);
			this.modifiedImageGroupBox1.Controls.Add(this.modifiedPictureBox);
			this.modifiedImageGroupBox1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.modifiedImageGroupBox1.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			this.modifiedImageGroupBox1.GradientColor2 = System.Drawing.Color.White;
			this.modifiedImageGroupBox1.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.modifiedImageGroupBox1.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.modifiedImageGroupBox1.Location = new System.Drawing.Point(8, 261);
			this.modifiedImageGroupBox1.Name = "modifiedImageGroupBox1";
			this.modifiedImageGroupBox1.Size = new System.Drawing.Size(476, 406);
			this.modifiedImageGroupBox1.TabIndex = 4;
			this.modifiedImageGroupBox1.TabStop = false;
			this.modifiedImageGroupBox1.Text = "Modify Image";
			this.modifiedImageGroupBox1.TextOrientation = Rallato.Controls.ETextOrientation.Hide;
			this.modifiedImageGroupBox1.TitleBarColor = System.Drawing.SystemColors.ControlDark;
			this.modifiedImageGroupBox1.UseBackgroundGradientInTitle = false;
			// 
			// rallatoGroupBox10
			// 
			this.rallatoGroupBox10.Controls.Add(this.magentaPictureBox);
			this.rallatoGroupBox10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.rallatoGroupBox10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
			this.rallatoGroupBox10.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.rallatoGroupBox10.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(188)))), ((int)(((byte)(198)))));
			this.rallatoGroupBox10.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.rallatoGroupBox10.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.rallatoGroupBox10.Location = new System.Drawing.Point(245, 13);
			this.rallatoGroupBox10.Name = "rallatoGroupBox10";
			this.rallatoGroupBox10.Size = new System.Drawing.Size(93, 73);
			this.rallatoGroupBox10.TabIndex = 5;
			this.rallatoGroupBox10.TabStop = false;
			this.rallatoGroupBox10.Text = "+ Mangenta";
			this.rallatoGroupBox10.TextOrientation = Rallato.Controls.ETextOrientation.Down;
			this.rallatoGroupBox10.TitleBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(224)))));
			this.rallatoGroupBox10.UseBackgroundGradientInTitle = true;
			// 
			// magentaPictureBox
			// 
			this.magentaPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.magentaPictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.magentaPictureBox.Location = new System.Drawing.Point(24, 5);
			this.magentaPictureBox.Name = "magentaPictureBox";
			this.magentaPictureBox.Size = new System.Drawing.Size(64, 64);
			this.magentaPictureBox.TabIndex = 0;
			this.magentaPictureBox.Click += new System.EventHandler(this.magentaPictureBox_Click);
			// 
			// makeRedGroupBox
			// 
			this.makeRedGroupBox.Controls.Add(this.redPictureBox);
			this.makeRedGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.makeRedGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
			this.makeRedGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(188)))), ((int)(((byte)(198)))));
			this.makeRedGroupBox.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.makeRedGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.makeRedGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.makeRedGroupBox.Location = new System.Drawing.Point(362, 198);
			this.makeRedGroupBox.Name = "makeRedGroupBox";
			this.makeRedGroupBox.Size = new System.Drawing.Size(78, 93);
			this.makeRedGroupBox.TabIndex = 7;
			this.makeRedGroupBox.TabStop = false;
			this.makeRedGroupBox.Text = "+ Red";
			this.makeRedGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Hide;
			this.makeRedGroupBox.TitleBarColor = System.Drawing.Color.White;
			this.makeRedGroupBox.UseBackgroundGradientInTitle = true;
			// 
			// redPictureBox
			// 
			this.redPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.redPictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.redPictureBox.Location = new System.Drawing.Point(7, 6);
			this.redPictureBox.Name = "redPictureBox";
			this.redPictureBox.Size = new System.Drawing.Size(64, 64);
			this.redPictureBox.TabIndex = 0;
			this.redPictureBox.Click += new System.EventHandler(this.redPictureBox_Click);
			// 
			// makeCyanGroupBox
			// 
			this.makeCyanGroupBox.Controls.Add(this.cyanPictureBox);
			this.makeCyanGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.makeCyanGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
			this.makeCyanGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(188)))), ((int)(((byte)(198)))));
			this.makeCyanGroupBox.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.makeCyanGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.makeCyanGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.makeCyanGroupBox.Location = new System.Drawing.Point(362, 103);
			this.makeCyanGroupBox.Name = "makeCyanGroupBox";
			this.makeCyanGroupBox.Size = new System.Drawing.Size(78, 93);
			this.makeCyanGroupBox.TabIndex = 6;
			this.makeCyanGroupBox.TabStop = false;
			this.makeCyanGroupBox.Text = "+ Cyan";
			this.makeCyanGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Hide;
			this.makeCyanGroupBox.TitleBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(224)))));
			this.makeCyanGroupBox.UseBackgroundGradientInTitle = true;
			// 
			// cyanPictureBox
			// 
			this.cyanPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.cyanPictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.cyanPictureBox.Location = new System.Drawing.Point(7, 5);
			this.cyanPictureBox.Name = "cyanPictureBox";
			this.cyanPictureBox.Size = new System.Drawing.Size(64, 64);
			this.cyanPictureBox.TabIndex = 0;
			this.cyanPictureBox.Click += new System.EventHandler(this.cyanPictureBox_Click);
			// 
			// makeBlueGroupBox
			// 
			this.makeBlueGroupBox.Controls.Add(this.bluePictureBox);
			this.makeBlueGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.makeBlueGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
			this.makeBlueGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(188)))), ((int)(((byte)(198)))));
			this.makeBlueGroupBox.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.makeBlueGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.makeBlueGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.makeBlueGroupBox.Location = new System.Drawing.Point(38, 102);
			this.makeBlueGroupBox.Name = "makeBlueGroupBox";
			this.makeBlueGroupBox.Size = new System.Drawing.Size(78, 93);
			this.makeBlueGroupBox.TabIndex = 8;
			this.makeBlueGroupBox.TabStop = false;
			this.makeBlueGroupBox.Text = "+ Blue";
			this.makeBlueGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Hide;
			this.makeBlueGroupBox.TitleBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(224)))));
			this.makeBlueGroupBox.UseBackgroundGradientInTitle = true;
			// 
			// bluePictureBox
			// 
			this.bluePictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.bluePictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.bluePictureBox.Location = new System.Drawing.Point(7, 5);
			this.bluePictureBox.Name = "bluePictureBox";
			this.bluePictureBox.Size = new System.Drawing.Size(64, 64);
			this.bluePictureBox.TabIndex = 0;
			this.bluePictureBox.Click += new System.EventHandler(this.bluePictureBox_Click);
			// 
			// makeLighterGroupBox
			// 
			this.makeLighterGroupBox.Controls.Add(this.lighterPictureBox);
			this.makeLighterGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.makeLighterGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
			this.makeLighterGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.makeLighterGroupBox.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(188)))), ((int)(((byte)(198)))));
			this.makeLighterGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.makeLighterGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.makeLighterGroupBox.Location = new System.Drawing.Point(245, 304);
			this.makeLighterGroupBox.Name = "makeLighterGroupBox";
			this.makeLighterGroupBox.Size = new System.Drawing.Size(93, 73);
			this.makeLighterGroupBox.TabIndex = 11;
			this.makeLighterGroupBox.TabStop = false;
			this.makeLighterGroupBox.Text = "Lighter";
			this.makeLighterGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Down;
			this.makeLighterGroupBox.TitleBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(224)))));
			this.makeLighterGroupBox.UseBackgroundGradientInTitle = true;
			// 
			// lighterPictureBox
			// 
			this.lighterPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.lighterPictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.lighterPictureBox.Location = new System.Drawing.Point(24, 5);
			this.lighterPictureBox.Name = "lighterPictureBox";
			this.lighterPictureBox.Size = new System.Drawing.Size(64, 64);
			this.lighterPictureBox.TabIndex = 0;
			this.lighterPictureBox.Click += new System.EventHandler(this.lighterPictureBox_Click);
			// 
			// makeDarkerGroupBox
			// 
			this.makeDarkerGroupBox.Controls.Add(this.darkerPictureBox);
			this.makeDarkerGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.makeDarkerGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
			this.makeDarkerGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(188)))), ((int)(((byte)(198)))));
			this.makeDarkerGroupBox.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.makeDarkerGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.makeDarkerGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.makeDarkerGroupBox.Location = new System.Drawing.Point(143, 304);
			this.makeDarkerGroupBox.Name = "makeDarkerGroupBox";
			this.makeDarkerGroupBox.Size = new System.Drawing.Size(93, 73);
			this.makeDarkerGroupBox.TabIndex = 10;
			this.makeDarkerGroupBox.TabStop = false;
			this.makeDarkerGroupBox.Text = "Darker";
			this.makeDarkerGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Up;
			this.makeDarkerGroupBox.TitleBarColor = System.Drawing.Color.Honeydew;
			this.makeDarkerGroupBox.UseBackgroundGradientInTitle = true;
			// 
			// darkerPictureBox
			// 
			this.darkerPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.darkerPictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.darkerPictureBox.Location = new System.Drawing.Point(6, 5);
			this.darkerPictureBox.Name = "darkerPictureBox";
			this.darkerPictureBox.Size = new System.Drawing.Size(64, 64);
			this.darkerPictureBox.TabIndex = 0;
			this.darkerPictureBox.Click += new System.EventHandler(this.darkerPictureBox_Click);
			// 
			// makeYellowGroupBox
			// 
			this.makeYellowGroupBox.Controls.Add(this.yellowPictureBox);
			this.makeYellowGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.makeYellowGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
			this.makeYellowGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(188)))), ((int)(((byte)(198)))));
			this.makeYellowGroupBox.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.makeYellowGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.makeYellowGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			this.makeYellowGroupBox.Location = new System.Drawing.Point(38, 198);
			this.makeYellowGroupBox.Name = "makeYellowGroupBox";
			this.makeYellowGroupBox.Size = new System.Drawing.Size(78, 93);
			this.makeYellowGroupBox.TabIndex = 9;
			this.makeYellowGroupBox.TabStop = false;
			this.makeYellowGroupBox.Text = "+ Yellow";
			this.makeYellowGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Hide;
			this.makeYellowGroupBox.TitleBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(224)))));
			this.makeYellowGroupBox.UseBackgroundGradientInTitle = true;
			// 
			// yellowPictureBox
			// 
			this.yellowPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.yellowPictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.yellowPictureBox.Location = new System.Drawing.Point(7, 6);
			this.yellowPictureBox.Name = "yellowPictureBox";
			this.yellowPictureBox.Size = new System.Drawing.Size(64, 64);
			this.yellowPictureBox.TabIndex = 0;
			this.yellowPictureBox.Click += new System.EventHandler(this.yellowPictureBox_Click);
			// 
			// makeGreenGroupBox
			// 
			this.makeGreenGroupBox.Controls.Add(this.greenPictureBox);
			this.makeGreenGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.makeGreenGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
			this.makeGreenGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(188)))), ((int)(((byte)(198)))));
			this.makeGreenGroupBox.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.makeGreenGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.makeGreenGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.makeGreenGroupBox.Location = new System.Drawing.Point(143, 13);
			this.makeGreenGroupBox.Name = "makeGreenGroupBox";
			this.makeGreenGroupBox.Size = new System.Drawing.Size(93, 73);
			this.makeGreenGroupBox.TabIndex = 4;
			this.makeGreenGroupBox.TabStop = false;
			this.makeGreenGroupBox.Text = "+ Green";
			this.makeGreenGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Up;
			this.makeGreenGroupBox.TitleBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(224)))));
			this.makeGreenGroupBox.UseBackgroundGradientInTitle = true;
			// 
			// greenPictureBox
			// 
			this.greenPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.greenPictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.greenPictureBox.Location = new System.Drawing.Point(6, 5);
			this.greenPictureBox.Name = "greenPictureBox";
			this.greenPictureBox.Size = new System.Drawing.Size(64, 64);
			this.greenPictureBox.TabIndex = 0;
			this.greenPictureBox.Click += new System.EventHandler(this.greenPictureBox_Click);
			// 
			// decContrastGroupBox
			// 
			this.decContrastGroupBox.Controls.Add(this.decContrastPictureBox);
			this.decContrastGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.decContrastGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
			this.decContrastGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.decContrastGroupBox.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(188)))), ((int)(((byte)(198)))));
			this.decContrastGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.decContrastGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.decContrastGroupBox.Location = new System.Drawing.Point(378, 308);
			this.decContrastGroupBox.Name = "decContrastGroupBox";
			this.decContrastGroupBox.Size = new System.Drawing.Size(93, 73);
			this.decContrastGroupBox.TabIndex = 3;
			this.decContrastGroupBox.TabStop = false;
			this.decContrastGroupBox.Text = "- Contrast";
			this.decContrastGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Down;
			this.decContrastGroupBox.TitleBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(224)))));
			this.decContrastGroupBox.UseBackgroundGradientInTitle = true;
			// 
			// decContrastPictureBox
			// 
			this.decContrastPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.decContrastPictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.decContrastPictureBox.Location = new System.Drawing.Point(24, 5);
			this.decContrastPictureBox.Name = "decContrastPictureBox";
			this.decContrastPictureBox.Size = new System.Drawing.Size(64, 64);
			this.decContrastPictureBox.TabIndex = 0;
			this.decContrastPictureBox.Click += new System.EventHandler(this.decContrastPictureBox_Click);
			// 
			// inContrastGroupBox
			// 
			this.inContrastGroupBox.Controls.Add(this.incContrastPictureBox);
			this.inContrastGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.inContrastGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
			this.inContrastGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.inContrastGroupBox.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(188)))), ((int)(((byte)(198)))));
			this.inContrastGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.inContrastGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.inContrastGroupBox.Location = new System.Drawing.Point(378, 8);
			this.inContrastGroupBox.Name = "inContrastGroupBox";
			this.inContrastGroupBox.Size = new System.Drawing.Size(93, 73);
			this.inContrastGroupBox.TabIndex = 2;
			this.inContrastGroupBox.TabStop = false;
			this.inContrastGroupBox.Text = "+ Contrast";
			this.inContrastGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Down;
			this.inContrastGroupBox.TitleBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(224)))));
			this.inContrastGroupBox.UseBackgroundGradientInTitle = true;
			// 
			// incContrastPictureBox
			// 
			this.incContrastPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.incContrastPictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.incContrastPictureBox.Location = new System.Drawing.Point(24, 5);
			this.incContrastPictureBox.Name = "incContrastPictureBox";
			this.incContrastPictureBox.Size = new System.Drawing.Size(64, 64);
			this.incContrastPictureBox.TabIndex = 0;
			this.incContrastPictureBox.Click += new System.EventHandler(this.incContrastPictureBox_Click);
			// 
			// desaturateGroupBox
			// 
			this.desaturateGroupBox.Controls.Add(this.desaturatePictureBox);
			this.desaturateGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.desaturateGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
			this.desaturateGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(188)))), ((int)(((byte)(198)))));
			this.desaturateGroupBox.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.desaturateGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.desaturateGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.desaturateGroupBox.Location = new System.Drawing.Point(7, 308);
			this.desaturateGroupBox.Name = "desaturateGroupBox";
			this.desaturateGroupBox.Size = new System.Drawing.Size(93, 73);
			this.desaturateGroupBox.TabIndex = 1;
			this.desaturateGroupBox.TabStop = false;
			this.desaturateGroupBox.Text = "Desaturate";
			this.desaturateGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Up;
			this.desaturateGroupBox.TitleBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(224)))));
			this.desaturateGroupBox.UseBackgroundGradientInTitle = true;
			// 
			// desaturatePictureBox
			// 
			this.desaturatePictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.desaturatePictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.desaturatePictureBox.Location = new System.Drawing.Point(6, 4);
			this.desaturatePictureBox.Name = "desaturatePictureBox";
			this.desaturatePictureBox.Size = new System.Drawing.Size(64, 64);
			this.desaturatePictureBox.TabIndex = 0;
			this.desaturatePictureBox.Click += new System.EventHandler(this.desaturatePictureBox_Click);
			// 
			// saturateGroupBox
			// 
			this.saturateGroupBox.Controls.Add(this.saturatePictureBox);
			this.saturateGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.saturateGroupBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77)))));
			this.saturateGroupBox.GradientColor1 = System.Drawing.Color.FromArgb(((int)(((byte)(181)))), ((int)(((byte)(188)))), ((int)(((byte)(198)))));
			this.saturateGroupBox.GradientColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(226)))), ((int)(((byte)(235)))), ((int)(((byte)(234)))));
			this.saturateGroupBox.GroupBoxStyle = Rallato.Controls.ERallatoBackgroundStyle.Solid;
			this.saturateGroupBox.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;
			this.saturateGroupBox.Location = new System.Drawing.Point(7, 8);
			this.saturateGroupBox.Name = "saturateGroupBox";
			this.saturateGroupBox.Size = new System.Drawing.Size(93, 73);
			this.saturateGroupBox.TabIndex = 0;
			this.saturateGroupBox.TabStop = false;
			this.saturateGroupBox.Text = "Saturate";
			this.saturateGroupBox.TextOrientation = Rallato.Controls.ETextOrientation.Up;
			this.saturateGroupBox.TitleBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(225)))), ((int)(((byte)(224)))));
			this.saturateGroupBox.UseBackgroundGradientInTitle = true;
			// 
			// saturatePictureBox
			// 
			this.saturatePictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.saturatePictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.saturatePictureBox.Location = new System.Drawing.Point(6, 5);
			this.saturatePictureBox.Name = "saturatePictureBox";
			this.saturatePictureBox.Size = new System.Drawing.Size(64, 64);
			this.saturatePictureBox.TabIndex = 0;
			this.saturatePictureBox.Click += new System.EventHandler(this.saturatePictureBox_Click);
			// 
			// modifiedPictureBox
			// 
			appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(209)))), ((int)(((byte)(209)))));
			appearance3.BackColor2 = System.Drawing.Color.White;
			appearance3.BackGradientAlignment = Infragistics.Win.GradientAlignment.Form;
			appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			this.modifiedPictureBox.Appearance = appearance3;
			this.modifiedPictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.modifiedPictureBox.Location = new System.Drawing.Point(124, 93);
			this.modifiedPictureBox.Name = "modifiedPictureBox";
			this.modifiedPictureBox.Size = new System.Drawing.Size(232, 205);
			this.modifiedPictureBox.TabIndex = 12;
			// 
			// ImageAdjustmentsForm
			// 
			this.ClientSize = new System.Drawing.Size(493, 709);
			this.ControlBox = false;
			this.Controls.Add(this.rallatoGroupBox2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.theOKButton);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.modifiedImageGroupBox1);
			this.Controls.Add(this.rallatoGroupBox1);
			this.Controls.Add(this.trackBar1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImageAdjustmentsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Image Adjustments";
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.rallatoGroupBox2.ResumeLayout(false);
			this.rallatoGroupBox1.ResumeLayout(false);
			this.modifiedImageGroupBox1.ResumeLayout(false);
			this.rallatoGroupBox10.ResumeLayout(false);
			this.makeRedGroupBox.ResumeLayout(false);
			this.makeCyanGroupBox.ResumeLayout(false);
			this.makeBlueGroupBox.ResumeLayout(false);
			this.makeLighterGroupBox.ResumeLayout(false);
			this.makeDarkerGroupBox.ResumeLayout(false);
			this.makeYellowGroupBox.ResumeLayout(false);
			this.makeGreenGroupBox.ResumeLayout(false);
			this.decContrastGroupBox.ResumeLayout(false);
			this.inContrastGroupBox.ResumeLayout(false);
			this.desaturateGroupBox.ResumeLayout(false);
			this.saturateGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
