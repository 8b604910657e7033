/*
 * Builds an exam comparison window by wiring a new view and navigator to each other and to the
 * given data, printer, tooth images and entry settings, and adds a voice handler only when a voice
 * provider is passed; callers then show, reach and close that window through this wrapper.
 */
using System.Windows.Forms;
using BRIVINO.Interfaces.Voice;
using Rallato.Perio.Common;
using Rallato.Customizer;

namespace Rallato.Perio.ExamComparison
{
	public class ExamComparisonDialog 
	{
    
    ExamComparisonView view = null;
    ExamComparisonNavigator navigator = null;
    IExamComparisonData _data = null;
    
    
    public ExamComparisonDialog( IExamComparisonData data, 
      BRIVINO.Interfaces.Voice.IVoiceProvider _voiceProvider, 
      IPrintFacade printer, 
      Rallato.Perio.PerioClasses.PerioToothImages images, IEntrySettingsData edata  ) {
      _data = data;
      // The provider is stored on the data even when it is null, before any view is built.
      _data.VoiceProvider = _voiceProvider;
     
      view = new ExamComparisonView( data );
      navigator = new ExamComparisonNavigator();
      
      view.InjectExamComparisonData( data );
      view.InjectNavigator( navigator );
      // View and navigator end up holding references to each other.
      navigator.InjectView( view );
      
      // These preferences come from the data; a later InjectVisualPreferences call replaces them.
      view.InjectVisualPreferences( data.GetVisualPreferencesProvider() );
      
      view.InjectPrintFacade( printer );
      view.InjectImages( images );
      view.InjectEntrySettingsData( edata );

      //hook-in voice processor when voice support is available.
      if( _voiceProvider != null ) {
        ExamComparisonVoice vox = new ExamComparisonVoice();
        vox.InjectVoiceSend( _voiceProvider );
        vox.InjectNavigator( navigator );
        // Without a voice provider this branch is skipped, so the navigator is never given a voice
        // handler.
        navigator.InjectVoice( vox );
      }
    }


    public void ShowDialog( ) {
      view.Show();
    }


    public void InjectVisualPreferences( IVisualPreferences vp ) {
      // The cast throws InvalidCastException when vp does not also implement
      // IVisualPreferencesProvider.
      view.InjectVisualPreferences( (IVisualPreferencesProvider)vp );
    }

    public IExamComparisonView View {
      get { return view; }
    }

    public ExamComparisonNavigator Navigator {
      get { return navigator; }
    }

    public void Close() {
      view.Close();
    }

	  
  };



}
