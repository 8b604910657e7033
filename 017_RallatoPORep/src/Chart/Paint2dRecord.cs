using System;
using Rallato.Persist;
using Rallato.Persist.Core;

namespace Rallato.PORep.Chart
{
	/// <summary>
	/// The 2D paint commands that draw a treatment on a tooth image: a paint type on a tooth image,
	/// for a set of surfaces. PaintId is 0 when there is none.
	/// </summary>
	[TableMapping("Paint2d_dat")]
	public class Paint2dRecord : Persistent
	{
		private short m_toothImageId;
		private short m_paintType;
		private short m_surfFlags;
		private int m_paintId;
		private short m_cmdCount;
		private int m_dataSize;
		private byte[] m_data;

		public Paint2dRecord()
		{
		}

		public Paint2dRecord(short toothImageId, short paintType, short surfFlags)
		{
			Load(new object[] { toothImageId, paintType, surfFlags });
		}

		[KeyColumn]
		[ColumnMapping("ToothImageId")]
		public short ToothImageId
		{
			get { return m_toothImageId; }
			set
			{
				if (m_toothImageId != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_toothImageId = value;
				}
			}
		}

		[KeyColumn]
		[ColumnMapping("PaintType")]
		public short PaintType
		{
			get { return m_paintType; }
			set
			{
				if (m_paintType != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_paintType = value;
				}
			}
		}

		[KeyColumn]
		[ColumnMapping("SurfFlags")]
		public short SurfFlags
		{
			get { return m_surfFlags; }
			set
			{
				if (m_surfFlags != value)
				{
					KeyValueChanged = true;
					Dirty = true;
					m_surfFlags = value;
				}
			}
		}

		[ColumnMapping("PaintId")]
		public int PaintId
		{
			get { return m_paintId; }
			set
			{
				if (m_paintId != value)
				{
					Dirty = true;
					m_paintId = value;
				}
			}
		}

		[ColumnMapping("CmdCount")]
		public short CmdCount
		{
			get { return m_cmdCount; }
			set
			{
				if (m_cmdCount != value)
				{
					Dirty = true;
					m_cmdCount = value;
				}
			}
		}

		[ColumnMapping("DataSize")]
		public int DataSize
		{
			get { return m_dataSize; }
			set
			{
				if (m_dataSize != value)
				{
					Dirty = true;
					m_dataSize = value;
				}
			}
		}

		[ColumnMapping("Data")]
		public byte[] Data
		{
			get { return m_data; }
			set
			{
				if (m_data != value)
				{
					Dirty = true;
					m_data = value;
				}
			}
		}
	}

	/// <summary>The kinds of command in a paint record's data.</summary>
	public enum PaintCommandType
	{
		Polygon = 1,
		PolyLine,
		Circle,
		Color
	}

	/// <summary>The surfaces a paint record covers; CROWN is the whole crown.</summary>
	[System.Flags]
	public enum Paint2DSurfMaskFlags
	{
		None = 0,
		CROWN = 0x4000
	}
}
