using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace CandyLib
{
    public class FTPUtility
    {
        /// <summary>
        /// Raised once per Download, before any data is copied, with the response ContentLength; it
        /// is skipped when no handler is attached.
        /// </summary>
        public event FTPDownloadTotalSizeHandle ftpDNTotalSizeEvt;
        /// <summary>
        /// Raised by Download for every chunk read, with that chunk's byte count (at most 2048),
        /// not a running total, so subscribers must add the values themselves to measure progress.
        /// </summary>
        public event FTPDownloadReceivedSizeHandle ftpDNRcvSizeEvt;

        /* 
         * ftpServerIP : FTP连接地址
         * ftpUserID : 用户名
         * ftpPassword : 密码
         */
        private string ftpServerIP;
        private string ftpUserID;
        private string ftpPassword;
        /// <summary>
        /// Kept as a string and pasted into every URI verbatim, so it must be a bare number such as
        /// 21 with no leading colon.
        /// </summary>
        private string ftpPort;
        /// <summary>
        /// Set to true in the constructor and not changed anywhere in this class; it is copied into
        /// UsePassive on the requests that set that property.
        /// </summary>
        private bool usePassive;
         
        /// <summary>
        /// 连接FTP
        /// </summary>
        /// <param name="ip">FTP连接地址</param> 
        /// <param name="id">用户名</param>
        /// <param name="pw">密码</param>
        /// <param name="port">端口</param>
        public FTPUtility(string ip, String id, String pw, String port)
        {
            ftpServerIP = ip;
            ftpUserID = id;
            ftpPassword = pw;
            ftpPort = port;
            usePassive = true;
        }


        public bool Upload(String folder, string filename)
        { 
            FileInfo fileInf = new FileInfo(filename);
            string uri = "ftp://" + ftpServerIP + ":" + ftpPort + "/" + folder + "/" + fileInf.Name;
            FtpWebRequest reqFTP;

            reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(uri));
            reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
            reqFTP.KeepAlive = false;
            reqFTP.Method = WebRequestMethods.Ftp.UploadFile;
            reqFTP.UseBinary = true;
            reqFTP.UsePassive = usePassive;
            // The exact byte count is announced to the request up front, taken from the local
            // file's length when Upload starts.
            reqFTP.ContentLength = fileInf.Length;
            int buffLength = 2048;
            byte[] buff = new byte[buffLength];
            int contentLen;
            using FileStream fs = fileInf.OpenRead();

            try
            {
                using Stream strm = reqFTP.GetRequestStream();
                // Copies in 2048-byte chunks until Read returns 0; each Write sends only
                // contentLen bytes because the last chunk is usually shorter than the buffer.
                contentLen = fs.Read(buff, 0, buffLength);
                while (contentLen != 0)
                {
                    strm.Write(buff, 0, contentLen);
                    contentLen = fs.Read(buff, 0, buffLength);
                }
                strm.Close();
                fs.Close();
                return true;
            }
            catch 
            {
                return false;
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="fileName"></param>
        public bool DeleteFTP( string fileName)
        {
            try
            {
                string uri = "ftp://" + ftpServerIP + ":" + ftpPort + "/" + fileName;
                FtpWebRequest reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(uri));
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                reqFTP.KeepAlive = false;
                reqFTP.Method = WebRequestMethods.Ftp.DeleteFile;

                string result = String.Empty;
                using FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                // The response body is read to the end and discarded; success depends only on
                // GetResponse and the read completing without an exception.
                long size = response.ContentLength;
                Stream datastream = response.GetResponseStream();
                using StreamReader sr = new StreamReader(datastream);
                result = sr.ReadToEnd();
                sr.Close();
                datastream.Close();
                response.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取指定文件的时间信息
        /// </summary>
        /// <param name="filename">指定的文件</param>
        /// <param name="dt">指定文件的时间</param>
        /// <returns>成功与否</returns>
        public bool GetFilesInfo(String filename, ref DateTime dt)
        {
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + filename));
                request.UseBinary = true;
                request.UsePassive = usePassive;
                request.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                request.Method = WebRequestMethods.Ftp.GetDateTimestamp;
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                dt = response.LastModified;

                response.Close();

                return true;
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// 获取二级子目录目录下的文件
        /// </summary>
        /// <param name="subFolder">subfolder ，例如width100/</param>
        /// <returns></returns>
        public List<String> GetFilesDetailList(String subFolder)
        {
            List<String> fileList = new List<String>();

            string s = null;
            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + subFolder));
                request.UseBinary = true;
                request.UsePassive = usePassive;
                request.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                request.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                using WebResponse response = request.GetResponse();
                using StreamReader streamReader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default);
                      
                // Lines are decoded with the system default encoding given to the reader, and each
                // line, including a blank one, becomes one list entry.
                while ((s = streamReader.ReadLine()) != null)
                {
                    fileList.Add(s);
                }
                streamReader.Close();
                response.Close();

                return fileList;
            }
            catch 
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the bare names from the server's short listing; an empty listing gives an empty
        /// array, while any failure gives null.
        /// </summary>
        public string[] GetFileList(string subFolder)
        {
            StringBuilder result = new StringBuilder();
            try
            {
                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + subFolder));
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = usePassive;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;

                using WebResponse response = reqFTP.GetResponse();
                using StreamReader ftpFileListReader = new StreamReader(response.GetResponseStream());
                string line = ftpFileListReader.ReadLine();
                while (line != null)
                {
                    // Each line gets a trailing newline, so lines a and b give a\nb\n; the Remove
                    // below drops the final newline and Split then yields exactly [a, b] with no
                    // empty last entry.
                    result.Append(line);
                    result.Append("\n");
                    line = ftpFileListReader.ReadLine();
                }
                // Returns before the explicit Close calls, but the using declarations still
                // dispose the reader and the response on this path.
                if (result.Length == 0) return new string[0];
                result.Remove(result.ToString().LastIndexOf('\n'), 1);
                ftpFileListReader.Close();
                response.Close();



                return result.ToString().Split('\n');
            }
            catch 
            {
                return null;
            }
        }

        /// <summary>
        /// Creates the parent folder of a local file path when the file does not exist yet; it has
        /// no false result, since it either returns true or lets an exception from an invalid path
        /// propagate.
        /// </summary>
        public bool checkDir(String localFullPathFile)
        {
                FileInfo theFile = new FileInfo(localFullPathFile);
                if (!theFile.Exists)
                {
                    string theFolder = theFile.DirectoryName;
                    DirectoryInfo di = new DirectoryInfo(theFolder);
                    if (!di.Exists)
                        di.Create();
                }

            return true;
        }

        /// <summary>
        /// Downloads serverFullPathFile (relative to the server root) into localFullPathFile,
        /// replacing any existing local file; failures in checkDir, the request or the copy all
        /// return false.
        /// </summary>
        public bool Download(string localFullPathFile, string serverFullPathFile)
        {
            try
            {
                checkDir(localFullPathFile);

                FtpWebRequest reqFTP;

                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + serverFullPathFile));
                reqFTP.Method = WebRequestMethods.Ftp.DownloadFile;
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = usePassive;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                using FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                using Stream ftpStream = response.GetResponseStream();
                using FileStream outputStream = new FileStream(localFullPathFile, FileMode.Create); 

                // The local file is opened with FileMode.Create only after the server has
                // responded, so a rejected request leaves an existing file untouched, while a
                // transfer that breaks midway leaves a truncated file behind.
                long cl = response.ContentLength;
                if (ftpDNTotalSizeEvt != null)
                    ftpDNTotalSizeEvt(cl);
                int bufferSize = 2048;
                int readCount;
                byte[] buffer = new byte[bufferSize];

                readCount = ftpStream.Read(buffer, 0, bufferSize);
                while (readCount > 0)
                {
                    if (ftpDNRcvSizeEvt != null)
                        ftpDNRcvSizeEvt(readCount);
                    outputStream.Write(buffer, 0, readCount);
                    readCount = ftpStream.Read(buffer, 0, bufferSize);
                }

                ftpStream.Close();
                outputStream.Close();
                response.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取指定文件的大小
        /// </summary>
        /// <param name="filename">指定的文件</param>
        /// <returns>文件大小</returns>
        private long GetFileSize(string filename)
        {
            FtpWebRequest reqFTP;
            long fileSize = 0;
            try
            {
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + filename));
                reqFTP.Method = WebRequestMethods.Ftp.GetFileSize;
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = usePassive;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                Stream ftpStream = response.GetResponseStream();
                fileSize = response.ContentLength;

                ftpStream.Close();
                response.Close();

                return fileSize;
            }
            catch 
            {
                return fileSize;
            }
        }
        public bool Rename(string currentFilename, string newFilename)
        {
            try
            {
                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + currentFilename));
                reqFTP.Method = WebRequestMethods.Ftp.Rename;
                reqFTP.RenameTo = newFilename;
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = usePassive;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                // Nothing is read from the response; success only means GetResponse did not throw.
                Stream ftpStream = response.GetResponseStream();

                ftpStream.Close();
                response.Close();
                return true;
            }
            catch 
            {
                return false;
            }
        }
        /// <summary>
        /// Creates one directory at a path relative to the server root; any error reply from the
        /// server comes back as false.
        /// </summary>
        public bool MakeDir(string dirName)
        {
            try
            {
                FtpWebRequest reqFTP;
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + ftpServerIP + ":" + ftpPort + "/" + dirName));
                reqFTP.Method = WebRequestMethods.Ftp.MakeDirectory;
                reqFTP.UseBinary = true;
                reqFTP.UsePassive = usePassive;
                reqFTP.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                Stream ftpStream = response.GetResponseStream();

                ftpStream.Close();
                response.Close();
                return true;
            }
            catch 
            {
                return false;
            }
        }

    }
}
