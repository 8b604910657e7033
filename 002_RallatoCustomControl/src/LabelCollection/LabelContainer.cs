/*
 * Paints a row of text on the container itself from FormatString, in which "{n}" stands for the
 * label at index n of the Lables collection and every other character is drawn literally. The
 * labels are read, not placed as child controls: DrawLabels takes each one's Text, Font and
 * ForeColor at paint time. Adding a label to the collection calls SubscribeToLabelEvents, so any
 * event the label raises invalidates the container and repaints it through OnPaint. Font, size and
 * format changes also invalidate.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;

namespace Rallato.CustomControl.LabelCollection
{
	/// <summary>
	/// A collection of Label controls, that is customizable by using the
	/// FormatString
	/// </summary>
	[Description("A Collection of Labels that can be formatted")]
	public class LabelContainer: ContainerControl
	{        
		/// <summary>
		/// The collection of labels
		/// </summary>
		[Category("Appearance")]
		[Description("The collection of Labels")]		
		[RefreshProperties(RefreshProperties.Repaint)]
		public LabelCollection Lables
		{
			get
			{
				return m_labelCollection;
			}
			set
			{
				// The old collection is cleared first; its Clear also empties this container's
				// Controls and invalidates.
				m_labelCollection.Clear();
				m_labelCollection =value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// The string to control the formatting rule set of the labels
		/// </summary>
		[Category("Appearance")]
		[Description("The format string. In {1} format.")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string FormatString
		{
			get
			{
				return this.m_formatString;
			}
			set
			{
				this.m_formatString =value;
				this.Invalidate();
			}
		}

		private System.ComponentModel.Container m_components = null;
		private LabelCollection m_labelCollection;
		private Rectangle m_activeClientRect;
		private int m_labelHeight;
		private string m_formatString;

		public LabelContainer()
		{      
			InitializeComponent();     
			m_labelCollection = new LabelCollection(this);
			m_activeClientRect = new Rectangle(0,0,0,0);
			m_labelHeight = 24;
		}


		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (m_components != null) 
				{
					m_components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			// The stored height follows the new font before the repaint.
			this.ReCalcLabelHeight();
			this.Invalidate();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			this.DrawLabels(e.Graphics);
		}

		protected virtual void ReCalcLabelHeight()
		{
			Graphics g = this.CreateGraphics();
			// GetHeight measures line spacing for the given Graphics, and the cast truncates it to
			// whole pixels.
			this.m_labelHeight =(int) this.Font.GetHeight(g);
			g.Dispose();
		}

	
		protected virtual void DrawLabels(Graphics g)
		{
			// With no labels or no format string, only the base background is painted.
			if(this.m_labelCollection.Count ==0 || m_formatString == null)
				return;  // nothing to draw           
			
			float w =0;
			float h =0;
			// Top never changes, so all text is drawn on one line from the left edge.
			float top = 0;
			float left = 0;

			for(int i=0;i<m_formatString.Length;i++)
			{
				string ch = m_formatString.Substring(i,1);
				if(ch=="{")
				{
					int end = m_formatString.IndexOf("}",i);
					// The text between the braces is the label index, e.g. "{12}" with "{" at i=3
					// gives end=6 and Substring(4,2)="12".
					ch = m_formatString.Substring(i+1,end-i-1);
					int codeIndex = Convert.ToInt32(ch);
					Label lab = m_labelCollection[codeIndex];
					SizeF size = new SizeF();
					SizeF tmpSize= new SizeF();

					size = g.MeasureString(lab.Text, lab.Font);
					tmpSize = g.MeasureString(" ",lab.Font);
					w = size.Width ;
					h = lab.Height;

					Brush brush = new SolidBrush(lab.ForeColor);
					StringFormat strFormat = new StringFormat();
					RectangleF rect = new RectangleF(left, top, w, h);
					g.DrawString(lab.Text, lab.Font, brush,rect);
					// Subtracting one space's width in the label's font trims the padding
					// MeasureString adds, so following text sits closer to the label.
					left += w -tmpSize.Width;
					// The loop's i++ then resumes just after the "}".
					i =end;
				}
				else
				{
					// Literal characters use the container's font, always in black.
					Font f = this.Font;
					SizeF size = new SizeF();
					size = g.MeasureString(ch,f);
					w = size.Width ;
					h = size.Height;
					Brush brush = new SolidBrush(Color.Black);
					StringFormat strFormat = new StringFormat();
					RectangleF rect = new RectangleF(left, top, w, h);
					g.DrawString(ch, f, brush,rect);
					left += w;
				}
			}

		}
		public virtual void SubscribeToLabelEvents(Label a_label)
		{
			EventInfo[] events = a_label.GetType().GetEvents();         
			foreach(EventInfo evnt in events)
			{
				// AddEventHandler throws for events whose delegate type is not EventHandler, so
				// only EventHandler-typed events are hooked and the rest are skipped.
				try
				{
					evnt.AddEventHandler(a_label,new EventHandler(OnLabelPropertyChanged));
				}
				catch
				{
				}
			}
		}
		public virtual void UnSubscribeToLabelEvents(Label a_label)
		{
			EventInfo[] events = a_label.GetType().GetEvents();         
			foreach(EventInfo evnt in events)
			{
				try
				{
					// A new delegate with the same target and method compares equal, so this
					// removes the handler added earlier.
					evnt.RemoveEventHandler(a_label,new EventHandler(OnLabelPropertyChanged));
				}
				catch
				{
				}
			}
		}
		protected virtual void OnLabelPropertyChanged(Object sender, EventArgs e)
		{
			this.Invalidate();
		}

	}
}
