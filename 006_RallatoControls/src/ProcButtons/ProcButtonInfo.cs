using System;
using System.Windows.Forms;
using System.Data;
using System.Runtime.Serialization;
using System.Collections;

using Infragistics.Shared;
using Infragistics.Win.UltraWinToolbars;
using Rallato.Strings;
using Rallato.POAssist;
using Rallato.PORep;
using Rallato.Imaging;

namespace Rallato.Controls.ProcButtons
{
	#region ProcButtonInfo class
	/// <summary>
	/// This is a class used to remember information relative to a procedure code button on a toolbar.
	/// </summary>
	[Serializable()]
	public class ProcButtonInfo : ISerializable
	{
		//
		// The type of button being described.
		//
		private ProcButtonType m_ButtonType;
		//
		// The code on the button itself.
		//
		private string m_Code = "";

		//
		// The type of tooltip.
		//
		private ProcButtonTooltipType m_TooltipType;

		//
		// The custom tooltip text.
		//
		private string m_CustomToolTip = "";

		//
		// The type of button face.
		//
		private ProcButtonFaceType m_FaceType;

		//
		// The index of the image being used in the toolbar's image list.
		//
		private int m_ImageIndex = -1;

		//
		// The name of the font to be used on the button.
		//
		private string m_FontName = "";

		#region Constructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ProcButtonInfo()
		{
		}

		/// <summary>
		/// This constructor creates the procedure button information according to the parameters
		/// passed to this constructor.
		/// </summary>
		/// <param name="ButtonType">The button type, a member of the ProcButtonType enumeration.</param>
		/// <param name="Code">The procedure code on the button's face.</param>
		/// <param name="TooltipType">The tooltip type.</param>
		/// <param name="CustomToolTip">A custom tooltip, if the CustomTTType is passed int he previous
		/// parameter.</param>
		/// <param name="FaceType">The type of the button's face.</param>
		/// <param name="ImageIndex">The image index for image type buttons.</param>
		/// <param name="FontName">The font name for the text type buttons.</param>
		public ProcButtonInfo(ProcButtonType ButtonType, string Code, ProcButtonTooltipType TooltipType, string CustomToolTip, 
			ProcButtonFaceType FaceType, int ImageIndex, string FontName)
		{
			// Strings are stored as given. A null here will later throw in GetObjectData, which
			// reads their Length.
			m_ButtonType = ButtonType;
			m_Code = Code;
			m_TooltipType = TooltipType;
			m_CustomToolTip = CustomToolTip;
			m_FaceType = FaceType;
			m_ImageIndex = ImageIndex;
			m_FontName = FontName;
		}

		/// <summary>
		/// This is the deserialization constructor.
		/// </summary>
		/// <param name="info">The serialization information pointer to be used for de-serialization.</param>
		/// <param name="context">The de-serialization context.</param>
		public ProcButtonInfo(SerializationInfo info, StreamingContext context)
		{
			// Entries are enumerated instead of fetched by name, so any value absent from the
			// stream keeps its field initializer. GetObjectData leaves out empty strings, which
			// therefore come back as "" rather than throwing.
			SerializationEntry se;
			
			IEnumerator I = info.GetEnumerator();

			while (I.MoveNext())
			{
				se = (SerializationEntry)I.Current;

				switch(se.Name)
				{
					// These names must match the keys written in GetObjectData ("TTType",
					// "CustTT", "ImgIndex"). Renaming either side makes stored buttons lose that
					// setting.
					case "ButtonType":
						m_ButtonType = (ProcButtonType)(info.GetValue(se.Name, m_ButtonType.GetType()));
						break;
					case "Code":
						m_Code = (string)(info.GetValue(se.Name, m_Code.GetType()));
						break;
					case "TTType":
						m_TooltipType = (ProcButtonTooltipType)(info.GetValue(se.Name, m_TooltipType.GetType()));
						break;
					case "CustTT":
						m_CustomToolTip = (string)(info.GetValue(se.Name, m_CustomToolTip.GetType()));
						break;
					case "FaceType":
						m_FaceType = (ProcButtonFaceType)(info.GetValue(se.Name, m_FaceType.GetType()));
						break;
					case "ImgIndex":
						m_ImageIndex = (int)(info.GetValue(se.Name, m_ImageIndex.GetType()));
						break;
					case "FontName":
						m_FontName = (string)(info.GetValue(se.Name, m_FontName.GetType()));
						break;
				}
			}
		}
		#endregion

		/// <summary>
		/// A shallow copy is enough because every field is an enum, an int or an immutable string.
		/// </summary>
		public ProcButtonInfo Clone()
		{
			return this.MemberwiseClone() as ProcButtonInfo;
		}

