// Stand-in for Infragistics.Shared (NetAdvantage for WinForms): the SubObjectBase base class with its Tag.
using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Base of the small property objects (a tool's SharedProps and InstanceProps) that carry a
	/// free Tag for the caller.
	/// </summary>
	public abstract class SubObjectBase
	{
		private object m_tag;

		public object Tag
		{
			get
			{
				return m_tag;
			}
			set
			{
				m_tag = value;
				OnSubObjectChanged();
			}
		}

		/// <summary>
		/// Called after a property of this object changed, so that its owner can redraw.
		/// </summary>
		internal virtual void OnSubObjectChanged()
		{
		}
	}
}
