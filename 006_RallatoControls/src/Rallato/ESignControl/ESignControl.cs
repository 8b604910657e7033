/*
 * Captures a signature in one of two ways: by hand on a picture box through a Microsoft.Ink
 * overlay, or from an IESignatureDevice when Sign is pressed. UpdateInkState allows hand drawing
 * only when no device is set and the control is not in design mode. Changes to the signature go
 * through the HasSignature setter, which toggles Clear and raises SignatureChanged only on a real
 * change. SignatureData exchanges either a bitmap or an InkData, which holds serialized strokes
 * plus the size they were drawn at, and loaded ink is rescaled to the current box size.
 */
using System;
using System.Windows.Forms;
using Microsoft.Ink;
using Infragistics.Win.UltraWinToolbars;
using System.Drawing;
using System.Drawing.Imaging;
using PMTS.PMTSTo3rdParty.Interfaces.Signature;

namespace Rallato.ESignControl
{

	/// <summary>
	/// Control for capturing an electronic signature.
	/// </summary>
	public class ESignControl : System.Windows.Forms.UserControl
	{
		private int m_MinHeight;
		private int m_MinWidth;
		private PMTS.PMTSTo3rdParty.Interfaces.Signature.IESignatureDevice m_SignatureDevice;
		private Microsoft.Ink.InkOverlay m_InkOverlay;
		private PMTS.PMTSTo3rdParty.Interfaces.Signature.ESignReturnObjectType m_SignatureType;
		private bool m_HasSignature;
		private InkData m_InkData;
		private System.Windows.Forms.Panel ButtonsPanel;
		private Infragistics.Win.Misc.UltraButton SignButton;
		private Infragistics.Win.Misc.UltraButton ClearButton;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox SignaturePictureBox;
	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		public event SignatureChangedHandler SignatureChanged;

		internal void OnSignatureChanged()
		{
			if (SignatureChanged != null)
				SignatureChanged(m_HasSignature);
		}


		public ESignControl()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();

			// With the designer's 23-pixel button heights and 60-pixel width, this gives a minimum
			// size of 61 by 170 pixels, which the Resize handler enforces.
			m_MinHeight = SignButton.Height + ClearButton.Height + 15;
			m_MinWidth = SignButton.Width + 10 + 100;

			// The overlay is enabled at once; UpdateInkState turns it off when a device is used or
			// in design mode.
			m_InkOverlay = new InkOverlay(SignaturePictureBox, true);
			m_InkOverlay.CollectionMode = Microsoft.Ink.CollectionMode.InkOnly;
			m_InkOverlay.Stroke += new Microsoft.Ink.InkCollectorStrokeEventHandler(m_InkOverlay_Stroke);
			m_InkOverlay.StrokesDeleted += new Microsoft.Ink.InkOverlayStrokesDeletedEventHandler(m_InkOverlay_StrokesDeleted);

			ClearButton.Enabled= false;
		}

		private bool HasSignature
		{
			get{return m_HasSignature;}
			set
			{
				// Assigning the current value does nothing, so SignatureChanged fires only on
				// transitions.
				if (value != m_HasSignature)
				{
					ClearButton.Enabled = value;
					m_HasSignature = value;
					OnSignatureChanged();
				}
			}
		}

		public IESignatureDevice SignatureDevice 
		{ 
			get
			{
				return m_SignatureDevice;
			}
			set
			{
				// The signature is cleared on every assignment, even of the same device; the input
				// mode is recomputed only when the device changes.
				ClearSignature();
				if (m_SignatureDevice != value)
				{
					m_SignatureDevice = value;
					UpdateInkState();
				}
			}
		}

