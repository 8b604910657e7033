/*
 * Result codes for importing a document, and a flag set for the file types that can be imported;
 * several result names are aliases of the same value.
 */
using System;
using System.Windows.Forms;
using Rallato.POAssist.Documents;

namespace Rallato.Document.CommonUtils.Import
{
    public enum EImportDocumentResult
    {
        Undefined,
        Success,
        UserCanceled,
        Failure,
        Cancelled = UserCanceled,
        Cancel = UserCanceled,
        UnknownImportResult = Undefined
    }
    [Flags]
    public enum EImportableFileTypes : byte
    {
        Invalid = 0x00,
        ImageFormats = 0x01,
        OLEDocumentTypes = 0x02,
        /// <summary>
        /// The bitwise OR of the two single-type flags (0x01 | 0x02 = 0x03), so it matches when
        /// either kind is tested with HasFlag.
        /// </summary>
        ImageAndOleTypes = 0x03,
        OLETypes = OLEDocumentTypes
    }
}
