// Stand-in for the enums of the VintaSoft TWAIN library (a scanner device), with the members its callers name.
namespace VintaSoft.Twain
{
	public enum PixelType { Gray, RGB }

	public enum ErrorCode { NONE }

	public enum FileFormat { BMP, PNG, JPEG, TIFF }

	public enum TiffCompression { NONE }

	/// <summary>Colour of the border that deskewing fills in.</summary>
	public enum BorderColor { White, Black }

	/// <summary>Whether a data source is open; the default value means it is closed.</summary>
	public enum DataSourceState { Closed, Open }
}
