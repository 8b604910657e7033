/*
 * Image stack events numbered from zero, with -1 as Invalid.
 */
namespace Rallato.Common.Documents {
	public enum EImageStack {
	  Invalid = -1,
	  ImagePushed = 0,
	  ImagePoped,
	  StackCleared,
	  ImageChanged,
	  OriginalImageSet
	};
}
