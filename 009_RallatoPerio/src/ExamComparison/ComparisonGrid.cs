using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;

using Rallato.Perio.Common;
using Rallato.Perio.DataGrid;

using Rallato.PerioResources;

namespace Rallato.Perio.ExamComparison
{
	/// <summary>
	/// Summary description for ComparisonGrid.
	/// </summary>
	public class ComparisonGrid : System.Windows.Forms.UserControl
	{
        public DateTime date1, date2;
        public DateTime date3, date4, date5;

        public Measure measure = Measure.ProbingDepth;

        public ExamComparisonView _ExamComparisonView = null; // view that will provide the data + display preferences
		private System.ComponentModel.IContainer components;
        public IExamComparisonData GridData
        {
            get
            {
                if (_ExamComparisonView != null)
                    return _ExamComparisonView.ExamComparisonData;
                return null;
            }
            set
            {
                if (_ExamComparisonView != null)
                    _ExamComparisonView.ExamComparisonData = value;
            }
        }

		public int numOfComparisonDates = 2; // default to 2

        private bool m_ExcludeBackground;
		/// <summary>
		/// Constructor
		/// </summary>
        public ComparisonGrid()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Dispose of any managed resources that we've allocated
		/// when we're done.
		/// </summary>
		/// <param name="disposing"> </param>
		protected override void Dispose(bool disposing)
		{
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
        /// Do Not Edit - Required method for component export capabilities
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "ComparisonGrid";
			this.Size = new System.Drawing.Size(848, 482);
		}
		#endregion



		//
		//
		// Method: OnPaint 
		//
		// Summary: Draws the control by calling sub method: CreateControlBmp
		// To save time and memory, this method creates an off-screen image then passes that
		// image onto the CreateControlBmp method, where the image is drawn on.  Then the Graphics 
		// object of the passed in PaintEventArgs object is drawn, using the off-screen image. 
		//

        /// <summary>
        /// OnPaint 
        /// </summary>
        /// <param name="e"> Summary: Draws the control by calling sub method: CreateControlBmp
        ///                  To save time and memory, this method creates an off-screen image then passes that
        ///                  image onto the CreateControlBmp method, where the image is drawn on.  Then the Graphics 
        ///                  object of the passed in PaintEventArgs object is drawn, using the off-screen image. 
        /// </param>
		protected override void OnPaint(PaintEventArgs e)
		{
			using (Bitmap bmp = new Bitmap(Width, Height))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				CreateControlBmp(this.Height, this.Width, g, false);
				e.Graphics.DrawImage(bmp,0, 0);
			}

		} // OnPaint


		//
		// Method: OnPaintBackground
		//
		// Summary: Overrides the OnPaintBackground method.
		//
		// We want to use our own OnPaint method, which creates an
		// off-screen buffer and sets a bitmap to it.
		// If we use the OnPaintBackground, (as usual), then this creates
		// a flicker since our drawings need to have a transparent background color,
		// and by not erasing the background, stops flickering.
		//

