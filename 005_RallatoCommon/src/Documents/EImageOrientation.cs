/*
 * Byte-backed image orientations. Undefined is the zero default and is distinct from None.
 */
namespace Rallato.Common.Documents {
  public enum EImageOrientation : byte {
    Undefined,
    None,
    Left,
    Right,
    EntireMouth,
    Inner,
    Outer,
    Landscape,
    Mirror,
    Inverted,
    Occlusal
  }
}