		public object SignatureData
		{ 
			get
			{
				// Each read in ink mode takes a fresh snapshot of the overlay, so it includes
				// strokes drawn since the last read. Before any signature type is recorded, it
				// returns null.
				if( m_SignatureType == ESignReturnObjectType.Ink)
				{
					m_InkData = new InkData(m_InkOverlay);
					return m_InkData;
				}
				else if (m_SignatureType == ESignReturnObjectType.Image)
				{
					return SignaturePictureBox.Image;
				}
				return null;
			}
			set
			{
				// Values that are neither InkData nor Bitmap are ignored.
				if (value is InkData)
				{
					m_InkData = (InkData)value;
					SetStrokes();
					m_SignatureType = ESignReturnObjectType.Ink;
					HasSignature = m_InkOverlay.Ink.Strokes.Count > 0;
				}
				else if (value is Bitmap)
				{
					SignaturePictureBox.Image = (Bitmap)value;
					m_SignatureType = ESignReturnObjectType.Image;
					HasSignature = true;
				}
			}
		}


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


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ButtonsPanel = new System.Windows.Forms.Panel();
			this.ClearButton = new Infragistics.Win.Misc.UltraButton();
			this.SignButton = new Infragistics.Win.Misc.UltraButton();
			this.SignaturePictureBox = new Infragistics.Win.UltraWinEditors.UltraPictureBox();
			this.ButtonsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ButtonsPanel
			// 
			this.ButtonsPanel.BackColor = System.Drawing.Color.Transparent;
			this.ButtonsPanel.Controls.Add(this.ClearButton);
			this.ButtonsPanel.Controls.Add(this.SignButton);
			this.ButtonsPanel.Dock = System.Windows.Forms.DockStyle.Right;
			this.ButtonsPanel.Location = new System.Drawing.Point(265, 0);
			this.ButtonsPanel.Name = "ButtonsPanel";
			this.ButtonsPanel.Size = new System.Drawing.Size(70, 90);
			this.ButtonsPanel.TabIndex = 5;
			// 
			// ClearButton
			// 
			this.ClearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ClearButton.Location = new System.Drawing.Point(5, 62);
			this.ClearButton.Name = "ClearButton";
			this.ClearButton.Size = new System.Drawing.Size(60, 23);
			this.ClearButton.TabIndex = 5;
			this.ClearButton.Text = "Clear";
			this.ClearButton.Click += new System.EventHandler(this.ClearButton_Click);
			// 
			// SignButton
			// 
			this.SignButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SignButton.Location = new System.Drawing.Point(5, 5);
			this.SignButton.Name = "SignButton";
			this.SignButton.Size = new System.Drawing.Size(60, 23);
			this.SignButton.TabIndex = 6;
			this.SignButton.Text = "Sign";
			this.SignButton.Click += new System.EventHandler(this.SignButton_Click);
			// 
			// SignaturePictureBox
			// 
			this.SignaturePictureBox.BorderShadowColor = System.Drawing.Color.Empty;
			this.SignaturePictureBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.SignaturePictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SignaturePictureBox.ImageTransparentColor = System.Drawing.Color.White;
			this.SignaturePictureBox.Location = new System.Drawing.Point(0, 0);
			this.SignaturePictureBox.Name = "SignaturePictureBox";
			this.SignaturePictureBox.Size = new System.Drawing.Size(265, 90);
			this.SignaturePictureBox.TabIndex = 4;
			// 
			// ESignControl
			// 
			this.Controls.Add(this.SignaturePictureBox);
			this.Controls.Add(this.ButtonsPanel);
			this.Name = "ESignControl";
			this.Size = new System.Drawing.Size(335, 90);
			this.Load += new System.EventHandler(this.ESignControl_Load);
			this.Resize += new System.EventHandler(this.ESignControl_Resize);
			this.ButtonsPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void SignButton_Click(object sender, System.EventArgs e)
		{
			if (m_SignatureDevice != null)
			{
				// A null result changes nothing, while a payload that does not match its declared
				// type marks the control unsigned.
				IESignReturnObject retobj = m_SignatureDevice.GetSignature();
				if (retobj != null)
				{
					if (retobj.ReturnType == ESignReturnObjectType.Image)
					{
						if (retobj.Signature is System.Drawing.Image)
						{
							SignaturePictureBox.Image = (Image)retobj.Signature;
							HasSignature = true;
							m_SignatureType = ESignReturnObjectType.Image;
						}
						else
							HasSignature = false;
					}
					else if (retobj.ReturnType == ESignReturnObjectType.Ink)
					{
						if (retobj.Signature is byte[])
						{
							m_InkData = new InkData(retobj.Size, (byte[])retobj.Signature);

							SetStrokes();

							HasSignature = true;
							m_SignatureType = ESignReturnObjectType.Ink;
						}
						else
							HasSignature = false;
					}
				}
			}

		}

		private void ClearButton_Click(object sender, System.EventArgs e)
		{
			ClearSignature();
		}

		private void ESignControl_Resize(object sender, System.EventArgs e)
		{
			if (this.Height < m_MinHeight)
				this.Height = m_MinHeight;

			if (this.Width < m_MinWidth)
				this.Width = m_MinWidth;
		}

