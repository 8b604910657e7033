/*
 * Print layout choices. Fit2Page and DC_PRINTER_PAGE_MAXIMIZE_BY_ENLARGING alias FitToPage, and
 * PagesPerSheetThree aliases OneThirdPage.
 */
namespace Rallato.Common.Documents {
	public enum EDCPrinterPageLayoutSettings {
		Invalid = 0,
		FitToPage,
		OneThirdPage,
		ActualSize,
		Landscape,
		DC_PRINTER_PAGE_MAXIMIZE_AND_REMOVE_WHITESPACE,
		Fit2Page = FitToPage,
		PagesPerSheetThree = OneThirdPage,
		DC_PRINTER_PAGE_MAXIMIZE_BY_ENLARGING = FitToPage
	}
}
