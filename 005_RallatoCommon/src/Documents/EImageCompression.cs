/*
 * Compression levels valued from 50 to 100, with -1 as Invalid. Lossless and NOT_YET_INITIALIZED
 * are aliases.
 */
namespace Rallato.Common.Documents {
	public enum EImageCompression {
	  Invalid = -1,
	  PrefectQuality = 100,
	  NearPerfectQuality = 90,
	  HighCompression = 70,
	  MaximumCompression = 50,

	  NOT_YET_INITIALIZED = Invalid,
	  Lossless = PrefectQuality
	};
}
