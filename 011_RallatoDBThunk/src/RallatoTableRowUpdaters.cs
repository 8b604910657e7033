/*
 * Declares the handler signatures for the row-updating and row-updated events.
 */
namespace Rallato.DBThunk {
	public delegate void RallatoRowUpdatedEventHandler(object sender, RallatoRowUpdatedEventArgs e);
	public delegate void RallatoRowUpdatingEventHandler(object sender, RallatoRowUpdatingEventArgs e);
}
