/*
 * Forwards the graphical chart's navigation calls (zoom, check-box states, legend, print, close)
 * one to one to the injected GraphicalChartView and returns the view's answers unchanged.
 */
using System;
using Rallato.Perio.Common;

namespace Rallato.Perio.GraphicalPerio
{
	/// <summary>Relays the graphical chart's commands (from the voice) to its view.</summary>
	public class GraphicalChartNavigator : ActivatableNavigator, IGraphicalChartNavigator
	{
		private GraphicalChartView _view;

		/// <summary>
		/// Must run before any other member, because every forwarding call dereferences the view.
		/// </summary>
		public void InjectView(GraphicalChartView view)
		{
			_view = view;
		}

		public IntPtr getViewHandle() { return _view.getViewHandle(); }
		public bool IsOptionsVisable() { return _view.IsOptionsVisable(); }
		public void ZoomToQuadrant(MouthQuadrant quadrant) { _view.ZoomToQuadrant(quadrant); }
		public bool ChkBoxShowData() { return _view.ChkBoxShowData(); }
		public bool ChkBoxBleeding() { return _view.ChkBoxBleeding(); }
		public bool ChkBoxSuppuration() { return _view.ChkBoxSuppuration(); }
		public bool ChkBoxGingivalMargin() { return _view.ChkBoxGingivalMargin(); }
		public bool ChkBoxClinicalAttachmentLevel() { return _view.ChkBoxClinicalAttachmentLevel(); }
		public bool ChkBoxMucogingivalJunction() { return _view.ChkBoxMucogingivalJunction(); }
		public bool ChkBoxMobility() { return _view.ChkBoxMobility(); }
		public bool ChkBoxFurcation() { return _view.ChkBoxFurcation(); }
		public bool ChkBoxProbingDepth() { return _view.ChkBoxProbingDepth(); }
		public bool BtnShowLegend() { return _view.BtnShowLegend(); }
		public void BtnPrint() { _view.BtnPrint(); }
		/// <summary>
		/// Maps to the form's own Close, not to a button method on the view.
		/// </summary>
		public void BtnClose() { _view.Close(); }
	}
}