		private void ESignControl_Load(object sender, System.EventArgs e)
		{
			UpdateInkState();
		}

		private void m_InkOverlay_Stroke(object sender, Microsoft.Ink.InkCollectorStrokeEventArgs e)
		{
			HasSignature = true;
		}

		private void m_InkOverlay_StrokesDeleted(object sender, System.EventArgs e)
		{
			// Only removing the last stroke counts as clearing the signature.
			if (m_InkOverlay.Ink.Strokes.Count == 0)
				HasSignature = false;
		}

		private void ClearSignature()
		{
			if (m_InkOverlay.Ink.Strokes.Count > 0)
				m_InkOverlay.Ink.DeleteStrokes();

			m_InkData = null;
			SignaturePictureBox.Image = null;
			HasSignature = false;
			SignaturePictureBox.Invalidate();
		}

		private void UpdateInkState()
		{
			if ((m_SignatureDevice == null) && (!DesignMode))
			{
				SignButton.Visible = false;
				m_InkOverlay.Enabled = true;
			}
			else
			{
				SignButton.Visible = true;
				m_InkOverlay.Enabled = false;
			}

		}

		/// <summary>
		/// The scale is the box size divided by the recorded size: strokes recorded at 530 by 180
		/// and shown in a 265 by 90 box get 0.5 on both axes. Resetting the view transform first
		/// stops repeated loads from compounding the scale.
		/// </summary>
		private void ScaleStrokesToControlSize(System.Drawing.Size StrokesSize)
		{
			float ratioX = (float)((System.Windows.Forms.Control)SignaturePictureBox).Width / (float)StrokesSize.Width;
			float ratioY = (float)((System.Windows.Forms.Control)SignaturePictureBox).Height / (float)StrokesSize.Height;
			m_InkOverlay.Renderer.SetViewTransform(new System.Drawing.Drawing2D.Matrix());
			m_InkOverlay.Renderer.Scale(ratioX,   ratioY);
		}

		/// <summary>
		/// Set strokes on the overlay.
		/// The strokes will first be scaled to the control size
		/// </summary>
		private void SetStrokes()
		{
			bool inkstate = m_InkOverlay.Enabled;

			// The overlay's Ink can only be replaced while it is disabled, so the overlay is
			// switched off here and restored to its previous state afterwards.
			m_InkOverlay.Enabled = false;
			if ((m_InkData == null) || (m_InkData.Data == null))
			{
				if (m_InkOverlay.Ink.Strokes.Count > 0)
					m_InkOverlay.Ink.DeleteStrokes();
			}
			else
			{
				Microsoft.Ink.Ink ink = new Microsoft.Ink.Ink();
				ink.Load(m_InkData.Data);

				m_InkOverlay.Ink = ink;
				ScaleStrokesToControlSize(m_InkData.Size);

			}
			m_InkOverlay.Enabled = inkstate;
		}

	}

	/// <summary>
	/// Pairs serialized strokes with the size of the control they were drawn on, so that
	/// ESignControl can rescale them when it shows them.
	/// </summary>
	public class InkData
	{
		private byte[] m_Data;
		private System.Drawing.Size m_Size;

		/// <summary>
		/// Constructor for creating InkData from an InkOverlay 
		/// object.  Generally called by ESignControl 
		/// </summary>
		/// <param name="InkOverlay"></param>
		public InkData(Microsoft.Ink.InkOverlay InkOverlay)
		{
			// Saves in Ink Serialized Format, the format that Ink.Load reads back in SetStrokes.
			m_Data = InkOverlay.Ink.Save(PersistenceFormat.InkSerializedFormat, CompressionMode.Default);
			m_Size = InkOverlay.AttachedControl.Size;
		}

		/// <summary>
		/// constructor for cerating inkdata from a controls 
		/// size and byte array containing serialized ink 
		/// strokes
		/// </summary>
		/// <param name="size"></param>
		/// <param name="data"></param>
		public InkData(System.Drawing.Size size, byte[] data)
		{
			m_Data = data;
			m_Size = size;
		}


		public System.Drawing.Size Size
		{
			get{return m_Size;}
			set{m_Size = value;}
		}

		public byte[] Data
		{
		  get{return m_Data;}
		  set{m_Data = value;}
		}
	}
}
