using System;

namespace CandyLib
{
    /// <summary>
    /// 下载文件的总大小 (FTPUtility.Download)
    /// </summary>
    /// <param name="totalSize">文件大小</param>
    public delegate void FTPDownloadTotalSizeHandle(long totalSize);

    /// <summary>
    /// 每次收到的大小 (FTPUtility.Download)
    /// </summary>
    /// <param name="receivedSize">收到的字节数</param>
    public delegate void FTPDownloadReceivedSizeHandle(int receivedSize);
}
