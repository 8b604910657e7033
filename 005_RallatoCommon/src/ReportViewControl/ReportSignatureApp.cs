/*
 * Defines the report preview contract. An IPreviewableDoc takes XML text through AddReportData,
 * has ProcessReport, and exposes an IRptViewControl. That control wraps a WinForms Control with
 * paging, zoom and print commands. It raises OnDocumentStateChanged with an EDocLoadState through
 * the DocumentStateChanged delegate.
 */
using System;
using System.Windows.Forms;

namespace Rallato.Common.ReportViewControl
{
    public enum EZoomOptions
    {
        /// <summary>
        /// Error is zero, so a default-initialized value reads as Error rather than as a zoom mode.
        /// </summary>
        Error = 0,
        ZoomPercent,
        ZoomFullPage,
        ZoomPageWidth,
        /// <summary>
        /// An alias of ZoomFullPage, not a separate option.
        /// </summary>
        FitFull = ZoomFullPage
    }

    public enum EDocLoadState
    {
        /// <summary>
        /// Also zero, so an unset load state reads as Error.
        /// </summary>
        Error = 0,
        Loading,
        Abort,
        Completed,
        PrintingCompleted,
        PrintingCanceled
    }

    public interface IRptViewControl
    {
        Control ViewControl { get; set;}
        void FirstPage();
        void PreviousPage();
        void NextPage();
        void LastPage();
        void GotoPageN(int newPageNumber);
        void Print();
        void PrintWithoutView();
        EDocLoadState GetDocumentState();

        bool DocumentPrinted { get;}
        int NumberOfPages { get;}
        int CurrentPage { get;}
        int ZoomPercent { get; set;}
        EZoomOptions ZoomState { get; set;}

        event DocumentStateChanged OnDocumentStateChanged;
    }

    public interface IPreviewableDoc : IDisposable
    {
        IRptViewControl PreviewControl {get;set;}
        void AddReportData(string xmlText);
        void ProcessReport();
    }

    public delegate void DocumentStateChanged(EDocLoadState newState);
}