        /// <summary> Overrides the OnPaintBackground method. </summary>
        ///
        /// <remarks> We want to use our own OnPaint method, which creates an
        ///           off-screen buffer and sets a bitmap to it.
        ///           If we use the OnPaintBackground, (as usual), then this creates
        ///           a flicker since our drawings need to have a transparent background
        ///           color, and by not erasing the background, stops flickering.
        /// </remarks>
        /// <param name="pevent"> paintEventArgs </param>
		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// do not perform base OnPaintBackground			
		}


		
		//
		// Method:PaintGradientBackGround(g, rects,gradientStartColor,gradientEndColor)
		//
		// Summary: Paints background of Control from the upper Left and upper right corner,
		//          down by 50% then reverses the colors going to the lower left and lower right
		//          corner.  This creates a mirrored effect.
		//
		// Functionality:
		// Using a Graphics object and put arrays that store the individual rectangles of the grid, 
		// a 2 color scheme,and draws the control.
		//
		// Sub methods used: GetBarRect
		//

        /// <summary> Paint gradient back ground. </summary>
        ///
        /// <remarks> Summary: Paints background of Control from the upper Left and upper right corner, down by 50% then reverses the colors going to the
        ///                    lower left and lower right corner.  This creates a mirrored effect.</remarks>
        ///
        /// <param name="g">                    The Graphics to process. </param>
        /// <param name="rects">                The array of rectangles. </param>
        /// <param name="gradientStartColor">   The gradient start color. </param>
        /// <param name="gradientEndColor">     The gradient end color. </param>
        ///
        /// <seealso cref="T:Rallato.Perio.ExamComparison.ComparisonGrid"/>
        private void PaintGradientBackGround(Graphics g, Array rects, Color gradientStartColor, Color gradientEndColor)
		{
			RectangleF clientRect = g.VisibleClipBounds;


            if (_ExamComparisonView != null && _ExamComparisonView.VisualPreferenceData.VisualPreferences.GradientOnBackground)
            {
                RectangleF upperHalf = new RectangleF(0, 0, clientRect.Width, clientRect.Height / 2);
                using (Brush brush = new LinearGradientBrush(upperHalf, gradientStartColor, gradientEndColor, 90f, true))
                {
                    g.FillRectangle(brush, upperHalf);
                }


                RectangleF lowerHalf = new RectangleF(0, clientRect.Height / 2, clientRect.Width, clientRect.Height / 2);
                using (Brush brush2 = new LinearGradientBrush(lowerHalf, gradientEndColor, gradientStartColor, 90f, true))
                {
                    g.FillRectangle(brush2, lowerHalf);
                }
                lowerHalf = new RectangleF(0, clientRect.Height / 2, clientRect.Width, 1);
                using (Brush brush3 = new SolidBrush(gradientEndColor))
                {
                    g.FillRectangle(brush3, lowerHalf);
                }
            }
            else
            {
                g.FillRectangle(new SolidBrush(gradientStartColor), clientRect);

                float width = 0;
                float height = 0;
                RectangleF topBarRect = GetBarRect(rects, true, ref width, ref height);
                RectangleF bottomBarRect = GetBarRect(rects, false, ref width, ref height);

                clientRect = new RectangleF(0, topBarRect.Top + height / 2, clientRect.Width, bottomBarRect.Top + height / 2 - (topBarRect.Top + height / 2));
                g.FillRectangle(new SolidBrush(gradientEndColor), clientRect);

            }
        }

		//
		// Method: PaingTeethNumbers(g, rects)
		//
		// Summary: Paints the teeth numbers(1-16).
		//
		// Input Parameters: All are private variables 
		//
		// Functionality:
		// Finds the rectangles that contains the Numbers according to measurement, paints them
		//
		// Sub methods used: PaintCircledText(...)
		//

		//
        /// <summary> Paint teeth numbers. </summary>
        ///
        /// <remarks> Summary: Paints the teeth numbers(1-16).  </remarks>
        ///
        /// <param name="offScreenDC">  The off Screen D c. </param>
        /// <param name="rects">        The rectangles. </param>
        /// <param name="NumberColor">  Color of the number. </param>
        private void PaintTeethNumbers(Graphics offScreenDC, Array rects, Color NumberColor)
		{
			bool bIsGingVal = (measure == Measure.GingivalMargin);

			for (int iCol=1; iCol < 17; iCol++) // cols 1-16
			{
				RectangleF rectf = (RectangleF)rects.GetValue(0, 4+iCol);

				if (_ExamComparisonView != null && _ExamComparisonView.VisualPreferenceData != null && _ExamComparisonView.VisualPreferenceData.VisualPreferences != null && GridData != null)
                {
                    PaintCircledText(offScreenDC, "" + _ExamComparisonView.VisualPreferenceData.VisualPreferences.GetToothNum(iCol, GridData.InternationalNumbers), rectf, NumberColor);
					RectangleF rectf2 = (RectangleF)rects.GetValue((bIsGingVal ? 14 : 24), 4+iCol);
					rectf2.Y = rectf2.Top + 8; // shift down 8 pixels 
                    PaintCircledText(offScreenDC, "" + _ExamComparisonView.VisualPreferenceData.VisualPreferences.GetToothNum(33-iCol, GridData.InternationalNumbers), rectf2, NumberColor);
				}
			} 
		} // PaintNumbers


		//
		// Method: GetBarRect(rects, useTop, width, height)
		//
		// Summary: Determines the rectangle of the top or bottom bar and its size.
		//

        /// <summary> Gets the rectangle of the top or bottom bar. </summary>
        ///
        /// <param name="rects">   The array of rectangles. </param>
        /// <param name="useTop">  true for the top bar, false for the bottom bar. </param>
        /// <param name="width">   [out] The width of the bar. </param>
        /// <param name="height">  [out] The height of the bar. </param>
        private RectangleF GetBarRect(Array rects, bool useTop, ref float width, ref float height)
        {
            bool bIsGingVal = (measure == Measure.GingivalMargin);

            RectangleF topLabelRect = (RectangleF)rects.GetValue(2, 0);
            RectangleF bottomLabelRect = (RectangleF)rects.GetValue((bIsGingVal ? 10 : 17), 0);
            RectangleF cellRect = (RectangleF)rects.GetValue(2, 1);

            height = (bIsGingVal ? topLabelRect.Height * 3 : topLabelRect.Height * 6);
            if (numOfComparisonDates == 4)
            {
                bottomLabelRect = (RectangleF)rects.GetValue((bIsGingVal ? 9 : 15), 0);
                height = (bIsGingVal ? topLabelRect.Height * 4 : topLabelRect.Height * 8);
            }
            else if (numOfComparisonDates == 5)
            {
                bottomLabelRect = (RectangleF)rects.GetValue((bIsGingVal ? 8 : 13), 0);
                height = (bIsGingVal ? topLabelRect.Height * 5 : topLabelRect.Height * 10);
            }

            width = cellRect.Width * 21;

            RectangleF topRect = new RectangleF(topLabelRect.Left, topLabelRect.Top, width, height);
            RectangleF bottomRect = new RectangleF(bottomLabelRect.Left, bottomLabelRect.Top, width, height);

            return (useTop ? topRect : bottomRect);
        } // GetBarRect


		//
		// Method: PaintGradientBars(g, rects, startColor, endColor)
		//
		// Summary: Paints the two Gradient Bars.
		//
		// Input Parameters: g, rects 
		//
		// Functionality:
		// Paints the Gradient Bars.
		//
		// Sub methods used: GetBarRect
		//
        /// <summary> Paint gradient bars. </summary>
        ///
        /// <remarks> Summary: Paints the two Gradient Bars.</remarks>
        ///
        /// <param name="g">           The Graphics to process. </param>
        /// <param name="rects">       The array of rectangles. </param>
        /// <param name="startColor">  The start color. </param>
        /// <param name="endColor">    The end color. </param>
        private void PaintGradientBars(Graphics g, Array rects, Color startColor, Color endColor)
		{
			float width = 0;
			float height = 0;
			RectangleF topRect = GetBarRect(rects, true, ref width, ref height);			
			RectangleF bottomRect = GetBarRect(rects, false, ref width, ref height);			

			// use solid bar if Gradient on background is off and Measure is in GingivalMargin
			bool bIsGingMargin = (measure == Measure.GingivalMargin);

            using (Brush myBrush = new LinearGradientBrush(topRect, startColor, endColor, 90f, true))
            {
                using (Brush oppositeFlipBrush = new SolidBrush(endColor))
                {
                    using (Brush oppFlipMirrorBrush = new LinearGradientBrush(bottomRect, endColor, startColor, 90f, true))
                    {
                        using (Brush mirrorBrush = new SolidBrush(startColor))
                        {
                            if (width != 0 && height != 0)
                            {
                                if (_ExamComparisonView != null && _ExamComparisonView.VisualPreferenceData.VisualPreferences.GradientOnBackground)
                                {
                                    g.FillRectangle(myBrush, topRect);
                                    g.FillRectangle(oppFlipMirrorBrush, bottomRect);
                                }
                                else if (bIsGingMargin)
                                {
                                    g.FillRectangle(mirrorBrush, topRect);
                                    g.FillRectangle(mirrorBrush, bottomRect);
                                }
                                else
                                {
                                    RectangleF TopLeft = new RectangleF(topRect.Left, topRect.Top, width, height / 2);
                                    RectangleF BottomLeft = new RectangleF(topRect.Left, topRect.Top + height / 2, width, height / 2 + 1); // 1 pixel overlap



                                    g.FillRectangle(mirrorBrush, TopLeft);
                                    g.FillRectangle(oppositeFlipBrush, BottomLeft);

                                    TopLeft = new RectangleF(bottomRect.Left, bottomRect.Top, width, height / 2);
                                    BottomLeft = new RectangleF(bottomRect.Left, bottomRect.Top + height / 2, width, height / 2 + 1);
                                    g.FillRectangle(oppositeFlipBrush, TopLeft);
                                    g.FillRectangle(mirrorBrush, BottomLeft);
                                }
                            }
                        }
                    }
                }
            }
		} // PaintGradients


		//
		// Method: PaintCols (g, rects)
		//
		// Summary: Paints the Column Headers
		//
		// Input Parameters: g, rects 
		//
		// Functionality:
		// Paints the Columns' headers. Currently used for Gingival Margin Maxilla
		// and Mandability texts.
		//
		// Sub methods used: None
		//


		private void PaintColHeaders(Graphics offScreenDC, Array rects, Color color)
		{
            bool bIsGingVal = (measure == Measure.GingivalMargin);

			RectangleF rectf;
			int iRowForMandMaxlabels = (bIsGingVal ? 13 : 23);
			// WRITE OUT TEXT
			// Write Maxillary and Mandibular labels in first col beside Facial and Lingual
			// though on SmoothReport this labeled the Trends Facial and Lingual area, or Right and Left
			rectf= (RectangleF)rects.GetValue(1, 0);
			PaintLabelText (offScreenDC, "MAXILLARY", rectf, color, StringAlignment.Near);
			rectf= (RectangleF)rects.GetValue(iRowForMandMaxlabels, 0);
			PaintLabelText (offScreenDC, "MANDIBULAR", rectf, color, StringAlignment.Near);

			if (!bIsGingVal)
			{ 
				// Using D M C labels for Measures other than Gingival Margin
				Font font = new Font("Arial", 13, FontStyle.Bold);
				FontSizeCalc fsc= new FontSizeCalc();
				float fsize = fsc.GetFontThatFitsRect(font, "DCM", (RectangleF)rects.GetValue(1, 4));
				font = new Font(font.Name, fsize, FontStyle.Bold);
				for (int t=1; t < 9 ; t++)
				{
					rectf = (RectangleF)rects.GetValue(1, 4+t);
					PaintLabelText (offScreenDC, "DCM", rectf, color, StringAlignment.Center);
					RectangleF rect1 = (RectangleF)rects.GetValue(iRowForMandMaxlabels, 4 +t);
					PaintLabelText (offScreenDC, "DCM", rect1, color, StringAlignment.Center);

					RectangleF RightLabelRect = (RectangleF)rects.GetValue(1, 12+t);
					PaintLabelText (offScreenDC, "MCD", RightLabelRect, color, StringAlignment.Center);
					RectangleF LeftLabelRect= (RectangleF)rects.GetValue(iRowForMandMaxlabels, 12 +t);
					PaintLabelText (offScreenDC, "MCD", LeftLabelRect, color, StringAlignment.Center);
				}
			}

		} // PaintCols



		//
		// Method: PaintRowOne (g, rects)
		//
		// Summary: Paints the Row Body
		//
		// Input Parameters: g, rects 
		//
		// Functionality:
		// Paints the Body, which is now just the dates and change rows.  
		//
		// Sub methods used: None
		//
		


		private void PaintRowHeaders(Graphics offScreenDC, Array rects, Color labelColor, Color changeColor)
		{
			bool bIsGingVal = (measure == Measure.GingivalMargin);

			RectangleF rectf;

			switch (numOfComparisonDates)
			{
				case 2:
					if (bIsGingVal)
					{  // paint dates for Gingival Margin
						rectf = (RectangleF)rects.GetValue(2, 0);
						PaintLabelText(offScreenDC, date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(3, 0);
						PaintLabelText(offScreenDC, "Change", rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(4, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, changeColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(10, 0);
						PaintLabelText(offScreenDC, date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(11, 0);
						PaintLabelText(offScreenDC, "Change", rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(12, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, changeColor, StringAlignment.Far);
					}
					else
					{
						// paint Facial dates
						rectf = (RectangleF)rects.GetValue(2, 0);
						PaintLabelText(offScreenDC, "Facial   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(3, 0);
						PaintLabelText(offScreenDC, "Change", rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(4, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, changeColor, StringAlignment.Far);

						// paint Lingual dates
						rectf = (RectangleF)rects.GetValue(5, 0);
						PaintLabelText(offScreenDC, "Lingual   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(6, 0);
						PaintLabelText(offScreenDC, "Change", rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(7, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, changeColor, StringAlignment.Far);


						// paint Lingual dates
						rectf = (RectangleF)rects.GetValue(17, 0);
						PaintLabelText(offScreenDC, "Lingual   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(18, 0);
						PaintLabelText(offScreenDC, "Change", rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(19, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, changeColor, StringAlignment.Far);


						// Facial
						rectf = (RectangleF)rects.GetValue(20, 0);
						PaintLabelText(offScreenDC, "Facial   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(21, 0);
						PaintLabelText(offScreenDC, "Change", rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(22, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, changeColor, StringAlignment.Far);

					}
					break;
				case 3:
					if (bIsGingVal)
					{  // paint dates for Gingival Margin
						rectf = (RectangleF)rects.GetValue(2, 0);
						PaintLabelText(offScreenDC, date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(3, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(4, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(10, 0);
						PaintLabelText(offScreenDC, date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(11, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(12, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);
					}
					else
					{
						// paint Faciap dates
						rectf = (RectangleF)rects.GetValue(2, 0);
						PaintLabelText(offScreenDC, "Facial   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(3, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(4, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						// paint Lingual dates
						rectf = (RectangleF)rects.GetValue(5, 0);
						PaintLabelText(offScreenDC, "Lingual   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(6, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(7, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);


						// paint Lingual dates
						rectf = (RectangleF)rects.GetValue(17, 0);
						PaintLabelText(offScreenDC, "Lingual   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(18, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(19, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);


						// Facial
						rectf = (RectangleF)rects.GetValue(20, 0);
						PaintLabelText(offScreenDC, "Facial   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(21, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(22, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

					}
					break;
				case 4:
					if (bIsGingVal)
					{  // paint dates for Gingival Margin
						rectf = (RectangleF)rects.GetValue(2, 0);
						PaintLabelText(offScreenDC, date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(3, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(4, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(5, 0);
						PaintLabelText(offScreenDC, date4.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(9, 0);
						PaintLabelText(offScreenDC, date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(10, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(11, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(12, 0);
						PaintLabelText(offScreenDC, date4.ToShortDateString(), rectf, labelColor, StringAlignment.Far);
					}
					else
					{
						// paint Faciap dates
						rectf = (RectangleF)rects.GetValue(2, 0);
						PaintLabelText(offScreenDC, "Facial   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(3, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(4, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(5, 0);
						PaintLabelText(offScreenDC, date4.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						// paint Lingual dates
						rectf = (RectangleF)rects.GetValue(6, 0);
						PaintLabelText(offScreenDC, "Lingual   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(7, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(8, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(9, 0);
						PaintLabelText(offScreenDC, date4.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						// paint Lingual dates
						rectf = (RectangleF)rects.GetValue(15, 0);
						PaintLabelText(offScreenDC, "Lingual   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(16, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(17, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(18, 0);
						PaintLabelText(offScreenDC, date4.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						// Facial
						rectf = (RectangleF)rects.GetValue(19, 0);
						PaintLabelText(offScreenDC, "Facial   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(20, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(21, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(22, 0);
						PaintLabelText(offScreenDC, date4.ToShortDateString(), rectf, labelColor, StringAlignment.Far);
					}
					break;

				case 5:
					if (bIsGingVal)
					{  // paint dates for Gingival Margin
						rectf = (RectangleF)rects.GetValue(2, 0);
						PaintLabelText(offScreenDC, date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(3, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(4, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(5, 0);
						PaintLabelText(offScreenDC, date4.ToShortDateString(), rectf, labelColor, StringAlignment.Far);
				
						rectf= (RectangleF)rects.GetValue(6, 0);
						PaintLabelText(offScreenDC, date5.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(8, 0);
						PaintLabelText(offScreenDC, date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(9, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(10, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(11, 0);
						PaintLabelText(offScreenDC, date4.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(12, 0);
						PaintLabelText(offScreenDC, date5.ToShortDateString(), rectf, labelColor, StringAlignment.Far);
					}
					else
					{
						// paint Faciap dates
						rectf = (RectangleF)rects.GetValue(2, 0);
						PaintLabelText(offScreenDC, "Facial   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(3, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(4, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(5, 0);
						PaintLabelText(offScreenDC, date4.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(6, 0);
						PaintLabelText(offScreenDC, date5.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						// paint Lingual dates
						rectf = (RectangleF)rects.GetValue(7, 0);
						PaintLabelText(offScreenDC, "Lingual   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(8, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(9, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(10, 0);
						PaintLabelText(offScreenDC, date4.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(11, 0);
						PaintLabelText(offScreenDC, date5.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						// paint Lingual dates
						rectf = (RectangleF)rects.GetValue(13, 0);
						PaintLabelText(offScreenDC, "Lingual   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(14, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(15, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(16, 0);
						PaintLabelText(offScreenDC, date4.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(17, 0);
						PaintLabelText(offScreenDC, date5.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						// Facial
						rectf = (RectangleF)rects.GetValue(18, 0);
						PaintLabelText(offScreenDC, "Facial   " + date1.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf = (RectangleF)rects.GetValue(19, 0);
						PaintLabelText(offScreenDC, date2.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(20, 0);
						PaintLabelText(offScreenDC, date3.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(21, 0);
						PaintLabelText(offScreenDC, date4.ToShortDateString(), rectf, labelColor, StringAlignment.Far);

						rectf= (RectangleF)rects.GetValue(22, 0);
						PaintLabelText(offScreenDC, date5.ToShortDateString(), rectf, labelColor, StringAlignment.Far);
					}
					break;
			}
		} // PaintRows


		//
		// Method: PaintToothValue
		//
		// Summary: Paints all the Teeth Measurement Values and Comparison Bitmaps
		//
		// Input Parameters: g, rects 
		//
		// Functionality:
		// Paints the Values inside the grid.
		// Paints red, yellow or green triangles
		// Paints the Bitmaps on the side as well
		// Actually this controls all the painting of the grid and sub methods are called.
		//
		// Sub methods used: PaintBmps, PaintLabeltext, PainCellarrows
		//

        /// <summary> Paint tooth value. </summary>
        ///
        /// <remarks> Actually this controls all the painting of the grid and sub
        ///           methods are called.</remarks>
        ///
        /// <param name="offScreenDC">  The off screen device context. </param>
        /// <param name="rects">        The rectangles. </param>
        /// <param name="labelColor">   The label color. </param>
		private void PaintToothValues(Graphics offScreenDC, Array rects, Color labelColor, bool bVirtualDraw)
		{
			bool bIsGingVal = (measure == Measure.GingivalMargin);
						
			ToothSide ts = ToothSide.Facial; // facial/buccal
			DateTime d = new DateTime(1971, 1, 1);

            int numOfDates;
            int ZeroOf2ndBlockStarts = 24; // default value
            if (bIsGingVal)
            {
                // GM labels
                numOfDates = numOfComparisonDates;
                if (numOfDates < 3)
                    numOfDates = 3;
                ZeroOf2ndBlockStarts = 14 - Math.Max(3, numOfDates);
            }
            else
            {
                // DCM labels
                numOfDates = numOfComparisonDates * 2;
                if (numOfDates < 6)
                    numOfDates = 6;
                ZeroOf2ndBlockStarts = 24 - (2 * Math.Max(numOfComparisonDates, 3));
            }

			for (int iRow=0; iRow < numOfDates; iRow++) // Rows
			{
				switch (numOfComparisonDates)
				{
					case 2:
						if (iRow == 0 || iRow == 3)
							d = date1;
						else d = date2;

						if (iRow > 2)
							ts = ToothSide.Lingual;
						else ts = ToothSide.Facial;
						break;
					case 3:
						// fall through to case 4
					case 4:
						// fall through to case 5
					case 5:
						if (numOfComparisonDates == 3)
						{
							if (iRow == 0 || iRow == 3)
								d = date1;
							else if (iRow == 1 || iRow == 4)
								d = date2;
							else d = date3;

							if (iRow > 2)
								ts = ToothSide.Lingual;
							else ts = ToothSide.Facial;
						}
						else if (numOfComparisonDates == 4)
						{
							if (iRow == 0 || iRow == 4)
								d = date1;
							else if (iRow == 1 || iRow == 5)
								d = date2;
							else if (iRow == 2 || iRow == 6)
								d = date3;
							else d = date4;

							if (iRow > 3)
								ts = ToothSide.Lingual;
							else ts = ToothSide.Facial;
						}
						else
						{
							if (iRow == 0 || iRow == 5)
								d = date1;
							else if (iRow == 1 || iRow == 6)
								d = date2;
							else if (iRow == 2 || iRow == 7)
								d = date3;
							else if (iRow == 3 || iRow == 8)
								d = date4;
							else d = date5;

							if (iRow > 4)
								ts = ToothSide.Lingual;
							else ts = ToothSide.Facial;
						}
						break;
				}
				// Paint Determine Side
				// Paint Facial Top, Do all 16 Teeth then Lingual seperate because of Rect values for these rows


				// FACIAL
				// paint first data value row
				for (int iCol=0; iCol < 16; iCol++) // cols
				{
					// skip this paint code if doing two dates, and paint two row values (abs  change) in two locations:
					// between the date locations, and boldly as blocks at the end
					if (numOfComparisonDates == 2 && (iRow == 1 || (!bIsGingVal && iRow == 4)))
					{
						PaintCellArrows(offScreenDC, date1, date2, measure, (byte)(iCol+1), MouthQuadrant.MaxillaryFacial, ts, 
							(RectangleF)rects.GetValue(2+iRow, 5+iCol));
						continue;
					}

					RectangleF script = (RectangleF)rects.GetValue(2+iRow, 5+iCol);
					
					RectangleF scriptR = new RectangleF(script.Left, script.Top, script.Width / 3, script.Height);
					RectangleF scriptBk = new RectangleF(script.Left + script.Width / 3 + 1, script.Top, script.Width / 3, script.Height);
					RectangleF scriptL = new RectangleF(script.Left + 2 * script.Width / 3 + 1, script.Top, script.Width / 3, script.Height);
					
					// paint each location.  FC and LG change has up to three values

                    for (Laterality z = Laterality.Right; z <= Laterality.Left; z++)  // three locations, one of which might be blank
					{
						bool bUseRedFlag = false;
						string str = GetCellStr(d, z, measure, (byte)(iCol+1), MouthQuadrant.MaxillaryFacial, ts, ref bUseRedFlag);

						Color textColor = GetPaintCellTextColor(bVirtualDraw, bUseRedFlag);

						switch (z)
						{
                            case Laterality.Right:
                                PaintLabelText(offScreenDC, str, scriptR, textColor, StringAlignment.Center);
                                break;
                            case Laterality.Backwards:
                                PaintLabelText(offScreenDC, str, scriptBk, textColor, StringAlignment.Center);
                                break;
                            case Laterality.Left:
                                PaintLabelText(offScreenDC, str, scriptL, textColor, StringAlignment.Center);
                                break;
						}
					}
				}


				if (ts == ToothSide.Facial)
					ts = ToothSide.Lingual;
				else if (ts == ToothSide.Lingual)
					ts = ToothSide.Facial;
				

				// LINGUAL
				// paint second data value row
				for (int col2=0; col2 < 16; col2++) // cols
				{
					// skip this paint code if doing two dates, and paint two row values (abs  change) in two locations:
					// between the date locations, and boldly as blocks at the end
					if (numOfComparisonDates == 2 && (iRow == 1 || (!bIsGingVal && iRow == 4)))
					{
						PaintCellArrows(offScreenDC, date1, date2, measure, (byte)(32-col2), MouthQuadrant.MandibularLingual, ts, 
							(RectangleF)rects.GetValue(ZeroOf2ndBlockStarts  + iRow - 1 , 5+col2));
						continue;
					}
					
					RectangleF script = (RectangleF)rects.GetValue(ZeroOf2ndBlockStarts  + iRow - 1 , 5+col2);
					
					RectangleF scriptR = new RectangleF(script.Left, script.Top, script.Width / 3, script.Height);
					RectangleF scriptBk = new RectangleF(script.Left + script.Width / 3 + 1, script.Top, script.Width / 3, script.Height);
					RectangleF scriptL = new RectangleF(script.Left + 2 * script.Width / 3 + 1, script.Top, script.Width / 3, script.Height);
					
                    for (Laterality z = Laterality.Right; z <= Laterality.Left; z++)  // three locations, one of which might be blank
					{
						bool bUseRedFlag = false;
						string str = GetCellStr(d, z, measure, (byte)(32-col2), MouthQuadrant.MandibularLingual, ts, ref bUseRedFlag);

						Color textColor = GetPaintCellTextColor(bVirtualDraw, bUseRedFlag);

						switch (z)
						{
                            case Laterality.Right:
                                PaintLabelText(offScreenDC, str, scriptR, textColor, StringAlignment.Center);
                                break;
                            case Laterality.Backwards:
                                PaintLabelText(offScreenDC, str, scriptBk, textColor, StringAlignment.Center);
                                break;
                            case Laterality.Left:
                                PaintLabelText(offScreenDC, str, scriptL, textColor, StringAlignment.Center);
                                break;
						}
					}
				}
			}

		} // PaintToothValue

        private Color GetPaintCellTextColor(bool bVirtualDraw, bool useRedFlag)
        {
            Color vr;
            if (_ExamComparisonView != null)
            {
                if (useRedFlag)
                    vr = _ExamComparisonView.VisualPreferenceData.VisualPreferences.ExamComparisonPrefs.EC_RedFlagColor;
                else if (!bVirtualDraw)
                    vr = _ExamComparisonView.VisualPreferenceData.VisualPreferences.ExamComparisonPrefs.EC_DataColor;
                else
                    vr = Color.Black;
            }
            else
            {
                vr = System.Drawing.Color.White;
            }
            return vr;
        }
		//
		// Method: PaintGridLines
		//
		// Summary: Paints All the Gridlines
		//
		// Input Parameters: g, rects, gridlineColor 
		//
		// Functionality:
		// Draws all the horizontal and vertical lines inside the grid
		//
		// Sub methods used: None
		//

		private void PaintGridLines(Graphics g, Array rects, Color RectColor)
		{	
			bool bIsGingVal = (measure == Measure.GingivalMargin);

			Pen framePen = new Pen(RectColor, 2);

			RectangleF UpLeft;
			RectangleF BottomLeft, BottomRight;
			int lastCol = 18;
			int count;

			if (bIsGingVal)
			{
				lastCol = 11;
				if (numOfComparisonDates == 4)
					lastCol = 10;
				else if (numOfComparisonDates == 5)
					lastCol = 9;

				UpLeft = new RectangleF(0, 0, 0, 0);
				BottomRight = new RectangleF(0, 0, 0, 0);

				count = numOfComparisonDates-1;
				if (count < 2)
					count = 2;
				for (int iCol=0; iCol < count; iCol++) // Draw two columns for changes
				{
					// TOP ROWS
					// draw horizontal line segments
					UpLeft = (RectangleF)rects.GetValue(3+iCol, 0);  
					BottomRight = (RectangleF)rects.GetValue(3+iCol, 20);
					g.DrawLine(framePen, UpLeft.Left, UpLeft.Top, BottomRight.Right, UpLeft.Top);
					// Bottom ROWS 
					UpLeft = (RectangleF)rects.GetValue(lastCol+iCol, 0);  
					BottomRight = (RectangleF)rects.GetValue(lastCol+iCol, 20);
					g.DrawLine(framePen, UpLeft.Left, UpLeft.Top, BottomRight.Right, UpLeft.Top);
				}


				// CELLS
				for (int row=0; row < 16; row++)
				{
					// draw vertical line segments
					UpLeft = (RectangleF)rects.GetValue(2, row+5);
					BottomRight = (RectangleF)rects.GetValue(2+count, row+5);
					g.DrawLine(framePen, UpLeft.Left, UpLeft.Top, UpLeft.Left, BottomRight.Bottom);
					// Bottom ROWS 
					UpLeft = (RectangleF)rects.GetValue(lastCol-1, row+5);
					BottomRight = (RectangleF)rects.GetValue(lastCol-1+count, row+5);
					g.DrawLine(framePen, UpLeft.Left, UpLeft.Top, UpLeft.Left, BottomRight.Bottom);
				}
			}
			else
			{
				if (numOfComparisonDates == 4)
					lastCol = 16;
				else if (numOfComparisonDates == 5)
					lastCol = 14;

				UpLeft = new RectangleF(0, 0, 0, 0);
				BottomRight = new RectangleF(0, 0, 0, 0);

				count = 2*numOfComparisonDates-1;
				if (count < 5)
					count = 5;
				for (int iCol=0; iCol < count; iCol++) // Draw two columns for changes
				{
					// TOP ROWS
					// draw horizontal line segments
					UpLeft = (RectangleF)rects.GetValue(3+iCol, 0);  
					BottomRight = (RectangleF)rects.GetValue(3+iCol, 20);
					g.DrawLine(framePen, UpLeft.Left, UpLeft.Top, BottomRight.Right, UpLeft.Top);
					// Bottom ROWS 
					UpLeft = (RectangleF)rects.GetValue(lastCol+iCol, 0);  
					BottomRight = (RectangleF)rects.GetValue(lastCol+iCol, 20);
					g.DrawLine(framePen, UpLeft.Left, UpLeft.Top, BottomRight.Right, UpLeft.Top);
				}


				// CELLS
				for (int row=0; row < 16; row++)
				{
					// draw vertical line segments
					UpLeft = (RectangleF)rects.GetValue(2, row+5);
					BottomRight = (RectangleF)rects.GetValue(2+count, row+5);
					g.DrawLine(framePen, UpLeft.Left, UpLeft.Top, UpLeft.Left, BottomRight.Bottom);
					// Bottom ROWS 
					UpLeft = (RectangleF)rects.GetValue(lastCol-1, row+5);
					BottomRight = (RectangleF)rects.GetValue(lastCol-1+count, row+5);
					g.DrawLine(framePen, UpLeft.Left, UpLeft.Top, UpLeft.Left, BottomRight.Bottom);
				}
			}

			// draw Top and bottom
			UpLeft = (RectangleF)rects.GetValue(2, 0);  
			BottomRight = (RectangleF)rects.GetValue(2+count, 20);
			g.DrawRectangle(framePen, UpLeft.Left, UpLeft.Top, BottomRight.Right - UpLeft.Left, BottomRight.Bottom - UpLeft.Top);
			UpLeft = (RectangleF)rects.GetValue(lastCol-1, 0);  
			BottomRight = (RectangleF)rects.GetValue(lastCol-1+count, 20);
			g.DrawRectangle(framePen, UpLeft.Left, UpLeft.Top, BottomRight.Right - UpLeft.Left, BottomRight.Bottom - UpLeft.Top);

			// free GDI resources
			framePen.Dispose();

		} // PaintGridLines

		//
		// Method: PaintDirecitonBmps (g, bmp1, bmp2, bmp3, rf
		//
		// Summary: Paints the up and down arrows.
		//
		// Input Parameters:
		//
		// Functionality:
		// Paints the Values inside the grid according to a given rectangle.
		//
		// Sub methods used: None
		//
		//

        private void PaintDirectionBmps(Graphics g, Image b1, Image b2, Image b3, RectangleF rf)
		{

			float width = rf.Width / 3;
			float wc = width;

			float x_offset = 0;
			float y_offset = 0;

			if (width < rf.Height / 2)
			{
				y_offset = (rf.Height - wc) / 2 ;
				rf.Height = wc;
			}
			else
			{
				x_offset = (wc - rf.Height / 2) / 2;
				wc = rf.Height / 2;
				y_offset = (rf.Height - wc) / 2 ;
			}

			RectangleF temp = new RectangleF(rf.Left + x_offset, rf.Top + y_offset, wc, wc);
			if (b1 != null)
				g.DrawImage(b1, temp);


			if (b2 != null)
			{
				temp = new RectangleF(rf.Left + width + x_offset, rf.Top + y_offset, wc, wc);
				g.DrawImage(b2, temp);
			}
			// for third image which displays the change between the first two images
			if (b3 != null)
			{
				temp = new RectangleF(rf.Left + 2 * width + x_offset, rf.Top + y_offset, wc, wc);
				g.DrawImage(b3, temp);
			}

		}


		//
		// Method: PaintLabelText (g, text, bounds, NumberColor)
		//
		// Summary: Prints Label Text
		//
		// Input Parameters: g,number, bounds, color 
		//
		// Functionality:
		// Prints normal label text
		//
		// Sub methods used: None
		//
		//
		//



		private void PaintLabelText(Graphics g, string Text, RectangleF bounds, Color NumberColor, StringAlignment alignment)
		{
			RectangleF rect;
			rect = new RectangleF();
			rect = bounds;

			// indication of neg GM value should be reverse video printing
			const char newSignChar = '+';
			int indx = Text.IndexOf(newSignChar); // neg GM

			Font StringFont = new Font("Arial", 8, FontStyle.Bold);


			@g.SmoothingMode = SmoothingMode.HighQuality;
			SolidBrush NumberBrush = new SolidBrush(NumberColor);
			StringFormat stringformat = new StringFormat();
			stringformat.Alignment = alignment;
			stringformat.LineAlignment = StringAlignment.Center;


			// take out '+' indicator for neg values, print them in reverse video
			if (indx > -1)
			{
				PaintReverseBackgroundForNegativeGmValue(g, Text, rect);
				while (indx > -1)
				{
					Text = Text.Remove(indx, 1); // take out pos sign
					indx = Text.IndexOf(newSignChar);
				}
			}

			@g.DrawString(Text, StringFont, NumberBrush, rect, stringformat);

			// free GDI resources
			StringFont.Dispose();
			NumberBrush.Dispose();


		}

		private void PaintReverseBackgroundForNegativeGmValue(Graphics g, string text, RectangleF strRect)
		{
			SolidBrush NumberBrush;
			if (_ExamComparisonView != null)
			{
				NumberBrush = new SolidBrush(_ExamComparisonView.VisualPreferenceData.VisualPreferences.ExamComparisonPrefs.EC_GingivaLinesColor);
			}
			else
			{  
				NumberBrush = new SolidBrush(Color.Black);
			}
			g.FillRectangle(NumberBrush, strRect);

			// free GDI resources
			NumberBrush.Dispose();
		}

		//
		// Method: PaintCircledText (g, text, bounds, NumberColor)
		//
		// Summary: Prints The Numbers for Maxillary and Mandibular
		//
		// Input Parameters: g,number, bounds, color 
		//
		// Functionality:
		// Prints of Tooth numbers DEV initials under color coonstants for number of dates
		//
		// Sub methods used: None
		//

        /// <summary> Paint circled text. </summary>
        ///
        /// <remarks> Summary: Prints The Numbers for Maxillary and Mandibular.</remarks>
        ///
        /// <param name="g">            The Graphics to process. </param>
        /// <param name="Text">         The text. </param>
        /// <param name="bounds">       The bounds. </param>
        /// <param name="NumberColor">  Color of the number. </param>
        private void PaintCircledText(Graphics g, string Text, RectangleF bounds, Color NumberColor)
		{
			RectangleF rect;
			rect = new RectangleF();
			rect = bounds;
			@g.SmoothingMode = SmoothingMode.HighQuality;

			Pen pen1 = new Pen(NumberColor, 1.5f);

			// determine size of circle and center of rectangle 

			Font StringFont = new Font("Arial", 13, FontStyle.Bold);
			SizeF numSz = g.MeasureString("44", StringFont); // estimated sz the number will take up 
			float radius = Math.Max(numSz.Width, numSz.Height)- 4f;

			var pos = new PointF(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);


			g.DrawEllipse(pen1, pos.X - 0.5f - (radius/2) , pos.Y - 1.0f - (radius/2), radius, radius);

			// free GDI resources
			pen1.Dispose();



			SolidBrush NumberBrush= new SolidBrush(NumberColor);
			StringFormat stringformat = new StringFormat();
			stringformat.Alignment = StringAlignment.Center;
			stringformat.LineAlignment = StringAlignment.Center;

			@g.DrawString(Text, StringFont, NumberBrush, rect, stringformat);

			// free GDI resources
			StringFont.Dispose();
			NumberBrush.Dispose();


		} // PaintCircledText



		public void SetParentView(ExamComparisonView ecv)
		{
			_ExamComparisonView = ecv;
		}

		//
		// Method: GetCellStr
		//
		// Summary: Determines the Right, Middle, or Left location in cell.
		//
		// Input Parameters: date, ComparisonGrid.Laterality, ThreeCols[threeCols], measure, tooth, quad, ts   
		//
		// Functionality:
		// Using a set of Enum covers all the Particular location inside the grid and layers 
		// according to the date.
		//
		// Sub methods used: None
		//


		public string GetCellStr(DateTime date, Laterality laterality, Measure measure, byte tooth, MouthQuadrant quad, ToothSide side, ref bool useRedFlag)
		{
			string str = "";
            if (GridData != null)
            {
                if (!GridData.SiteIsBlank(date, measure, tooth, quad, side, laterality))
                {
                    int val = GridData.GetSiteData(date, measure, tooth, quad, side, laterality);
                    if (measure == Measure.ProbingDepth && _ExamComparisonView.VisualPreferenceData.VisualPreferences.HasProbingDepthRedFlagLimit && _ExamComparisonView.VisualPreferenceData.VisualPreferences.ProbingDepthRedFlagLimit <= val)
                    {
                        useRedFlag = true;
                    }
                    else if (measure == Measure.ClinicalAttachmentLevel && _ExamComparisonView.VisualPreferenceData.VisualPreferences.HasClinicalAttachmentLevelRedFlagLimit && _ExamComparisonView.VisualPreferenceData.VisualPreferences.ClinicalAttachmentLevelRedFlagLimit <= val)
                    {
                        useRedFlag = true;
                    }

                    if (val < 0)
                    {
                        val = val * -1;
                        if (val > 9)
                            str += "+>";
                        else
                            str += "+" + val.ToString();
                    }
                    else  // GM or positive values
                    {
                        if (val > 9)
                            str += ">";
                        else
                            str += val.ToString();
                    }
                }
                else if (measure != Measure.GingivalMargin) // don't print anything for Gingival Margin, skip it
                    str += "_";
            }
			return str;
		}


		//
		// Method: PaintCellArrows
		//
		// Summary: Controls the paining of one cell per comparison date that has cell arrow comparisons
		//
		// Input Parameters: offScreenDC, 4 cell's dates & data values, rectf of cell to be painted into
		//
		// Functionality:
		// Calls PaintDirectionalBmps to paint the arrows
		//
		// Sub methods used: None
		//


		public void PaintCellArrows(Graphics offScreenDC, DateTime date1, DateTime date2, Measure measure, byte tooth, 
			MouthQuadrant quad, ToothSide side, RectangleF rectf)
		{
            Image ImgRt = null;
            Image ImgBk = null;
            Image ImgLt = null;
            Image ImgBlank = null;

            for (Laterality z = Laterality.Right; z <= Laterality.Left; z++)  // three locations, one of which might be blank
			{
				if (GridData != null)
				{
					if (!(GridData.SiteIsBlank(date1, measure, tooth, quad, side, z) || GridData.SiteIsBlank(date2, measure, tooth, quad, side, z)))
					{
						int iDif = GridData.GetComparison(date1, date2, measure, tooth, quad, side, z);
						if (iDif > 2)
							ImgRt = SharedResources.Red_Dwn();
						else if (iDif > 0 && iDif <= 2) // any positive value qualifies for an arrow
							ImgRt = SharedResources.Red_Dwn_Light();
						else if (iDif < 0 && iDif >= -2)
							ImgRt = SharedResources.Green_Up_Light();
						else if (iDif < -2)
							ImgRt = SharedResources.Green_Up();

						switch (z)
						{
                            case Laterality.Right:
                                ImgBk = ImgRt;
                                break;
                            case Laterality.Backwards:
                                ImgLt = ImgRt;
                                break;
                            case Laterality.Left:
                                ImgBlank = ImgRt;
                                break;
						}
						ImgRt = null;
					}
				}
			}

			PaintDirectionBmps(offScreenDC, ImgBk, ImgLt, ImgBlank, rectf);
		}


		//
		// Method: CapTo255
		//
		// Summary: Caps a color value at 255
		//
		// Input Parameters: colorByte 
		//
		// Functionality:
		// Provided a value, changes values greater than 255 to 255.
		//
		// Sub methods used: None
		//

        private int CapTo255(int colorByte)
		{
			if (colorByte > 255)
				colorByte = 255;
			return colorByte;
		}





		//
		// Method: CreateBmp
		//
		// Summary: Draws the Grid
		//
		// Input Parameters: height of Grid, width of Grid, Graphics object
		//
		// Functionality:
		// Creates arrays that store the rectangle points of all the Values,
		// Labels and other dynamic sections inside the grid.  
		// Draws all the sections with a frame. 
		//
		// Sub methods used: Paint____
		//




		private void CreateControlBmp(float height, float width, Graphics offScreenDC, bool bVirtualDraw)
		{
			float yCoords;
			RectangleF RECTGRID = new RectangleF(0,0, width,height); // full grid

			// PD, CEJ
			Array PDGridArray =		Array.CreateInstance(typeof(RectangleF), 25, 21);

			// GM
			Array GMGridArray =		Array.CreateInstance(typeof(RectangleF), 15, 21);
		


			float CellWidth = (RECTGRID.Width - 20) / 21; // wide x 
			var PDCellHeight = (RECTGRID.Height - 17) / 25;
			var GMCellHeight = (RECTGRID.Height - 10) / 15;

            // PD and CEj Grid Coords
			for (int y = PDGridArray.GetLowerBound(0); y <= PDGridArray.GetUpperBound(0); y++)
			{
				for (int x = PDGridArray.GetLowerBound(1); x <= PDGridArray.GetUpperBound(1); x++)
				{
					// (Left, Upper or Top, Width, Height)
					float xCoords = 10 + x*CellWidth;		
					yCoords = 5 + y*PDCellHeight;
					RectangleF rect = new RectangleF(xCoords,yCoords,CellWidth,PDCellHeight);

					if (x == 0) // first label column
					{
						rect.Width = CellWidth*4;
					}

					PDGridArray.SetValue((object)rect, 
						y, x);
				}
			}


            // GM Grid Cords
			for (int y = GMGridArray.GetLowerBound(0); y <= GMGridArray.GetUpperBound(0); y++)
			{
				for (int x = GMGridArray.GetLowerBound(1); x <= GMGridArray.GetUpperBound(1); x++)
				{
					// (Left, Upper or Top, Width, Height)
					float xCoords = 10 + x*CellWidth;		
					yCoords = 5 + y*GMCellHeight;
					RectangleF rect = new RectangleF(xCoords, yCoords, CellWidth, GMCellHeight);

					if (x == 0) // first label column
					{
						rect.Width = CellWidth*4;  
					}

					GMGridArray.SetValue((object)rect, y, x);
				}
			}



			// VISUAL PREFENRECES
			Color gradientBackColor1, gradientBackColor2, ReadOnlyTextColor, LabelTextColor,  RectColor, gradientBarStartColor, gradientBarEndColor, NumberColor;
			if (_ExamComparisonView != null && !(bVirtualDraw))
			{
				IVisualPreferencesProvider vpp = _ExamComparisonView.VisualPreferenceData;

				gradientBackColor1 = vpp.VisualPreferences.ExamComparisonPrefs.BackgroundStartColor;
				RectColor = vpp.VisualPreferences.ExamComparisonPrefs.ToothNumbersColor;
				ReadOnlyTextColor = vpp.VisualPreferences.ExamComparisonPrefs.EC_DataLabelsColor;
				LabelTextColor = vpp.VisualPreferences.ExamComparisonPrefs.EC_DataLabelsColor;
				gradientBarStartColor = vpp.VisualPreferences.ExamComparisonPrefs.EC_CellBackgroundStartColor;
				gradientBarEndColor = vpp.VisualPreferences.ExamComparisonPrefs.EC_CellBackgroundEndColor;
				gradientBackColor2 = vpp.VisualPreferences.ExamComparisonPrefs.BackgroundEndColor;

				NumberColor = Color.FromArgb(12, 25, 68); // dark blue
			}
			else if (bVirtualDraw)
			{
				gradientBackColor1 = Color.Blue;
				gradientBackColor2 = Color.Blue;
				RectColor = Color.Black;						
				ReadOnlyTextColor = Color.Black;
				LabelTextColor = Color.Black;
				gradientBarStartColor = Color.White;
				gradientBarEndColor = Color.White;
				NumberColor = Color.Black;
			}
			else
			{
				gradientBackColor1 = Color.FromArgb(38,59,135);  // Blue
				gradientBackColor2 = Color.FromArgb(11,23, 64);
				RectColor = Color.FromArgb(75,174, 235);						
				ReadOnlyTextColor = Color.FromArgb(75,174, 235);
				LabelTextColor = Color.FromArgb(75,174, 235);
				gradientBarStartColor = Color.FromArgb(94,116,191);
				gradientBarEndColor = Color.FromArgb(51,63,101);
				NumberColor = Color.FromArgb(12, 25, 68);
			}


			if (measure == Measure.GingivalMargin)
			{
                if (!m_ExcludeBackground && !bVirtualDraw)
                {
                    PaintGradientBackGround(offScreenDC, GMGridArray, gradientBackColor1, gradientBackColor2);
                }
				PaintTeethNumbers(offScreenDC, GMGridArray, RectColor);
				PaintGradientBars(offScreenDC, GMGridArray, gradientBarStartColor, gradientBarEndColor);
				PaintColHeaders(offScreenDC, GMGridArray,RectColor);
				PaintRowHeaders(offScreenDC, GMGridArray, ReadOnlyTextColor, LabelTextColor);
				PaintGridLines(offScreenDC, GMGridArray, NumberColor);
				PaintToothValues(offScreenDC, GMGridArray, ReadOnlyTextColor, bVirtualDraw);
			}
			else  // apply to PD and CEJ grids
			{
                if (!m_ExcludeBackground && !bVirtualDraw)
                {
                    PaintGradientBackGround(offScreenDC, PDGridArray, gradientBackColor1, gradientBackColor2);
                }
				PaintTeethNumbers(offScreenDC, PDGridArray, RectColor);
				PaintGradientBars(offScreenDC, PDGridArray, gradientBarStartColor, gradientBarEndColor);
				PaintColHeaders(offScreenDC, PDGridArray,RectColor);
				PaintRowHeaders(offScreenDC, PDGridArray, ReadOnlyTextColor, LabelTextColor);
				PaintGridLines(offScreenDC, PDGridArray, NumberColor);
				PaintToothValues(offScreenDC, PDGridArray, ReadOnlyTextColor, bVirtualDraw);
			}


		} // CreateBmp


        public Bitmap CloneCurrentView(bool excludeBackground, int newWidth, int newHeight)
        {
            Bitmap bmp = null;
            try
            {
                m_ExcludeBackground = excludeBackground;

                bmp = new Bitmap(newWidth, newHeight);
                bmp.SetResolution(300f, 300f); // sure fit

                using (Graphics g = Graphics.FromImage(bmp))
                {
                    CreateControlBmp(newHeight, newWidth, g, true);
                }
            }
            finally
            {
                m_ExcludeBackground = false;
            }
            return bmp;
        }

	} // class comparison grid
} // namespace
