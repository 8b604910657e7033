#pragma warning disable 1591

namespace DocumentCenter
{
    using System.ComponentModel;

    public partial class DocCtrForm 
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("ShowEntitySet");
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet2 = new Infragistics.Win.UltraWinToolbars.OptionSet("ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.UltraToolbar DocCtrForm_Toolbars_661375865_Toolbar = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Acquire");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Setup");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.UltraToolbar DocCtrForm_Toolbars_661375865_Toolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Patient Information");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Select Patient...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Medical Alerts");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Alerts");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PatientPicture");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PatientReferral");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoreInfo");
            Infragistics.Win.UltraWinToolbars.LabelTool LabelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("PatientName");
            Infragistics.Win.UltraWinToolbars.UltraToolbar DocCtrForm_Toolbars_661375865_Toolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("AcquireToolbar");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("From Device");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import from File...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste from Clipboard");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import from Patient Picture...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Show Unfiled Documents");
            Infragistics.Win.UltraWinToolbars.UltraToolbar DocCtrForm_Toolbars_661375865_Toolbar3 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("DocumentsToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document(s)...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send Document(s)");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export Document(s)");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Information...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Modify Document Attachments...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Sign Document...");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Modify Image", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Selected Document(s)");
            Infragistics.Win.UltraWinToolbars.UltraToolbar DocCtrForm_Toolbars_661375865_Toolbar4 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ViewToolbar");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Expand List");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Collapse List");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View Single Unit", "ShowEntitySet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Family", "ShowEntitySet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("All", "ShowEntitySet");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Filters");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Show Preview", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Patient...", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Provider", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.UltraToolbar DocCtrForm_Toolbars_661375865_Toolbar5 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Pelnero Modules");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Chart");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Family File");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ledger");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Appointments");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Office Manager");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool27 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BridaTo");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool28 = new Infragistics.Win.UltraWinToolbars.ButtonTool("pelneRolink");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool29 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Quick Letters");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool30 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Quick Labels");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool31 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Continuing Care");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool32 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send Messages");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool33 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Questionaires");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool34 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Prescriptions");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool35 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Office Journal");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool8 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("File");
            Infragistics.Win.Appearance Appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool36 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Select Patient...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool37 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool9 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Print");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool38 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send Document(s)");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool39 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export Document(s)");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool10 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Switch To");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool40 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool11 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool41 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Information...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool42 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Modify Document Attachments...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool43 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Sign Document...");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Modify Image", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool44 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Selected Document(s)");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool12 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("View");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool45 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Expand List");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool46 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Collapse List");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View Single Unit", "ShowEntitySet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Family", "ShowEntitySet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("All", "ShowEntitySet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("List Items without Attachments", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool47 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Filters");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool13 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Show Preview", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool14 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Show Thumbnails in Preview", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool15 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Patient...", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool16 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Provider", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool17 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Employer", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool18 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Referred To...", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool19 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Referred By", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool20 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Dental Insurance...", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool21 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Medical Insurance", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool13 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Toolbars");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool14 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Acquire");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool15 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("From Device");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool48 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import from File...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool49 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste from Clipboard");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool50 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import from Patient Picture...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool51 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Show Unfiled Documents");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool16 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Setup");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool52 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Printer...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool53 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Center Display");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool54 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Types...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool55 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Center Preferences...");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool17 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Help");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool56 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Contents");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool57 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About Pelnero");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool58 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Select Patient...");
            Infragistics.Win.Appearance Appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool59 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance Appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool18 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Print");
            Infragistics.Win.Appearance Appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool60 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document(s)...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool61 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Center List...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool62 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send Document(s)");
            Infragistics.Win.Appearance Appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool63 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Export Document(s)");
            Infragistics.Win.Appearance Appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool19 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Switch To");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool64 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Chart");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool65 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Family File");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool66 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ledger");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool67 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Appointments");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool68 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Office Manager");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool69 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BridaTo");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool70 = new Infragistics.Win.UltraWinToolbars.ButtonTool("pelneRolink");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool71 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Quick Letters");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool72 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Quick Labels");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool73 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Continuing Care");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool74 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send Messages");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool75 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Questionaires");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool76 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Prescriptions");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool77 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Office Journal");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool78 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Alerts");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool79 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PatientPicture");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool80 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PatientReferral");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool81 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Treatment Manager");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool82 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Lab Case Manager");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool83 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Exit");
            Infragistics.Win.Appearance Appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool84 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Information...");
            Infragistics.Win.Appearance Appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool85 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Modify Document Attachments...");
            Infragistics.Win.Appearance Appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool86 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Sign Document...");
            Infragistics.Win.Appearance Appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool87 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Delete Selected Document(s)");
            Infragistics.Win.Appearance Appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool88 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Expand List");
            Infragistics.Win.Appearance Appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool89 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Collapse List");
            Infragistics.Win.Appearance Appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool90 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Filters");
            Infragistics.Win.Appearance Appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool20 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Toolbars");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool22 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Pelnero Modules", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool23 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Patient Information", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool24 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Document", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool25 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Acquiretoolbar", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool26 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Viewtoolbar", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool91 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Customize Toolbars...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool92 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Customize Toolbars...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool93 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import from File...");
            Infragistics.Win.Appearance Appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool94 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Paste from Clipboard");
            Infragistics.Win.Appearance Appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool95 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Import from Patient Picture...");
            Infragistics.Win.Appearance Appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool96 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Printer...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool97 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Center Display");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool98 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Types...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool99 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Center Preferences...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool100 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Contents");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool101 = new Infragistics.Win.UltraWinToolbars.ButtonTool("About Pelnero");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool102 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document(s)...");
            Infragistics.Win.Appearance Appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance35 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool103 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Document Center List...");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool104 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Show Full Screen");
            Infragistics.Win.Appearance Appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance37 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool105 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Medical Alerts");
            Infragistics.Win.Appearance Appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool106 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Patient Alerts");
            Infragistics.Win.Appearance Appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool107 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PatientPicture");
            Infragistics.Win.Appearance Appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool108 = new Infragistics.Win.UltraWinToolbars.ButtonTool("PatientReferral");
            Infragistics.Win.Appearance Appearance44 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance45 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool109 = new Infragistics.Win.UltraWinToolbars.ButtonTool("MoreInfo");
            Infragistics.Win.Appearance Appearance46 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance47 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool110 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Chart");
            Infragistics.Win.Appearance Appearance48 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance49 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool111 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Family File");
            Infragistics.Win.Appearance Appearance50 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance51 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool112 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Ledger");
            Infragistics.Win.Appearance Appearance52 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool113 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Appointments");
            Infragistics.Win.Appearance Appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool114 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Office Manager");
            Infragistics.Win.Appearance Appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool115 = new Infragistics.Win.UltraWinToolbars.ButtonTool("BridaTo");
            Infragistics.Win.Appearance Appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance59 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool116 = new Infragistics.Win.UltraWinToolbars.ButtonTool("pelneRolink");
            Infragistics.Win.Appearance Appearance60 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance61 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool117 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Quick Letters");
            Infragistics.Win.Appearance Appearance62 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance63 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool118 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Quick Labels");
            Infragistics.Win.Appearance Appearance64 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance65 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool119 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Continuing Care");
            Infragistics.Win.Appearance Appearance66 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance67 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool120 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Send Messages");
            Infragistics.Win.Appearance Appearance68 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance69 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool121 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Questionaires");
            Infragistics.Win.Appearance Appearance70 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance71 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool122 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Prescriptions");
            Infragistics.Win.Appearance Appearance72 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance73 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool123 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Office Journal");
            Infragistics.Win.Appearance Appearance74 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance75 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.LabelTool LabelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("PatientName");
            Infragistics.Win.Appearance Appearance76 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance77 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance78 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance79 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool27 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("All", "ShowEntitySet");
            Infragistics.Win.Appearance Appearance80 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance81 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool28 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Show Thumbnails in Preview", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool29 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Provider", "ByEntityCheck");
            Infragistics.Win.Appearance Appearance82 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance83 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool30 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Employer", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool31 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Referred To...", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool32 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Referred By", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool33 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Dental Insurance...", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool34 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Medical Insurance", "ByEntityCheck");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool35 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Pelnero Modules", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool36 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Patient Information", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool37 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Document", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool38 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Acquiretoolbar", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool39 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Viewtoolbar", "");
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool40 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Family", "ShowEntitySet");
            Infragistics.Win.Appearance Appearance84 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance85 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool41 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("View Single Unit", "ShowEntitySet");
            Infragistics.Win.Appearance Appearance86 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance87 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool42 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("By Patient...", "ByEntityCheck");
            Infragistics.Win.Appearance Appearance88 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance89 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool PopupMenuTool21 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("From Device");
            Infragistics.Win.Appearance Appearance90 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance91 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool43 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("List Items without Attachments", "");
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool124 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Show Unfiled Documents");
            Infragistics.Win.Appearance Appearance92 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance93 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool44 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Show Preview", "");
            Infragistics.Win.Appearance Appearance94 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance95 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool StateButtonTool45 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Modify Image", "");
            Infragistics.Win.Appearance Appearance96 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance97 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool125 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Treatment Manager");
            Infragistics.Win.Appearance Appearance98 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance99 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool ButtonTool126 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Lab Case Manager");
            Infragistics.Win.Appearance Appearance100 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance Appearance101 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocCtrForm));
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this._DocCtrForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._DocCtrForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._DocCtrForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._DocCtrForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraStatusBar1 = new Infragistics.Win.UltraWinStatusBar.UltraStatusBar();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.documentTreeControl1 = new Rallato.Document.CommonUtils.Controls.DocumentTreeControl();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.documentViewControl1 = new Rallato.Document.Viewer.DocumentViewControl();
            this.documentNoteBox = new System.Windows.Forms.RichTextBox();
            this.docIOProgressLabel = new System.Windows.Forms.Label();
            this.documentIOprogressBar = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.DockWithinContainer = this;
            this.ultraToolbarsManager1.ImageSizeSmall = new System.Drawing.Size(22, 22);
            this.ultraToolbarsManager1.OptionSets.Add(optionSet1);
            this.ultraToolbarsManager1.OptionSets.Add(optionSet2);
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;
            DocCtrForm_Toolbars_661375865_Toolbar.DockedColumn = 0;
            DocCtrForm_Toolbars_661375865_Toolbar.DockedRow = 0;
            DocCtrForm_Toolbars_661375865_Toolbar.IsMainMenuBar = true;
            DocCtrForm_Toolbars_661375865_Toolbar.Text = "MainMenu";
            DocCtrForm_Toolbars_661375865_Toolbar.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            PopupMenuTool1,
            PopupMenuTool2,
            PopupMenuTool3,
            PopupMenuTool4,
            PopupMenuTool5,
            PopupMenuTool6});
            DocCtrForm_Toolbars_661375865_Toolbar1.DockedColumn = 1;
            DocCtrForm_Toolbars_661375865_Toolbar1.DockedRow = 1;
            DocCtrForm_Toolbars_661375865_Toolbar1.FloatingLocation = new System.Drawing.Point(1268, 837);
            DocCtrForm_Toolbars_661375865_Toolbar1.FloatingSize = new System.Drawing.Size(292, 42);
            DocCtrForm_Toolbars_661375865_Toolbar1.Text = "Patient Information";
            DocCtrForm_Toolbars_661375865_Toolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool1,
            ButtonTool2,
            ButtonTool3,
            ButtonTool4,
            ButtonTool5,
            ButtonTool6,
            LabelTool1});
            DocCtrForm_Toolbars_661375865_Toolbar2.DockedColumn = 0;
            DocCtrForm_Toolbars_661375865_Toolbar2.DockedRow = 2;
            DocCtrForm_Toolbars_661375865_Toolbar2.Text = "AcquireToolbar";
            ButtonTool10.InstanceProps.IsFirstInGroup = true;
            DocCtrForm_Toolbars_661375865_Toolbar2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            PopupMenuTool7,
            ButtonTool7,
            ButtonTool8,
            ButtonTool9,
            ButtonTool10});
            DocCtrForm_Toolbars_661375865_Toolbar3.DockedColumn = 1;
            DocCtrForm_Toolbars_661375865_Toolbar3.DockedRow = 2;
            DocCtrForm_Toolbars_661375865_Toolbar3.FloatingLocation = new System.Drawing.Point(1661, 470);
            DocCtrForm_Toolbars_661375865_Toolbar3.FloatingSize = new System.Drawing.Size(188, 44);
            DocCtrForm_Toolbars_661375865_Toolbar3.Text = "DocumentsToolbar";
            ButtonTool12.InstanceProps.IsFirstInGroup = true;
            ButtonTool15.InstanceProps.IsFirstInGroup = true;
            ButtonTool18.InstanceProps.IsFirstInGroup = true;
            DocCtrForm_Toolbars_661375865_Toolbar3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool11,
            ButtonTool12,
            ButtonTool13,
            ButtonTool14,
            ButtonTool15,
            ButtonTool16,
            ButtonTool17,
            StateButtonTool1,
            ButtonTool18});
            DocCtrForm_Toolbars_661375865_Toolbar4.DockedColumn = 2;
            DocCtrForm_Toolbars_661375865_Toolbar4.DockedRow = 2;
            DocCtrForm_Toolbars_661375865_Toolbar4.FloatingLocation = new System.Drawing.Point(1224, 1110);
            DocCtrForm_Toolbars_661375865_Toolbar4.FloatingSize = new System.Drawing.Size(316, 22);
            DocCtrForm_Toolbars_661375865_Toolbar4.Text = "ViewToolbar";
            StateButtonTool2.Checked = true;
            StateButtonTool2.InstanceProps.IsFirstInGroup = true;
            ButtonTool21.InstanceProps.IsFirstInGroup = true;
            StateButtonTool5.Checked = true;
            StateButtonTool5.InstanceProps.IsFirstInGroup = true;
            StateButtonTool6.InstanceProps.IsFirstInGroup = true;
            StateButtonTool6.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool7.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            DocCtrForm_Toolbars_661375865_Toolbar4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool19,
            ButtonTool20,
            StateButtonTool2,
            StateButtonTool3,
            StateButtonTool4,
            ButtonTool21,
            StateButtonTool5,
            StateButtonTool6,
            StateButtonTool7});
            DocCtrForm_Toolbars_661375865_Toolbar5.DockedColumn = 0;
            DocCtrForm_Toolbars_661375865_Toolbar5.DockedRow = 1;
            DocCtrForm_Toolbars_661375865_Toolbar5.Text = "Pelnero Modules";
            DocCtrForm_Toolbars_661375865_Toolbar5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool22,
            ButtonTool23,
            ButtonTool24,
            ButtonTool25,
            ButtonTool26,
            ButtonTool27,
            ButtonTool28,
            ButtonTool29,
            ButtonTool30,
            ButtonTool31,
            ButtonTool32,
            ButtonTool33,
            ButtonTool34,
            ButtonTool35});
            this.ultraToolbarsManager1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            DocCtrForm_Toolbars_661375865_Toolbar,
            DocCtrForm_Toolbars_661375865_Toolbar1,
            DocCtrForm_Toolbars_661375865_Toolbar2,
            DocCtrForm_Toolbars_661375865_Toolbar3,
            DocCtrForm_Toolbars_661375865_Toolbar4,
            DocCtrForm_Toolbars_661375865_Toolbar5});
            Appearance1.Image = ((object)(resources.GetObject("appearance1.Image")));
            PopupMenuTool8.SharedProps.AppearancesLarge.Appearance = Appearance1;
            PopupMenuTool8.SharedProps.Caption = "&File";
            PopupMenuTool8.SharedProps.Category = "MainMenu";
            PopupMenuTool9.InstanceProps.IsFirstInGroup = true;
            PopupMenuTool10.InstanceProps.IsFirstInGroup = true;
            ButtonTool40.InstanceProps.IsFirstInGroup = true;
            PopupMenuTool8.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool36,
            ButtonTool37,
            PopupMenuTool9,
            ButtonTool38,
            ButtonTool39,
            PopupMenuTool10,
            ButtonTool40});
            PopupMenuTool11.SharedProps.Caption = "&Edit";
            PopupMenuTool11.SharedProps.Category = "MainMenu";
            ButtonTool44.InstanceProps.IsFirstInGroup = true;
            PopupMenuTool11.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool41,
            ButtonTool42,
            ButtonTool43,
            StateButtonTool8,
            ButtonTool44});
            PopupMenuTool12.SharedProps.Caption = "&View";
            PopupMenuTool12.SharedProps.Category = "MainMenu";
            StateButtonTool9.Checked = true;
            StateButtonTool9.InstanceProps.IsFirstInGroup = true;
            StateButtonTool12.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            ButtonTool47.InstanceProps.IsFirstInGroup = true;
            StateButtonTool13.Checked = true;
            StateButtonTool14.Checked = true;
            StateButtonTool14.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool15.InstanceProps.IsFirstInGroup = true;
            StateButtonTool15.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool16.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool17.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool18.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool19.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool20.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool21.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            PopupMenuTool13.InstanceProps.IsFirstInGroup = true;
            PopupMenuTool12.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool45,
            ButtonTool46,
            StateButtonTool9,
            StateButtonTool10,
            StateButtonTool11,
            StateButtonTool12,
            ButtonTool47,
            StateButtonTool13,
            StateButtonTool14,
            StateButtonTool15,
            StateButtonTool16,
            StateButtonTool17,
            StateButtonTool18,
            StateButtonTool19,
            StateButtonTool20,
            StateButtonTool21,
            PopupMenuTool13});
            PopupMenuTool14.SharedProps.Caption = "&Acquire";
            PopupMenuTool14.SharedProps.Category = "MainMenu";
            ButtonTool51.InstanceProps.IsFirstInGroup = true;
            PopupMenuTool14.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            PopupMenuTool15,
            ButtonTool48,
            ButtonTool49,
            ButtonTool50,
            ButtonTool51});
            PopupMenuTool16.SharedProps.Caption = "&Setup";
            PopupMenuTool16.SharedProps.Category = "MainMenu";
            PopupMenuTool16.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool52,
            ButtonTool53,
            ButtonTool54,
            ButtonTool55});
            PopupMenuTool17.SharedProps.Caption = "&Help";
            PopupMenuTool17.SharedProps.Category = "MainMenu";
            ButtonTool57.InstanceProps.IsFirstInGroup = true;
            PopupMenuTool17.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool56,
            ButtonTool57});
            Appearance2.Image = ((object)(resources.GetObject("appearance2.Image")));
            ButtonTool58.SharedProps.AppearancesLarge.Appearance = Appearance2;
            Appearance3.Image = ((object)(resources.GetObject("appearance3.Image")));
            ButtonTool58.SharedProps.AppearancesSmall.Appearance = Appearance3;
            ButtonTool58.SharedProps.Caption = "&Select Patient...";
            ButtonTool58.SharedProps.Category = "FileMenu";
            ButtonTool58.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F2;
            Appearance4.Image = ((object)(resources.GetObject("appearance4.Image")));
            ButtonTool59.SharedProps.AppearancesLarge.Appearance = Appearance4;
            Appearance5.Image = ((object)(resources.GetObject("appearance5.Image")));
            ButtonTool59.SharedProps.AppearancesSmall.Appearance = Appearance5;
            ButtonTool59.SharedProps.Caption = "&Refresh";
            ButtonTool59.SharedProps.Category = "FileMenu";
            ButtonTool59.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F5;
            Appearance6.Image = "RALLATO12_PrinterIcon.png";
            PopupMenuTool18.SharedProps.AppearancesLarge.Appearance = Appearance6;
            Appearance7.Image = "RALLATO12_PrinterIcon.png";
            PopupMenuTool18.SharedProps.AppearancesSmall.Appearance = Appearance7;
            PopupMenuTool18.SharedProps.Caption = "&Print";
            PopupMenuTool18.SharedProps.Category = "FileMenu";
            PopupMenuTool18.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool60,
            ButtonTool61});
            Appearance8.Image = ((object)(resources.GetObject("appearance8.Image")));
            ButtonTool62.SharedProps.AppearancesLarge.Appearance = Appearance8;
            Appearance9.Image = ((object)(resources.GetObject("appearance9.Image")));
            ButtonTool62.SharedProps.AppearancesSmall.Appearance = Appearance9;
            ButtonTool62.SharedProps.Caption = "Se&nd Document(s)";
            ButtonTool62.SharedProps.Category = "FileMenu";
            Appearance10.Image = ((object)(resources.GetObject("appearance10.Image")));
            ButtonTool63.SharedProps.AppearancesLarge.Appearance = Appearance10;
            Appearance11.Image = ((object)(resources.GetObject("appearance11.Image")));
            ButtonTool63.SharedProps.AppearancesSmall.Appearance = Appearance11;
            ButtonTool63.SharedProps.Caption = "&Export Document(s)";
            ButtonTool63.SharedProps.Category = "FileMenu";
            PopupMenuTool19.SharedProps.Caption = "S&witch To";
            PopupMenuTool19.SharedProps.Category = "FileMenu";
            PopupMenuTool19.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            ButtonTool64,
            ButtonTool65,
            ButtonTool66,
            ButtonTool67,
            ButtonTool68,
            ButtonTool69,
            ButtonTool70,
            ButtonTool71,
            ButtonTool72,
            ButtonTool73,
            ButtonTool74,
            ButtonTool75,
            ButtonTool76,
            ButtonTool77,
            ButtonTool78,
            ButtonTool79,
            ButtonTool80,
            ButtonTool81,
            ButtonTool82});
            Appearance12.Image = ((object)(resources.GetObject("appearance12.Image")));
            ButtonTool83.SharedProps.AppearancesLarge.Appearance = Appearance12;
            Appearance13.Image = ((object)(resources.GetObject("appearance13.Image")));
            ButtonTool83.SharedProps.AppearancesSmall.Appearance = Appearance13;
            ButtonTool83.SharedProps.Caption = "E&xit";
            ButtonTool83.SharedProps.Category = "FileMenu";
            Appearance14.Image = ((object)(resources.GetObject("appearance14.Image")));
            ButtonTool84.SharedProps.AppearancesLarge.Appearance = Appearance14;
            Appearance15.Image = ((object)(resources.GetObject("appearance15.Image")));
            ButtonTool84.SharedProps.AppearancesSmall.Appearance = Appearance15;
            ButtonTool84.SharedProps.Caption = "&Document Information...";
            ButtonTool84.SharedProps.Category = "EditMenu";
            ButtonTool84.SharedProps.Enabled = false;
            Appearance16.Image = ((object)(resources.GetObject("appearance16.Image")));
            ButtonTool85.SharedProps.AppearancesLarge.Appearance = Appearance16;
            Appearance17.Image = ((object)(resources.GetObject("appearance17.Image")));
            ButtonTool85.SharedProps.AppearancesSmall.Appearance = Appearance17;
            ButtonTool85.SharedProps.Caption = "&Modify Document Attachments...";
            ButtonTool85.SharedProps.Category = "EditMenu";
            ButtonTool85.SharedProps.Enabled = false;
            Appearance18.Image = ((object)(resources.GetObject("appearance18.Image")));
            ButtonTool86.SharedProps.AppearancesLarge.Appearance = Appearance18;
            Appearance19.Image = ((object)(resources.GetObject("appearance19.Image")));
            ButtonTool86.SharedProps.AppearancesSmall.Appearance = Appearance19;
            ButtonTool86.SharedProps.Caption = "&Sign Document...";
            ButtonTool86.SharedProps.Category = "EditMenu";
            ButtonTool86.SharedProps.Enabled = false;
            Appearance20.Image = ((object)(resources.GetObject("appearance20.Image")));
            ButtonTool87.SharedProps.AppearancesLarge.Appearance = Appearance20;
            Appearance21.Image = ((object)(resources.GetObject("appearance21.Image")));
            ButtonTool87.SharedProps.AppearancesSmall.Appearance = Appearance21;
            ButtonTool87.SharedProps.Caption = "D&elete Selected Document(s)";
            ButtonTool87.SharedProps.Category = "EditMenu";
            ButtonTool87.SharedProps.Enabled = false;
            Appearance22.Image = ((object)(resources.GetObject("appearance22.Image")));
            ButtonTool88.SharedProps.AppearancesLarge.Appearance = Appearance22;
            Appearance23.Image = ((object)(resources.GetObject("appearance23.Image")));
            ButtonTool88.SharedProps.AppearancesSmall.Appearance = Appearance23;
            ButtonTool88.SharedProps.Caption = "E&xpand List";
            ButtonTool88.SharedProps.Category = "View";
            ButtonTool88.SharedProps.CustomizerCaption = "Expand List";
            ButtonTool88.SharedProps.CustomizerDescription = "Expand List";
            Appearance24.Image = ((object)(resources.GetObject("appearance24.Image")));
            ButtonTool89.SharedProps.AppearancesLarge.Appearance = Appearance24;
            Appearance25.Image = ((object)(resources.GetObject("appearance25.Image")));
            ButtonTool89.SharedProps.AppearancesSmall.Appearance = Appearance25;
            ButtonTool89.SharedProps.Caption = "&Collapse List";
            ButtonTool89.SharedProps.Category = "View";
            ButtonTool89.SharedProps.CustomizerCaption = "Collapse List";
            ButtonTool89.SharedProps.CustomizerDescription = "Collapse List";
            Appearance26.Image = ((object)(resources.GetObject("appearance26.Image")));
            ButtonTool90.SharedProps.AppearancesLarge.Appearance = Appearance26;
            Appearance27.Image = ((object)(resources.GetObject("appearance27.Image")));
            ButtonTool90.SharedProps.AppearancesSmall.Appearance = Appearance27;
            ButtonTool90.SharedProps.Caption = "&Filters...";
            ButtonTool90.SharedProps.Category = "View";
            ButtonTool90.SharedProps.CustomizerCaption = "Filters...";
            ButtonTool90.SharedProps.CustomizerDescription = "View Filters";
            PopupMenuTool20.SharedProps.Caption = "&Toolbars";
            PopupMenuTool20.SharedProps.Category = "View";
            StateButtonTool22.Checked = true;
            StateButtonTool22.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool23.Checked = true;
            StateButtonTool23.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool24.Checked = true;
            StateButtonTool24.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool25.Checked = true;
            StateButtonTool25.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool26.Checked = true;
            StateButtonTool26.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            PopupMenuTool20.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            StateButtonTool22,
            StateButtonTool23,
            StateButtonTool24,
            StateButtonTool25,
            StateButtonTool26,
            ButtonTool91});
            ButtonTool92.SharedProps.Caption = "C&ustomize Toolbars...";
            ButtonTool92.SharedProps.Category = "Toolbars";
            ButtonTool92.SharedProps.CustomizerCaption = "Customize Toolbars...";
            ButtonTool92.SharedProps.CustomizerDescription = "Customize Toolbars";
            Appearance28.Image = ((object)(resources.GetObject("appearance28.Image")));
            ButtonTool93.SharedProps.AppearancesLarge.Appearance = Appearance28;
            Appearance29.Image = ((object)(resources.GetObject("appearance29.Image")));
            ButtonTool93.SharedProps.AppearancesSmall.Appearance = Appearance29;
            ButtonTool93.SharedProps.Caption = "Import from &File...";
            ButtonTool93.SharedProps.Category = "AcquireMenu";
            Appearance30.Image = ((object)(resources.GetObject("appearance30.Image")));
            ButtonTool94.SharedProps.AppearancesLarge.Appearance = Appearance30;
            Appearance31.Image = ((object)(resources.GetObject("appearance31.Image")));
            ButtonTool94.SharedProps.AppearancesSmall.Appearance = Appearance31;
            ButtonTool94.SharedProps.Caption = "Paste from &Clipboard";
            ButtonTool94.SharedProps.Category = "AcquireMenu";
            Appearance32.Image = ((object)(resources.GetObject("appearance32.Image")));
            ButtonTool95.SharedProps.AppearancesLarge.Appearance = Appearance32;
            Appearance33.Image = ((object)(resources.GetObject("appearance33.Image")));
            ButtonTool95.SharedProps.AppearancesSmall.Appearance = Appearance33;
            ButtonTool95.SharedProps.Caption = "Import from &Patient Picture...";
            ButtonTool95.SharedProps.Category = "AcquireMenu";
            ButtonTool96.SharedProps.Caption = "&Printer...";
            ButtonTool97.SharedProps.Caption = "Document Center &Display...";
            ButtonTool98.SharedProps.Caption = "Document &Types...";
            ButtonTool98.SharedProps.Category = "SetupMenu";
            ButtonTool99.SharedProps.Caption = "Document Center P&references...";
            ButtonTool99.SharedProps.Category = "SetupMenu";
            ButtonTool100.SharedProps.Caption = "&Contents...";
            ButtonTool100.SharedProps.Category = "HelpMenu";
            ButtonTool100.SharedProps.Shortcut = System.Windows.Forms.Shortcut.F1;
            ButtonTool101.SharedProps.Caption = "&About Pelnero...";
            ButtonTool101.SharedProps.Category = "HelpMenu";
            Appearance34.Image = ((object)(resources.GetObject("appearance34.Image")));
            ButtonTool102.SharedProps.AppearancesLarge.Appearance = Appearance34;
            Appearance35.Image = ((object)(resources.GetObject("appearance35.Image")));
            ButtonTool102.SharedProps.AppearancesSmall.Appearance = Appearance35;
            ButtonTool102.SharedProps.Caption = "&Document(s)...";
            ButtonTool102.SharedProps.Category = "PrintMenu";
            ButtonTool103.SharedProps.Caption = "Document Center &List...";
            ButtonTool103.SharedProps.Category = "PrintMenu";
            Appearance36.Image = ((object)(resources.GetObject("appearance36.Image")));
            ButtonTool104.SharedProps.AppearancesLarge.Appearance = Appearance36;
            Appearance37.Image = ((object)(resources.GetObject("appearance37.Image")));
            ButtonTool104.SharedProps.AppearancesSmall.Appearance = Appearance37;
            ButtonTool104.SharedProps.Caption = "Sho&w Full Screen";
            ButtonTool104.SharedProps.Category = "View";
            ButtonTool104.SharedProps.CustomizerCaption = "Show Full Screen";
            ButtonTool104.SharedProps.CustomizerDescription = "Show Full Screen";
            Appearance38.Image = ((object)(resources.GetObject("appearance38.Image")));
            ButtonTool105.SharedProps.AppearancesLarge.Appearance = Appearance38;
            Appearance39.Image = ((object)(resources.GetObject("appearance39.Image")));
            ButtonTool105.SharedProps.AppearancesSmall.Appearance = Appearance39;
            ButtonTool105.SharedProps.Caption = "Medical Alerts";
            ButtonTool105.SharedProps.Category = "FileMenu";
            ButtonTool105.SharedProps.Enabled = false;
            Appearance40.Image = ((object)(resources.GetObject("appearance40.Image")));
            ButtonTool106.SharedProps.AppearancesLarge.Appearance = Appearance40;
            Appearance41.Image = ((object)(resources.GetObject("appearance41.Image")));
            ButtonTool106.SharedProps.AppearancesSmall.Appearance = Appearance41;
            ButtonTool106.SharedProps.Caption = "Pat&ient Alerts...";
            ButtonTool106.SharedProps.Category = "FileMenu";
            ButtonTool106.SharedProps.Enabled = false;
            Appearance42.Image = ((object)(resources.GetObject("appearance42.Image")));
            ButtonTool107.SharedProps.AppearancesLarge.Appearance = Appearance42;
            Appearance43.Image = ((object)(resources.GetObject("appearance43.Image")));
            ButtonTool107.SharedProps.AppearancesSmall.Appearance = Appearance43;
            ButtonTool107.SharedProps.Caption = "Patient Pict&ure";
            ButtonTool107.SharedProps.Category = "FileMenu";
            ButtonTool107.SharedProps.Enabled = false;
            Appearance44.Image = ((object)(resources.GetObject("appearance44.Image")));
            ButtonTool108.SharedProps.AppearancesLarge.Appearance = Appearance44;
            Appearance45.Image = ((object)(resources.GetObject("appearance45.Image")));
            ButtonTool108.SharedProps.AppearancesSmall.Appearance = Appearance45;
            ButtonTool108.SharedProps.Caption = "Patient &Referrals...";
            ButtonTool108.SharedProps.Category = "FileMenu";
            ButtonTool108.SharedProps.Enabled = false;
            Appearance46.Image = ((object)(resources.GetObject("appearance46.Image")));
            ButtonTool109.SharedProps.AppearancesLarge.Appearance = Appearance46;
            Appearance47.Image = ((object)(resources.GetObject("appearance47.Image")));
            ButtonTool109.SharedProps.AppearancesSmall.Appearance = Appearance47;
            ButtonTool109.SharedProps.Caption = "More Information";
            ButtonTool109.SharedProps.Category = "FileMenu";
            ButtonTool109.SharedProps.Enabled = false;
            Appearance48.Image = ((object)(resources.GetObject("appearance48.Image")));
            ButtonTool110.SharedProps.AppearancesLarge.Appearance = Appearance48;
            Appearance49.Image = ((object)(resources.GetObject("appearance49.Image")));
            ButtonTool110.SharedProps.AppearancesSmall.Appearance = Appearance49;
            ButtonTool110.SharedProps.Caption = "Patient &Chart";
            ButtonTool110.SharedProps.Category = "Pelnero Modules";
            ButtonTool110.SharedProps.CustomizerCaption = "Chart";
            Appearance50.Image = ((object)(resources.GetObject("appearance50.Image")));
            ButtonTool111.SharedProps.AppearancesLarge.Appearance = Appearance50;
            Appearance51.Image = ((object)(resources.GetObject("appearance51.Image")));
            ButtonTool111.SharedProps.AppearancesSmall.Appearance = Appearance51;
            ButtonTool111.SharedProps.Caption = "&Family File";
            ButtonTool111.SharedProps.Category = "Pelnero Modules";
            ButtonTool111.SharedProps.CustomizerCaption = "Family File";
            Appearance52.Image = ((object)(resources.GetObject("appearance52.Image")));
            ButtonTool112.SharedProps.AppearancesLarge.Appearance = Appearance52;
            Appearance53.Image = ((object)(resources.GetObject("appearance53.Image")));
            ButtonTool112.SharedProps.AppearancesSmall.Appearance = Appearance53;
            ButtonTool112.SharedProps.Caption = "&Ledger";
            ButtonTool112.SharedProps.Category = "Pelnero Modules";
            ButtonTool112.SharedProps.CustomizerCaption = "Ledger";
            Appearance54.Image = ((object)(resources.GetObject("appearance54.Image")));
            ButtonTool113.SharedProps.AppearancesLarge.Appearance = Appearance54;
            Appearance55.Image = ((object)(resources.GetObject("appearance55.Image")));
            ButtonTool113.SharedProps.AppearancesSmall.Appearance = Appearance55;
            ButtonTool113.SharedProps.Caption = "&Appointments";
            ButtonTool113.SharedProps.Category = "Pelnero Modules";
            ButtonTool113.SharedProps.CustomizerCaption = "Appointments";
            Appearance56.Image = ((object)(resources.GetObject("appearance56.Image")));
            ButtonTool114.SharedProps.AppearancesLarge.Appearance = Appearance56;
            Appearance57.Image = ((object)(resources.GetObject("appearance57.Image")));
            ButtonTool114.SharedProps.AppearancesSmall.Appearance = Appearance57;
            ButtonTool114.SharedProps.Caption = "&Office Manager";
            ButtonTool114.SharedProps.Category = "Pelnero Modules";
            ButtonTool114.SharedProps.CustomizerCaption = "Office Manager";
            Appearance58.Image = ((object)(resources.GetObject("appearance58.Image")));
            ButtonTool115.SharedProps.AppearancesLarge.Appearance = Appearance58;
            Appearance59.Image = ((object)(resources.GetObject("appearance59.Image")));
            ButtonTool115.SharedProps.AppearancesSmall.Appearance = Appearance59;
            ButtonTool115.SharedProps.Caption = "DX&Web";
            ButtonTool115.SharedProps.Category = "Pelnero Modules";
            ButtonTool115.SharedProps.CustomizerCaption = "BridaTo";
            Appearance60.Image = ((object)(resources.GetObject("appearance60.Image")));
            ButtonTool116.SharedProps.AppearancesLarge.Appearance = Appearance60;
            Appearance61.Image = ((object)(resources.GetObject("appearance61.Image")));
            ButtonTool116.SharedProps.AppearancesSmall.Appearance = Appearance61;
            ButtonTool116.SharedProps.Caption = "dentri&Xlink";
            ButtonTool116.SharedProps.Category = "Pelnero Modules";
            ButtonTool116.SharedProps.CustomizerCaption = "pelneRolink";
            Appearance62.Image = ((object)(resources.GetObject("appearance62.Image")));
            ButtonTool117.SharedProps.AppearancesLarge.Appearance = Appearance62;
            Appearance63.Image = ((object)(resources.GetObject("appearance63.Image")));
            ButtonTool117.SharedProps.AppearancesSmall.Appearance = Appearance63;
            ButtonTool117.SharedProps.Caption = "Quic&k Letters...";
            ButtonTool117.SharedProps.Category = "Pelnero Modules";
            ButtonTool117.SharedProps.CustomizerCaption = "Quick Letters";
            ButtonTool117.SharedProps.Enabled = false;
            Appearance64.Image = ((object)(resources.GetObject("appearance64.Image")));
            ButtonTool118.SharedProps.AppearancesLarge.Appearance = Appearance64;
            Appearance65.Image = ((object)(resources.GetObject("appearance65.Image")));
            ButtonTool118.SharedProps.AppearancesSmall.Appearance = Appearance65;
            ButtonTool118.SharedProps.Caption = "Quick La&bels...";
            ButtonTool118.SharedProps.Category = "Pelnero Modules";
            ButtonTool118.SharedProps.CustomizerCaption = "Quick Labels";
            ButtonTool118.SharedProps.Enabled = false;
            Appearance66.Image = ((object)(resources.GetObject("appearance66.Image")));
            ButtonTool119.SharedProps.AppearancesLarge.Appearance = Appearance66;
            Appearance67.Image = ((object)(resources.GetObject("appearance67.Image")));
            ButtonTool119.SharedProps.AppearancesSmall.Appearance = Appearance67;
            ButtonTool119.SharedProps.Caption = "Co&ntinuing Care";
            ButtonTool119.SharedProps.Category = "Pelnero Modules";
            ButtonTool119.SharedProps.CustomizerCaption = "Continuing Care";
            Appearance68.Image = ((object)(resources.GetObject("appearance68.Image")));
            ButtonTool120.SharedProps.AppearancesLarge.Appearance = Appearance68;
            Appearance69.Image = ((object)(resources.GetObject("appearance69.Image")));
            ButtonTool120.SharedProps.AppearancesSmall.Appearance = Appearance69;
            ButtonTool120.SharedProps.Caption = "Send Messa&ge";
            ButtonTool120.SharedProps.Category = "Pelnero Modules";
            ButtonTool120.SharedProps.CustomizerCaption = "Send Messages";
            Appearance70.Image = ((object)(resources.GetObject("appearance70.Image")));
            ButtonTool121.SharedProps.AppearancesLarge.Appearance = Appearance70;
            Appearance71.Image = ((object)(resources.GetObject("appearance71.Image")));
            ButtonTool121.SharedProps.AppearancesSmall.Appearance = Appearance71;
            ButtonTool121.SharedProps.Caption = "&Questionnaires...";
            ButtonTool121.SharedProps.Category = "Pelnero Modules";
            ButtonTool121.SharedProps.CustomizerCaption = "Questionaires";
            Appearance72.Image = ((object)(resources.GetObject("appearance72.Image")));
            ButtonTool122.SharedProps.AppearancesLarge.Appearance = Appearance72;
            Appearance73.Image = ((object)(resources.GetObject("appearance73.Image")));
            ButtonTool122.SharedProps.AppearancesSmall.Appearance = Appearance73;
            ButtonTool122.SharedProps.Caption = "&Prescriptions...";
            ButtonTool122.SharedProps.Category = "Pelnero Modules";
            ButtonTool122.SharedProps.CustomizerCaption = "Prescriptions";
            Appearance74.Image = ((object)(resources.GetObject("appearance74.Image")));
            ButtonTool123.SharedProps.AppearancesLarge.Appearance = Appearance74;
            Appearance75.Image = ((object)(resources.GetObject("appearance75.Image")));
            ButtonTool123.SharedProps.AppearancesSmall.Appearance = Appearance75;
            ButtonTool123.SharedProps.Caption = "Office &Journal";
            ButtonTool123.SharedProps.Category = "Pelnero Modules";
            ButtonTool123.SharedProps.CustomizerCaption = "Office Journal";
            Appearance76.BackColor = System.Drawing.Color.White;
            Appearance76.ForeColor = System.Drawing.Color.Black;
            Appearance76.TextHAlignAsString = "Left";
            LabelTool2.SharedProps.AppearancesLarge.Appearance = Appearance76;
            Appearance77.BorderColor = System.Drawing.Color.Black;
            LabelTool2.SharedProps.AppearancesLarge.AppearanceOnMenu = Appearance77;
            Appearance78.BackColor = System.Drawing.Color.White;
            Appearance78.ForeColor = System.Drawing.Color.Black;
            Appearance78.TextHAlignAsString = "Left";
            LabelTool2.SharedProps.AppearancesSmall.Appearance = Appearance78;
            Appearance79.BorderColor = System.Drawing.Color.Black;
            LabelTool2.SharedProps.AppearancesSmall.AppearanceOnMenu = Appearance79;
            LabelTool2.SharedProps.Category = "FileMenu";
            LabelTool2.SharedProps.Enabled = false;
            LabelTool2.SharedProps.MaxWidth = 160;
            LabelTool2.SharedProps.MinWidth = 160;
            LabelTool2.SharedProps.Width = 160;
            StateButtonTool27.OptionSetKey = "ShowEntitySet";
            Appearance80.Image = ((object)(resources.GetObject("appearance80.Image")));
            StateButtonTool27.SharedProps.AppearancesLarge.Appearance = Appearance80;
            Appearance81.Image = ((object)(resources.GetObject("appearance81.Image")));
            StateButtonTool27.SharedProps.AppearancesSmall.Appearance = Appearance81;
            StateButtonTool27.SharedProps.Caption = "&By Range";
            StateButtonTool27.SharedProps.Category = "View";
            StateButtonTool27.SharedProps.CustomizerCaption = "All";
            StateButtonTool27.SharedProps.CustomizerDescription = "View All";
            StateButtonTool28.Checked = true;
            StateButtonTool28.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool28.SharedProps.Caption = "Show Thumb&nails in Preview";
            StateButtonTool28.SharedProps.Category = "View";
            StateButtonTool28.SharedProps.CustomizerCaption = "Show Thumbnails in Preview";
            StateButtonTool28.SharedProps.CustomizerDescription = "Show Thumbnails";
            StateButtonTool29.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool29.OptionSetKey = "ByEntityCheck";
            Appearance82.Image = ((object)(resources.GetObject("appearance82.Image")));
            StateButtonTool29.SharedProps.AppearancesLarge.Appearance = Appearance82;
            Appearance83.Image = ((object)(resources.GetObject("appearance83.Image")));
            StateButtonTool29.SharedProps.AppearancesSmall.Appearance = Appearance83;
            StateButtonTool29.SharedProps.Caption = "By Pr&ovider/Staff...";
            StateButtonTool29.SharedProps.Category = "View";
            StateButtonTool29.SharedProps.CustomizerCaption = "By Provider/Staff...";
            StateButtonTool29.SharedProps.CustomizerDescription = "By Provider/Staff";
            StateButtonTool29.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            StateButtonTool30.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool30.OptionSetKey = "ByEntityCheck";
            StateButtonTool30.SharedProps.Caption = "By &Employer...";
            StateButtonTool30.SharedProps.Category = "View";
            StateButtonTool30.SharedProps.CustomizerCaption = "By Employer...";
            StateButtonTool30.SharedProps.CustomizerDescription = "By Employer";
            StateButtonTool31.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool31.OptionSetKey = "ByEntityCheck";
            StateButtonTool31.SharedProps.Caption = "By &Referred To...";
            StateButtonTool31.SharedProps.Category = "View";
            StateButtonTool31.SharedProps.CustomizerCaption = "By Referred TO...";
            StateButtonTool31.SharedProps.CustomizerDescription = "By Referred TO";
            StateButtonTool32.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool32.OptionSetKey = "ByEntityCheck";
            StateButtonTool32.SharedProps.Caption = "By Referred &By...";
            StateButtonTool32.SharedProps.Category = "View";
            StateButtonTool32.SharedProps.CustomizerCaption = "By Referred BY...";
            StateButtonTool32.SharedProps.CustomizerDescription = "By Referred BY";
            StateButtonTool33.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool33.OptionSetKey = "ByEntityCheck";
            StateButtonTool33.SharedProps.Caption = "By &Dental Insurance...";
            StateButtonTool33.SharedProps.Category = "View";
            StateButtonTool33.SharedProps.CustomizerCaption = "By Dental Insurance...";
            StateButtonTool33.SharedProps.CustomizerDescription = "By Dental Insurance";
            StateButtonTool34.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool34.OptionSetKey = "ByEntityCheck";
            StateButtonTool34.SharedProps.Caption = "By Medical &Insurance...";
            StateButtonTool34.SharedProps.Category = "View";
            StateButtonTool34.SharedProps.CustomizerCaption = "By Medical Insurance...";
            StateButtonTool34.SharedProps.CustomizerDescription = "By Medical Insurance";
            StateButtonTool35.Checked = true;
            StateButtonTool35.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool35.SharedProps.Caption = "&Pelnero Modules";
            StateButtonTool35.SharedProps.Category = "Toolbars";
            StateButtonTool35.SharedProps.CustomizerCaption = "Pelnero Modules";
            StateButtonTool35.SharedProps.CustomizerDescription = "Pelnero Modules Toolbar";
            StateButtonTool36.Checked = true;
            StateButtonTool36.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool36.SharedProps.Caption = "&Patient Information";
            StateButtonTool36.SharedProps.Category = "Toolbars";
            StateButtonTool36.SharedProps.CustomizerCaption = "Patient Information";
            StateButtonTool36.SharedProps.CustomizerDescription = "Patient Info Toolbar";
            StateButtonTool37.Checked = true;
            StateButtonTool37.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool37.SharedProps.Caption = "D&ocument";
            StateButtonTool37.SharedProps.Category = "Toolbars";
            StateButtonTool37.SharedProps.CustomizerCaption = "Document Center";
            StateButtonTool37.SharedProps.CustomizerDescription = "Document Center Toolbar";
            StateButtonTool38.Checked = true;
            StateButtonTool38.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool38.SharedProps.Caption = "&Acquire";
            StateButtonTool38.SharedProps.Category = "Toolbars";
            StateButtonTool38.SharedProps.CustomizerCaption = "Acquire";
            StateButtonTool38.SharedProps.CustomizerDescription = "Acquire Toolbar";
            StateButtonTool39.Checked = true;
            StateButtonTool39.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool39.SharedProps.Caption = "&View";
            StateButtonTool39.SharedProps.Category = "Toolbars";
            StateButtonTool39.SharedProps.CustomizerCaption = "View";
            StateButtonTool39.SharedProps.CustomizerDescription = "View Toolbars";
            StateButtonTool40.OptionSetKey = "ShowEntitySet";
            Appearance84.Image = ((object)(resources.GetObject("appearance84.Image")));
            StateButtonTool40.SharedProps.AppearancesLarge.Appearance = Appearance84;
            Appearance85.Image = ((object)(resources.GetObject("appearance85.Image")));
            StateButtonTool40.SharedProps.AppearancesSmall.Appearance = Appearance85;
            StateButtonTool40.SharedProps.Caption = "By Fa&mily";
            StateButtonTool40.SharedProps.Category = "View";
            StateButtonTool40.SharedProps.CustomizerCaption = "Family";
            StateButtonTool40.SharedProps.CustomizerDescription = "View Family";
            StateButtonTool41.Checked = true;
            StateButtonTool41.OptionSetKey = "ShowEntitySet";
            Appearance86.Image = ((object)(resources.GetObject("appearance86.Image")));
            StateButtonTool41.SharedProps.AppearancesLarge.Appearance = Appearance86;
            Appearance87.Image = ((object)(resources.GetObject("appearance87.Image")));
            StateButtonTool41.SharedProps.AppearancesSmall.Appearance = Appearance87;
            StateButtonTool41.SharedProps.Caption = "By &Single";
            StateButtonTool41.SharedProps.Category = "View";
            StateButtonTool42.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool42.OptionSetKey = "ByEntityCheck";
            Appearance88.Image = ((object)(resources.GetObject("appearance88.Image")));
            StateButtonTool42.SharedProps.AppearancesLarge.Appearance = Appearance88;
            Appearance89.Image = ((object)(resources.GetObject("appearance89.Image")));
            StateButtonTool42.SharedProps.AppearancesSmall.Appearance = Appearance89;
            StateButtonTool42.SharedProps.Caption = "By &Patient...";
            StateButtonTool42.SharedProps.Category = "View";
            StateButtonTool42.SharedProps.CustomizerCaption = "By Patient...";
            StateButtonTool42.SharedProps.CustomizerDescription = "By Patient";
            StateButtonTool42.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            PopupMenuTool21.DropDownArrowStyle = Infragistics.Win.UltraWinToolbars.DropDownArrowStyle.Segmented;
            Appearance90.Image = ((object)(resources.GetObject("appearance90.Image")));
            PopupMenuTool21.SharedProps.AppearancesLarge.Appearance = Appearance90;
            Appearance91.Image = ((object)(resources.GetObject("appearance91.Image")));
            PopupMenuTool21.SharedProps.AppearancesSmall.Appearance = Appearance91;
            PopupMenuTool21.SharedProps.Caption = "From &Device";
            PopupMenuTool21.SharedProps.Category = "AcquireMenu";
            StateButtonTool43.MenuDisplayStyle = Infragistics.Win.UltraWinToolbars.StateButtonMenuDisplayStyle.DisplayCheckmark;
            StateButtonTool43.SharedProps.Caption = "List Items without Attachments";
            StateButtonTool43.SharedProps.Category = "View";
            StateButtonTool43.SharedProps.CustomizerCaption = "List Items without Attachments";
            Appearance92.Image = ((object)(resources.GetObject("appearance92.Image")));
            ButtonTool124.SharedProps.AppearancesLarge.Appearance = Appearance92;
            Appearance93.Image = ((object)(resources.GetObject("appearance93.Image")));
            ButtonTool124.SharedProps.AppearancesSmall.Appearance = Appearance93;
            ButtonTool124.SharedProps.Caption = "&Unfiled Documents...";
            ButtonTool124.SharedProps.Category = "AcquireMenu";
            ButtonTool124.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            StateButtonTool44.Checked = true;
            Appearance94.Image = ((object)(resources.GetObject("appearance94.Image")));
            StateButtonTool44.SharedProps.AppearancesLarge.Appearance = Appearance94;
            Appearance95.Image = ((object)(resources.GetObject("appearance95.Image")));
            StateButtonTool44.SharedProps.AppearancesSmall.Appearance = Appearance95;
            StateButtonTool44.SharedProps.Caption = "Show Pre&view";
            StateButtonTool44.SharedProps.Category = "View";
            StateButtonTool44.SharedProps.CustomizerCaption = "Show Preview";
            StateButtonTool44.SharedProps.CustomizerDescription = "Show Preview";
            Appearance96.Image = ((object)(resources.GetObject("appearance96.Image")));
            StateButtonTool45.SharedProps.AppearancesLarge.Appearance = Appearance96;
            Appearance97.Image = ((object)(resources.GetObject("appearance97.Image")));
            StateButtonTool45.SharedProps.AppearancesSmall.Appearance = Appearance97;
            StateButtonTool45.SharedProps.Caption = "M&odify Document";
            StateButtonTool45.SharedProps.Category = "EditMenu";
            StateButtonTool45.SharedProps.Enabled = false;
            Appearance98.Image = ((object)(resources.GetObject("appearance98.Image")));
            ButtonTool125.SharedProps.AppearancesLarge.Appearance = Appearance98;
            Appearance99.Image = ((object)(resources.GetObject("appearance99.Image")));
            ButtonTool125.SharedProps.AppearancesSmall.Appearance = Appearance99;
            ButtonTool125.SharedProps.Caption = "&Treatment Manager";
            ButtonTool125.SharedProps.Category = "FileMenu";
            Appearance100.Image = ((object)(resources.GetObject("appearance100.Image")));
            ButtonTool126.SharedProps.AppearancesLarge.Appearance = Appearance100;
            Appearance101.Image = ((object)(resources.GetObject("appearance101.Image")));
            ButtonTool126.SharedProps.AppearancesSmall.Appearance = Appearance101;
            ButtonTool126.SharedProps.Caption = "Lab Ca&se Manager";
            ButtonTool126.SharedProps.Category = "FileMenu";
            this.ultraToolbarsManager1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            PopupMenuTool8,
            PopupMenuTool11,
            PopupMenuTool12,
            PopupMenuTool14,
            PopupMenuTool16,
            PopupMenuTool17,
            ButtonTool58,
            ButtonTool59,
            PopupMenuTool18,
            ButtonTool62,
            ButtonTool63,
            PopupMenuTool19,
            ButtonTool83,
            ButtonTool84,
            ButtonTool85,
            ButtonTool86,
            ButtonTool87,
            ButtonTool88,
            ButtonTool89,
            ButtonTool90,
            PopupMenuTool20,
            ButtonTool92,
            ButtonTool93,
            ButtonTool94,
            ButtonTool95,
            ButtonTool96,
            ButtonTool97,
            ButtonTool98,
            ButtonTool99,
            ButtonTool100,
            ButtonTool101,
            ButtonTool102,
            ButtonTool103,
            ButtonTool104,
            ButtonTool105,
            ButtonTool106,
            ButtonTool107,
            ButtonTool108,
            ButtonTool109,
            ButtonTool110,
            ButtonTool111,
            ButtonTool112,
            ButtonTool113,
            ButtonTool114,
            ButtonTool115,
            ButtonTool116,
            ButtonTool117,
            ButtonTool118,
            ButtonTool119,
            ButtonTool120,
            ButtonTool121,
            ButtonTool122,
            ButtonTool123,
            LabelTool2,
            StateButtonTool27,
            StateButtonTool28,
            StateButtonTool29,
            StateButtonTool30,
            StateButtonTool31,
            StateButtonTool32,
            StateButtonTool33,
            StateButtonTool34,
            StateButtonTool35,
            StateButtonTool36,
            StateButtonTool37,
            StateButtonTool38,
            StateButtonTool39,
            StateButtonTool40,
            StateButtonTool41,
            StateButtonTool42,
            PopupMenuTool21,
            StateButtonTool43,
            ButtonTool124,
            StateButtonTool44,
            StateButtonTool45,
            ButtonTool125,
            ButtonTool126});
            this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ToolbarManager_ToolClick);
            // 
            // _DocCtrForm_Toolbars_Dock_Area_Left
            // 
            this._DocCtrForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DocCtrForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(167)))));
            this._DocCtrForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._DocCtrForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DocCtrForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 86);
            this._DocCtrForm_Toolbars_Dock_Area_Left.Margin = new System.Windows.Forms.Padding(2);
            this._DocCtrForm_Toolbars_Dock_Area_Left.Name = "_DocCtrForm_Toolbars_Dock_Area_Left";
            this._DocCtrForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 392);
            this._DocCtrForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _DocCtrForm_Toolbars_Dock_Area_Right
            // 
            this._DocCtrForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DocCtrForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(167)))));
            this._DocCtrForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._DocCtrForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DocCtrForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(770, 86);
            this._DocCtrForm_Toolbars_Dock_Area_Right.Margin = new System.Windows.Forms.Padding(2);
            this._DocCtrForm_Toolbars_Dock_Area_Right.Name = "_DocCtrForm_Toolbars_Dock_Area_Right";
            this._DocCtrForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 392);
            this._DocCtrForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _DocCtrForm_Toolbars_Dock_Area_Top
            // 
            this._DocCtrForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DocCtrForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(167)))));
            this._DocCtrForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._DocCtrForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DocCtrForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._DocCtrForm_Toolbars_Dock_Area_Top.Margin = new System.Windows.Forms.Padding(2);
            this._DocCtrForm_Toolbars_Dock_Area_Top.Name = "_DocCtrForm_Toolbars_Dock_Area_Top";
            this._DocCtrForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(770, 86);
            this._DocCtrForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // _DocCtrForm_Toolbars_Dock_Area_Bottom
            // 
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(217)))), ((int)(((byte)(167)))));
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 478);
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.Margin = new System.Windows.Forms.Padding(2);
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.Name = "_DocCtrForm_Toolbars_Dock_Area_Bottom";
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(770, 0);
            this._DocCtrForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
            // 
            // ultraStatusBar1
            // 
            this.ultraStatusBar1.Location = new System.Drawing.Point(0, 478);
            this.ultraStatusBar1.Margin = new System.Windows.Forms.Padding(2);
            this.ultraStatusBar1.Name = "ultraStatusBar1";
            this.ultraStatusBar1.Size = new System.Drawing.Size(770, 19);
            this.ultraStatusBar1.TabIndex = 5;
            this.ultraStatusBar1.Text = "ultraStatusBar1";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 86);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.documentTreeControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(770, 392);
            this.splitContainer1.SplitterDistance = 249;
            this.splitContainer1.TabIndex = 11;
            // 
            // documentTreeControl1
            // 
            this.documentTreeControl1.AllowDrop = true;
            this.documentTreeControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentTreeControl1.DocumentFilter = null;
            this.documentTreeControl1.Location = new System.Drawing.Point(0, 0);
            this.documentTreeControl1.Margin = new System.Windows.Forms.Padding(4);
            this.documentTreeControl1.Name = "documentTreeControl1";
            this.documentTreeControl1.Size = new System.Drawing.Size(249, 392);
            this.documentTreeControl1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.documentViewControl1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.documentNoteBox);
            this.splitContainer2.Panel2Collapsed = true;
            this.splitContainer2.Size = new System.Drawing.Size(517, 392);
            this.splitContainer2.SplitterDistance = 303;
            this.splitContainer2.TabIndex = 0;
            // 
            // documentViewControl1
            // 
            this.documentViewControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentViewControl1.Document = null;
            this.documentViewControl1.EditModeEnabled = false;
            this.documentViewControl1.Location = new System.Drawing.Point(0, 0);
            this.documentViewControl1.Name = "documentViewControl1";
            this.documentViewControl1.ShowPagesBar = true;
            this.documentViewControl1.Size = new System.Drawing.Size(517, 392);
            this.documentViewControl1.TabIndex = 0;
            this.documentViewControl1.ZoomPercent = 100;
            this.documentViewControl1.ZoomState = Rallato.Common.ReportViewControl.EZoomOptions.FitFull;
            // 
            // documentNoteBox
            // 
            this.documentNoteBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentNoteBox.Location = new System.Drawing.Point(0, 0);
            this.documentNoteBox.Name = "documentNoteBox";
            this.documentNoteBox.ReadOnly = true;
            this.documentNoteBox.Size = new System.Drawing.Size(150, 46);
            this.documentNoteBox.TabIndex = 0;
            this.documentNoteBox.Text = "";
            // 
            // docIOProgressLabel
            // 
            this.docIOProgressLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.docIOProgressLabel.Location = new System.Drawing.Point(514, 481);
            this.docIOProgressLabel.Name = "docIOProgressLabel";
            this.docIOProgressLabel.Size = new System.Drawing.Size(138, 16);
            this.docIOProgressLabel.TabIndex = 16;
            this.docIOProgressLabel.Text = "loading";
            this.docIOProgressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.docIOProgressLabel.Visible = false;
            // 
            // documentIOprogressBar
            // 
            this.documentIOprogressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.documentIOprogressBar.Location = new System.Drawing.Point(658, 482);
            this.documentIOprogressBar.Name = "documentIOprogressBar";
            this.documentIOprogressBar.Size = new System.Drawing.Size(100, 13);
            this.documentIOprogressBar.TabIndex = 17;
            this.documentIOprogressBar.Visible = false;
            // 
            // DocCtrForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(770, 497);
            this.Controls.Add(this.docIOProgressLabel);
            this.Controls.Add(this.documentIOprogressBar);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this._DocCtrForm_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._DocCtrForm_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._DocCtrForm_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._DocCtrForm_Toolbars_Dock_Area_Bottom);
            this.Controls.Add(this.ultraStatusBar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(200, 299);
            this.Name = "DocCtrForm";
            this.Text = "Pelnero Document Center";
            this.Load += new System.EventHandler(this.DocCtrForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DocCtrForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DocCtrForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