		#region Properties
		public ProcButtonType ButtonType
		{
			get{return m_ButtonType;}
			set{m_ButtonType = value;}
		}

		public string Code
		{
			get{return m_Code;}
			set{m_Code = value;}
		}

		public ProcButtonTooltipType TooltipType
		{
			get{return m_TooltipType;}
			set{m_TooltipType = value;}
		}

		public string CustomToolTip
		{
			get{return m_CustomToolTip;}
			set{m_CustomToolTip = value;}
		}

		public ProcButtonFaceType FaceType
		{
			get{return m_FaceType;}
			set{m_FaceType = value;}
		}

		public int ImageIndex
		{
			get{return m_ImageIndex;}
			set{m_ImageIndex = value;}
		}

		public string FontName
		{
			get{return m_FontName;}
			set{m_FontName = value;}
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Empty strings are omitted. The deserialization constructor restores them from the ""
		/// defaults.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("ButtonType", m_ButtonType, m_ButtonType.GetType());

			if(m_Code.Length > 0)
				info.AddValue("Code", m_Code, m_Code.GetType());

			info.AddValue("TTType", m_TooltipType, m_TooltipType.GetType());

			if(m_CustomToolTip.Length > 0)
				info.AddValue("CustTT", m_CustomToolTip, m_CustomToolTip.GetType());

			info.AddValue("FaceType", m_FaceType, m_FaceType.GetType());

			info.AddValue("ImgIndex", m_ImageIndex, m_ImageIndex.GetType());

			if(m_FontName.Length > 0)
				info.AddValue("FontName", m_FontName, m_FontName.GetType());
		}
		#endregion

		//
		// This method applies this information to a button and its instance properties.
		//
		public void Apply(ButtonTool btn, RallatoImageList images)
		{
			// The tooltip is the custom text or the description of the procedure record for
			// m_Code. If no record is found, the existing tooltip is left as it was. An
			// out-of-range image index leaves the face unchanged. The tag receives this instance
			// itself, so later edits to it are visible through the button.
			if( null == btn )
				return;

			if(m_TooltipType == ProcButtonTooltipType.CustomTTType)
			{
				btn.SharedProps.ToolTipText = this.CustomToolTip;
			}
			else
			{
				ProcedureCodeRecord rec = RallatoSysCache.ProcedureCodes.LookUpByADACode(m_Code);

				if( null != rec )
				{
					btn.SharedProps.ToolTipText = rec.Description;
				}
			}

			if(this.FaceType == ProcButtonFaceType.TextButtonFaceType)
			{
				btn.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
				btn.SharedProps.AppearancesSmall.Appearance.FontData.Name = this.FontName;
			}
			else
			{
				if(this.ImageIndex >= 0 && this.ImageIndex < images.Count)
				{
					btn.SharedProps.AppearancesSmall.Appearance.Image = images[ImageIndex];
					btn.SharedProps.DisplayStyle = ToolDisplayStyle.ImageOnly;
				}
			}

			((SubObjectBase)btn.InstanceProps).Tag = this;
		}
		/// <summary>
		/// Tooltip and face go to Sharedbtn's shared properties, while the tag goes to btn's
		/// instance properties. Nothing is applied unless both are non-null.
		/// </summary>
		public void Apply(ButtonTool Sharedbtn, ButtonTool btn, RallatoImageList images)
		{
			if(( null == btn ) || ( null == Sharedbtn ))
				return;

			if(m_TooltipType == ProcButtonTooltipType.CustomTTType)
			{
				Sharedbtn.SharedProps.ToolTipText = this.CustomToolTip;
			}
			else
			{
				ProcedureCodeRecord rec = RallatoSysCache.ProcedureCodes.LookUpByADACode(m_Code);

				if( null != rec )
				{
					Sharedbtn.SharedProps.ToolTipText = rec.Description;
				}
			}

			if(this.FaceType == ProcButtonFaceType.TextButtonFaceType)
			{
				Sharedbtn.SharedProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
				Sharedbtn.SharedProps.AppearancesSmall.Appearance.FontData.Name = this.FontName;
			}
			else
			{
				if(this.ImageIndex >= 0 && this.ImageIndex < images.Count)
				{
					Sharedbtn.SharedProps.AppearancesSmall.Appearance.Image = images[ImageIndex];
					Sharedbtn.SharedProps.DisplayStyle = ToolDisplayStyle.ImageOnly;
				}
			}

			((SubObjectBase)btn.InstanceProps).Tag = this;
		}
	}
	#endregion
}
