/*
 * Names the kinds of electronic attachment, with Undefined as the zero default.
 */
namespace Rallato.Common.Claims {
	public enum EElectronicAttachmentType {
		Undefined = 0,
		DocumentCenter,
		FromImage,
		FromImport,
		FromPerio,
		AvailOnRequest,
		BySnailMail,
		ByEMail,
		ByFax
	}
}
