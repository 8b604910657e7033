/*
 * Declares callbacks for a completed download, which receive the bytes and a version string, and
 * for progress, which receive bytes read and the total.
 */
using System.Xml.Xsl;


namespace Rallato.BridaTo.BridaToTools.WebDownload
{
    #region delegate declarations...
    public delegate void DownloadCompleteHandler(byte[] dataDownloaded, string sVersionNumber);
    public delegate void DownloadProgressHandler(int bytesRead, int totalBytes);
    #endregion
} // namespace: Rallato.BridaTo.BridaToTools.WebDownload
