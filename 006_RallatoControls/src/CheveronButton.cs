using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

using Rallato.Imaging;

namespace Rallato.Controls
{
	
	//USER EXPERIENCE NEEDS A 24 PIXEL BUTTON

	#region Class Definition and Self-Serving Xml Doc

	/// <summary>
	/// Summary description for CheveronButton.
	/// </summary>
	public class CheveronButton : Control
	{
		#region Private Fields

		/// <summary>
		/// Holds the grey chevron image, tinted to the highlight color, drawn behind the current image.
		/// </summary>
		private static Image m_buttonImage = null;

		/// <summary>
		/// The highlight color, as ARGB, that the shared button image was tinted from.
		/// </summary>
		private static int m_tintArgb;
		
		/// <summary>
		/// The image currently drawn over the button image.
		/// </summary>
		private Image m_paintAlpha;
						
		/// <summary>
		/// Image drawn when the mouse is up.
		/// </summary>
		private static Image m_upAlpha;

		/// <summary>
		/// Image that is drawn when the mouse is down.
		/// </summary>
		private static Image m_downAlpha;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Public Methods

		/// <summary>
		/// Constructs a new Cheveron button.
		/// </summary>
		public CheveronButton()
		{
			// Sets the 15-64 pixel size limits and the default 24x24 size, and hooks the mouse and
			// system-color handlers.
			InitializeComponent();
			
			//load the images and resize them and change the colors on them
			LoadAndInitImages();
			
			// draw the up image when intializing
			m_paintAlpha = m_upAlpha;

			//signals GDI+ to clear the background to the underlying screen contents
			//before drawing
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}
		#endregion
				
		#region Overrides
		/// <summary>
		/// Paints the colored background state and any animation the control.
		/// that happen when the control is clicked.
		/// </summary>
		/// <param name="pe"></param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			// Both images are stretched to the full control size, so the design size limits the
			// amount of scaling.
			Rectangle imgRect = new Rectangle(0,0, Width, Height);

			base.OnPaint(pe); // let the base paint method do its stuff

			// If the grey image wasn't found in the resources, a plain ellipse outline is drawn
			// instead.
			if(m_buttonImage != null)
			{
				pe.Graphics.DrawImage(m_buttonImage, imgRect);
				pe.Graphics.DrawImage(m_paintAlpha, imgRect);
			}
			else
			{
				pe.Graphics.DrawEllipse(SystemPens.ControlDark, imgRect);
			}
		}
		#endregion

		#region Events

		/// <summary>
		/// Signals the control to paint an image when it is clicked
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CheveronButton_MouseDown(object sender, MouseEventArgs e)
		{
			if (Enabled) 
			{
				// Refresh paints right away, so the pressed image shows while the button is held.
				m_paintAlpha = m_downAlpha;
				Refresh();
			}
		}

		/// <summary>
		/// Signals the control to revert to default painted state when mouse is released.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CheveronButton_MouseUp(object sender, MouseEventArgs e)
		{
			if (Enabled)
			{
				m_paintAlpha = m_upAlpha;
				Refresh();
			}
		}

		/// <summary>
		/// Revert the control back to its original state when the system colors
		/// are changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CheveronButton_SystemColorsChanged(object sender, EventArgs e)
		{
			// The images are static and shared by every instance. Unloading first makes LoadImages
			// fetch the grey original again, so the tint is recomputed from the new highlight
			// color instead of the old tint. m_paintAlpha is reset because the image it pointed to
			// has just been disposed.
			if(m_buttonImage != null && m_tintArgb != SystemColors.Highlight.ToArgb()) 
			{
				UnloadImages();
				LoadAndInitImages();
			}
			m_paintAlpha = m_upAlpha;
		}
		#endregion

		#region Private Static Utility Methods

		/// <summary>
		/// Initializes the images for the control.
		/// </summary>
		private static void LoadAndInitImages()
		{
			if(m_buttonImage != null)
			{
				return;
			}
			Color backColor = SystemColors.Highlight;
			m_tintArgb = backColor.ToArgb();
			LoadImages(); //in case our resources changed on us (app re-install etc.)

			// A dull highlight is lightened by 20 per channel, and channels already at 220 or
			// above are left as they are. For example, (100, 100, 230) becomes (120, 120, 230).
			if(backColor.GetSaturation() <  0.5F)
			{
				backColor = Color.FromArgb(backColor.R < 220 ? (int)backColor.R + 20 : backColor.R,
					backColor.G < 220 ? (int)backColor.G + 20 : backColor.G,
					backColor.B < 220 ? (int)backColor.B + 20: backColor.B);
			}
			m_buttonImage = ImageFilters.AdjustToColor(m_buttonImage, backColor);
		}
		
		/// <summary>
		/// Loads the images from a resource file.
		/// </summary>
		private static void LoadImages()
		{
			// Loads only when nothing is cached, so all instances share one set of images.
			if(m_buttonImage == null)
			{
				ResourceManager resources = new ResourceManager("Rallato.Controls.CheveronImages", Assembly.GetExecutingAssembly());
				m_buttonImage = (Image) resources.GetObject("selectTestgrey");
				m_upAlpha = (Image) resources.GetObject("selectTest");
				m_downAlpha = (Image) resources.GetObject("selectInvert");
			}
		}

		/// <summary>
		/// Unloads the images. Useful for re-initialization.
		/// </summary>
		private static void UnloadImages()
		{
			m_buttonImage.Dispose();
			m_buttonImage = null;
			m_upAlpha.Dispose();
			m_upAlpha = null;
			m_downAlpha.Dispose();
			m_downAlpha = null;
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.SuspendLayout();
			// 
			// CheveronButton
			// 
			this.MaximumSize = new System.Drawing.Size(64,64);
			this.MinimumSize = new System.Drawing.Size(15,15);
			this.Size = new System.Drawing.Size(24,24);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CheveronButton_MouseDown);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CheveronButton_MouseUp);
			this.SystemColorsChanged += new System.EventHandler(this.CheveronButton_SystemColorsChanged);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

	}

	#endregion
}
