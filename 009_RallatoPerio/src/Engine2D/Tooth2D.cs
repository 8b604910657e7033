/*
 * A concrete 2D tooth whose constructor and DrawTooth override both pass straight through to the
 * PerioTooth2D base class.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Rallato.Perio.Common;

namespace Rallato.Perio.Engine2D
{
	/// <summary>
	/// Summary description for Tooth2D.
	/// </summary>
	

	internal class Tooth2D : Rallato.Perio.Engine2D.PerioTooth2D
	{
		public Tooth2D(short ToothWindowID) : base (ToothWindowID)
		{
		}

		public override void DrawTooth(Graphics WindowGraphics, bool virtualDraw, UIToothNumberingSystem toothNumSystem, IGraphPreferences prefs) 
		{
			// The arguments are reordered into DrawTooth2's order: preferences, numbering system,
			// virtual flag, then graphics.
			DrawTooth2(prefs, toothNumSystem, virtualDraw, WindowGraphics);
		}


	}
}
