/*
 * Signature storage kinds, ink strokes or bitmap; the other names are aliases.
 */
namespace Rallato.Common {
  public enum ESignatureDataType {
    Undefined = 0,
    InkStrokes,
    Bitmap,
    None = Undefined,
    Wacom = InkStrokes,
    Ink = InkStrokes,
    GIF = Bitmap,
    Signature = Bitmap
  }
}
