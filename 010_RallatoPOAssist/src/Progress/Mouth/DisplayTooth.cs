/*
 * Holds what is needed to draw one tooth: its position, dentition state, a list of paint entries
 * and a set of condition flags. The mouth code fills it through internal setters and reads it back
 * through the public properties. ClearPaintInfo resets only the paint list and the flags, so
 * position and dentition state survive from one fill to the next.
 */
using System;
using System.Collections;

namespace Rallato.POAssist.Progress.Mouth
{
	public class DisplayTooth : IToothState
	{
		/// <summary>
		/// Fixed when the object is built and never changed afterwards.
		/// </summary>
		private short m_toothPostion;
		private EDentitionState m_eDentitionState;

		/// <summary>
		/// Only PaintInformation items are added, which is what allows PaintCodes to convert the
		/// list to a typed array.
		/// </summary>
		private ArrayList m_paintTypes = new ArrayList();

		private bool m_extracted;
		private bool m_crown;
		private bool m_unerupted;
		private bool m_implant;
		private bool m_impactedMesial;
		private bool m_impactedDistal;
		private bool m_pontic;
		private bool m_retainerCrown;
		private bool m_hidden;
		private bool m_denture;

		internal DisplayTooth(short toothPosition)
		{
			m_toothPostion = toothPosition;
		}
		/// <summary>
		/// Position and dentition state are left as they are.
		/// </summary>
		internal void ClearPaintInfo()
		{
			m_paintTypes.Clear();
			m_extracted = false; m_crown = false; m_unerupted = false; m_implant = false; m_impactedMesial = false;
			m_impactedDistal = false; m_pontic = false; m_retainerCrown = false; m_hidden = false;
			m_denture = false;
		}
		internal void AddPaintInfo(PaintInformation item)
		{
			m_paintTypes.Add(item);
		}
		internal void SetDentitionState(EDentitionState edentitionState)
		{
			m_eDentitionState = edentitionState;
		}
		internal void SetCrown(bool value)
		{
			this.m_crown = value;
		}
		internal void SetDenture(bool value)
		{
			this.m_denture = value;
		}
		internal void SetExtacted(bool value)
		{
			this.m_extracted = value;
		}
		internal void SetUnerupted(bool value)
		{
			this.m_unerupted = value;
		}
		internal void SetImplant(bool value)
		{
			this.m_implant = value;
		}
		internal void SetImpactedMesial(bool value)
		{
			this.m_impactedMesial = value;
		}
		internal void SetImpactedDistal(bool value)
		{
			this.m_impactedDistal = value;
		}
		internal void SetPontic(bool value)
		{
			this.m_pontic = value;
		}
		internal void SetRetainerCrown(bool value)
		{
			this.m_retainerCrown = value;
		}
		internal void SetHidden(bool value)
		{
			this.m_hidden = value;
		}

		public short ToothPosition { get { return this.m_toothPostion; } }
		/// <summary>
		/// Builds a new array on every read, so changing the array does not change the stored list.
		/// </summary>
		public PaintInformation[] PaintCodes { get { return (PaintInformation[])this.m_paintTypes.ToArray(typeof(PaintInformation)); } }
		/// <summary>
		/// Worked out on each read from position and dentition state, so it reflects the latest
		/// SetDentitionState call.
		/// </summary>
		public Rallato.PORep.ERallatoToothNumber PelneroToothNumber { get { return Rallato.POAssist.Progress.Mouth.MouthFilter.RallatoToothNumber(m_toothPostion, m_eDentitionState); } }
		
		public bool Extracted{ get { return this.m_extracted; } }
		public bool Crown { get { return this.m_crown; } }
		public bool Denture { get { return this.m_denture; } }
		public bool Implant{ get { return this.m_implant; } }
		public bool ImpactedMesial{ get { return this.m_impactedMesial; } }
		public bool ImpactedDistal{ get { return this.m_impactedDistal; } }
		public bool Pontic{ get { return this.m_pontic; } }
		public bool RetainerCrown{ get { return this.m_retainerCrown; } }
		public bool Unerupted{ get { return this.m_unerupted; } }
		public EDentitionState DentitionState{ get { return this.m_eDentitionState; } }
		public bool Hidden { get { return this.m_hidden; } }
	}
}
