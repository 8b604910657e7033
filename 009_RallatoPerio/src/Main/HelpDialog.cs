using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Rallato.Perio.Common;
using Rallato.Shared.Forms;

namespace Rallato.Perio.Main
{
	/// <summary>
	/// Displays the appropriate help dialog box for a specified command ID.
	/// </summary>

	/**
	@pseudocode
	Help Topic ID				Action
        0							(Help) Launches the Pelnero Perio Chart help file.
        1							(Terms) Launches the Pelnero Dental Terminology help file.
        2							Launches the Windows Help index.
        4							(About) Launches an About dialog box.
	@endpseudocode
	*/
	public class HelpDialog
	{
    /// <summary>
    /// Values are passed unchanged as WinHelp's uCommand, so they must equal the Win32 constants.
    /// Only HELP_INDEX is used.
    /// </summary>
    enum EWinHelpCommand : int
    {
      /// <summary>Display topic in the HELPID parameter.</summary>
      HELP_CONTEXT      = 0x0001,
      /// <summary>Terminate help.</summary>
      HELP_QUIT         = 0x0002,

      /// <summary>Display index.</summary>
      HELP_INDEX        = 0x0003,
      /// <summary>Display help on using help.</summary>
      HELP_HELPONHELP   = 0x0004,
      /// <summary>Set current Index for multi index help</summary>
      HELP_SETINDEX     = 0x0005,
      /// <summary>Display topic for HelpContextId and popup.</summary>
      HELP_CONTEXTPOPUP = 0x0008,
      HELP_FORCEFILE    = 0x0009,

      /// <summary>Display Help for current context. </summary>
      HELP_KEY          = 0x0101,
      /// <summary>Execute a help macro.</summary>
      HELP_COMMAND      = 0x0102,
      HELP_PARTIALKEY   = 0x0105,
      /// <summary>Display keyword list.</summary>
      HELP_MULTIKEY     = 0x0201,
      /// <summary>Set pop-up help window position</summary>
      HELP_SETWINPOS    = 0x0203,

      HELP_CONTEXTMENU  = 0x000a,
      HELP_FINDER       = 0x000b,
      HELP_WM_HELP      = 0x000c,
      HELP_SETPOPUP_POS = 0x000d,

      /// <summary>
      /// HELP_TCARD is a flag combined with another command, not a command by itself.
      /// </summary>
      HELP_TCARD               = 0x8000,
      HELP_TCARD_DATA          = 0x0010,
      HELP_TCARD_OTHER_CALLER  = 0x0011,

      // These are in helpid.h
      IDH_NO_HELP              = 28440,
      IDH_MISSING_CONTEXT      = 28441, // Control doesn't have matching help context
      IDH_GENERIC_HELP_BUTTON	 = 28442, // Child window property (no help available)
      IDH_OK                   = 28443,
      IDH_CANCEL               = 28444,
      IDH_HELP                 = 28445
    }

    /// <summary>
    /// With the default ANSI CharSet, the marshaller binds WinHelpA and passes lpszHelp as ANSI
    /// text.
    /// </summary>
    [DllImport("user32.DLL")]
      private static extern bool WinHelp(IntPtr hWndMain, 
        string lpszHelp, uint uCommand, uint dwData);

    // private command constants
    private const string MainHelp = "perio.chm"; // Main Perio Chart help file
    private const string DTXTERMShelp = "DTXTERMS.chm";   // DTXTERMS.DLL help file

    private Control MainWindow;    //main window
    private EPerioHelpType eType;
    private IntPtr _mwh;

    /// <summary>
    /// constructor for class - requires a main window control
    /// </summary>
    public HelpDialog(IntPtr mainWindowHandle, Control mainWindow, EPerioHelpType helpType) 
    {
      // MainWindow owns the About box and the .chm windows. The raw handle is used only for
      // WinHelp.
      eType = helpType;
      MainWindowHandle = mainWindowHandle;
      MainWindow = mainWindow;
    }
    /// <summary>
    /// Accessors and Mutators (properties) used for Initializing the Dialog
    /// </summary>
    private IntPtr MainWindowHandle
    {
      get { return _mwh; }
      set { _mwh = value; }
    }
    /// <summary>
    /// Depending on the help topic (ID), shows the appropriate help
    /// 
    /// Help Topic ID	Action
    /// 0			    (Help) Launches the Pelnero Perio Chart help file.
    /// 1			    (Terms) Launches the Pelnero Dental Terminology help file.
    /// 2			    Launches the Windows Help index.
    /// 4			    (About) Launches an About dialog box.
    /// </summary>
    public void ShowDialog()
    {
      // Both .chm files open at their table of contents.
      HelpNavigator navigator = HelpNavigator.TableOfContents;
      // Any help type not listed here shows nothing.
      switch (eType)
      {
        case EPerioHelpType.eAboutHelp:
          HelpAboutForm.Launch(MainWindow); // Launch "About" dialog
          break;
        case EPerioHelpType.eMainHelp:  // Help -> Pelnero Perio Chart Help
          Help.ShowHelp(MainWindow, MainHelp, navigator);
          break;
        case EPerioHelpType.eHelpTerms:   // Help -> Pelnero Dental Terminology
          Help.ShowHelp(MainWindow, DTXTERMShelp, navigator);
          break;
        case EPerioHelpType.eHelpTopics:
          // HELP_INDEX takes no data, so dwData is 0.
          WinHelp(MainWindowHandle, "WINHELP.HLP", (uint)EWinHelpCommand.HELP_INDEX, 0);
          break;
      } // end switch
    }
  }
}
