using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace Rallato.Controls
{
	/// <summary>
	/// Summary description for RallatoForm.
	/// </summary>
	public class RallatoForm : Form
	{
		/// <summary>
		/// Only this style gets the gradient. Any other style paints the normal base background.
		/// </summary>
		private ERallatoBackgroundStyle _eStyle = ERallatoBackgroundStyle.PelneroStyle;
		private LinearGradientMode _linearGradientMode = LinearGradientMode.Vertical;
		/// <summary>
		/// Vertical mode runs from this light grey at the top to white at the bottom.
		/// </summary>
		private Color _gradientColor1 = Color.FromArgb(209, 209, 209);
		private Color _gradientColor2 = Color.FromName("White");

		private System.ComponentModel.IContainer components;

		public RallatoForm()
		{
			//
			// Required for Windows Form Designer support
			//
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			// The transparent back-color style is set before the designer code, so a transparent
			// BackColor assigned there is accepted.
			InitializeComponent();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// In the gradient style, base.OnPaintBackground is never called, so the fill below is
			// the whole background.
			if (this.BackgroundStyle != ERallatoBackgroundStyle.PelneroStyle)
			{
				base.OnPaintBackground(e);
				return;
			}

            Brush b;
            // When minimized or collapsed, the client rectangle has no area, and
            // LinearGradientBrush rejects an empty rectangle. In that case nothing is painted.
            if (this.ClientRectangle.Height > 0 && this.ClientRectangle.Width > 0)
            {
                b = new LinearGradientBrush(this.ClientRectangle, this.GradientColor1, this.GradientColor2, this.LinearGradientMode);
                e.Graphics.FillRectangle(b, this.ClientRectangle);
                // A new brush is made on every paint and disposed right after, so no GDI+ brush
                // outlives the call.
                b.Dispose();
            }
		}

        /// <summary>
        /// BackgroundStyle used to determine weither group box has classic windows style or is in the pelnero style.
        /// </summary>
        [Category("Appearance")]
		[Description("Used to determine weither group box has classic windows style or is in the pelnero style.")]
		public ERallatoBackgroundStyle BackgroundStyle 
		{
			get { return _eStyle; }
			set 
			{
				// The setters repaint only on a real change, so assigning the same value doesn't
				// cause a redraw.
				if (_eStyle != value) 
				{ 
					_eStyle = value; 
					Invalidate(); 
				}
			}
		}

        /// <summary>
        /// Determines the linear gradient mode.
        /// </summary>
		[Category("Appearance")]
		[Description("Determines the linear gradient mode.")]
        public LinearGradientMode LinearGradientMode
		{
			get { return _linearGradientMode; }
			set  
			{
				if (_linearGradientMode != value) 
				{ 
					_linearGradientMode = value; 
					Invalidate(); 
				}
			}
		}


        /// <summary>
        /// Get/sets the first gradient color.
        /// </summary>
        public Color GradientColor1
        {
            get { return _gradientColor1; }
            set
            {
                if (_gradientColor1 != value)
                {
                    _gradientColor1 = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets/sets the second gradient color.
        /// </summary>
        public Color GradientColor2
        {
            get { return _gradientColor2; }
            set
            {
                if (_gradientColor2 != value)
                {
                    _gradientColor2 = value;
                    Invalidate();
                }
            }
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Text = "RallatoForm";
		}
		#endregion
	}
}
