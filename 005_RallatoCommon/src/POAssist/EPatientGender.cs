/*
 * Byte-backed patient gender, with Undefined as the zero default.
 */
namespace Rallato.Common.POAssist
{
	public enum EPatientGender : byte
	{
		Undefined,
		Male,
		Female
	}
}
