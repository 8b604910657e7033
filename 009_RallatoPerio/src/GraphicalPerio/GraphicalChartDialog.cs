/*
 * Builds the graphical perio chart by wiring a navigator, a view and an optional voice handler
 * together, then shows the view on request.
 */
using Rallato.Perio.Common;
using Rallato.Perio.Trails;
using BRIVINO.Interfaces.Voice;
using Rallato.Perio.PerioClasses;

namespace Rallato.Perio.GraphicalPerio
{
	public class GraphicalChartDialog
	{
		GraphicalChartView view;
        public GraphicalChartDialog(IGraphicalPerioData data, IVoiceProvider voiceProvider, IPrintFacade printer, 
			PerioToothImages images, IEntrySettingsData esData)
        {

            // One navigator is shared by the view and the voice handler; it receives the view
            // last, once the view holds all its dependencies.
            IGraphicalChartNavigator nav = new GraphicalChartNavigator();
			bool doDebug = false;
            IAppSettings settings = null;
            // The view is created with null settings and debug turned off.
            view = new GraphicalChartView(settings, doDebug);
            view.InjectNavigator(nav);
            view.InjectGraphicalPerioData(data);
            view.InjectPrintFacade(printer);
			view.InjectImages(images);
			view.InjectEntrySettingsData(esData);
            // Voice support is set up only when a provider is given.
            if(voiceProvider != null)
            {
                GraphicalChartVoice voice = new GraphicalChartVoice();
                voice.InjectNavigator(nav);
                voice.InjectVoiceSend(voiceProvider);
            }
            // navigator gets a handle to the view
            nav.InjectView(view);
        }
        public void ShowDialog()
        {
            view.Show();
        }
	}
}
