namespace Rallato.Common.Documents {
	/// <summary>
	/// Invalid is 0, so an unset layout reads as invalid.
	/// </summary>
	public enum EDCPrinterPageLayoutSettings {
		Invalid = 0,
		FitToPage,
		OneThirdPage,
		ActualSize
	}
}
