// Stand-in for Microsoft.Ink (Tablet PC SDK): Ink holds strokes, saves and loads them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Microsoft.Ink
{
	public enum PersistenceFormat { InkSerializedFormat }

	public enum CompressionMode { Default }

	/// <summary>One pen stroke: the points it passed through, in ink space.</summary>
	public class Stroke
	{
		internal readonly Point[] Points;

		internal Stroke(Point[] points)
		{
			Points = points;
		}
	}

	public class Strokes : List<Stroke>
	{
	}

	/// <summary>
	/// Strokes with their serialized form: the stroke count, then for each stroke its point count
	/// and points, as little-endian 32-bit integers.
	/// </summary>
	public class Ink
	{
		private readonly Strokes m_strokes = new Strokes();

		internal event EventHandler Changed;

		internal Stroke AddStroke(Point[] points)
		{
			Stroke stroke = new Stroke(points);
			m_strokes.Add(stroke);
			return stroke;
		}

		public void DeleteStrokes()
		{
			m_strokes.Clear();
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		public Strokes Strokes
		{
			get { return m_strokes; }
		}

		public byte[] Save(PersistenceFormat format, CompressionMode compression)
		{
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write(m_strokes.Count);
			foreach (Stroke stroke in m_strokes)
			{
				writer.Write(stroke.Points.Length);
				foreach (Point p in stroke.Points)
				{
					writer.Write(p.X);
					writer.Write(p.Y);
				}
			}
			writer.Flush();
			return stream.ToArray();
		}

		public void Load(byte[] data)
		{
			if (m_strokes.Count > 0)
				throw new InvalidOperationException("Ink can only be loaded into an empty Ink object.");
			BinaryReader reader = new BinaryReader(new MemoryStream(data));
			int strokeCount = reader.ReadInt32();
			for (int s = 0; s < strokeCount; s++)
			{
				Point[] points = new Point[reader.ReadInt32()];
				for (int i = 0; i < points.Length; i++)
					points[i] = new Point(reader.ReadInt32(), reader.ReadInt32());
				m_strokes.Add(new Stroke(points));
			}
		}
	}
}
