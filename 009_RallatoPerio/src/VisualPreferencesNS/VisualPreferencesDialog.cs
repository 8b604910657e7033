using System.Windows.Forms;
using Rallato.Perio.Common;

namespace Rallato.Perio.VisualPreferencesNS
{
	/// <summary>
	///    Wraps the visual preferences view. This
	///    dialog allows the user to tailor the way the chart is viewed.
	/// </summary>
	public class VisualPreferencesDialog
	{
		// create VisualPreferences Window Dependent on preferences provider.
		public VisualPreferencesDialog(IVisualPreferencesProvider data, IEntrySettingsData esData)
		{
			View = new VisualPreferencesView(data, esData);
		}
		public VisualPreferencesView View
		{
			get
			{
				return _view;
			}
			set
			{
				_view = value;
			}
		}

		/// <summary>
		/// Shows the view modally, so this blocks until the view is closed.
		/// </summary>
		public void ShowDialog()
		{
			View.ShowDialog();
		}

		public void Close()
		{
			View.Close();
		}

		private VisualPreferencesView _view;
	}
}
