/*
 * Tags the record an electronic attachment belongs to, a claim or a lab case, with zero meaning
 * Undefined.
 */
namespace Rallato.Common.Claims
{
  public enum ElectronicAttachmentSource
  {
    Undefined = 0,
    Claim = 1,
    Labcase = 2
  }
}
