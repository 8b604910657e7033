/*
 * Gives typed access to bitmaps stored in the assembly's Resources table. One shared
 * ResourceManager looks each image up by name every time a property is read, and the result is
 * cast to Bitmap.
 */
using System.Drawing;
using System.Resources;

namespace DocumentCenter.Properties
{
	/// <summary>The images of the Resources table.</summary>
	internal static class Resources
	{
		/// <summary>
		/// Bound to the embedded table named after this class's full name. A name with no entry
		/// makes GetObject return null, and the cast passes that null through.
		/// </summary>
		private static readonly ResourceManager m_resources = new ResourceManager("DocumentCenter.Properties.Resources", typeof(Resources).Assembly);

		internal static Bitmap aquire { get { return (Bitmap)m_resources.GetObject("aquire"); } }
		internal static Bitmap delete { get { return (Bitmap)m_resources.GetObject("delete"); } }
		internal static Bitmap docInfo { get { return (Bitmap)m_resources.GetObject("docInfo"); } }
		internal static Bitmap importFile { get { return (Bitmap)m_resources.GetObject("importFile"); } }
		internal static Bitmap pageOrder { get { return (Bitmap)m_resources.GetObject("pageOrder"); } }
		internal static Bitmap pasteStandard { get { return (Bitmap)m_resources.GetObject("pasteStandard"); } }
		internal static Bitmap preview { get { return (Bitmap)m_resources.GetObject("preview"); } }
		internal static Bitmap refresh { get { return (Bitmap)m_resources.GetObject("refresh"); } }
	}
}
