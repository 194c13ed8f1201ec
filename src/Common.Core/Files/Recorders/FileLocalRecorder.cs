/*
 * Base for uploading a single file over FTP, with subclasses supplying the credentials, the FTP
 * directory and file URIs, and the public URL of the same file. Each save ensures the directory
 * exists, removes the previous file when its public URL responds, then uploads the new content.
 */
using System;
using System.Net;
using Evrifen.Service.Utilities;
using NLog;

namespace Common.Core.Files.Recorders
{
    public abstract class FileLocalRecorder : IFileLocalRecorder
    {
        protected readonly ILogger Logger;

        public abstract string GetFtpUser();

        public abstract string GetFtpPassword();

        public abstract string GetPublicPathFile();

        public abstract string GetFtpDirectoryPath();

        public abstract string GetFtpFilePath();


        protected FileLocalRecorder(ILogger logger)
        {
            Logger = logger;
        }

        /// <summary>
        /// Credentials are read from the abstract getters on every call; the existence check uses
        /// the public path while deletion and upload use the FTP path, so both getters have to name
        /// the same file for the old copy to be removed.
        /// </summary>
        public void SaveFileByFtp(byte[] filedata)
        {
            FtpTools.MakeFtpDir(GetFtpDirectoryPath(),GetFtpUser(),GetFtpPassword(), null);

            var client = new WebClient();

            client.Credentials = new NetworkCredential(GetFtpUser(), GetFtpPassword());


            if (Utility.URLExists( GetPublicPathFile()))
            {
                DeleteFile();
            }

            client.UploadData(GetFtpFilePath(), filedata);
        }



        /// <summary>
        /// Same sequence as the byte overload, but the text goes through UploadString to a Uri
        /// built from the FTP file path, so that path has to be an absolute URI.
        /// </summary>
        public void SaveFileByFtp(string filedata)
        {
            FtpTools.MakeFtpDir(GetFtpDirectoryPath(), GetFtpUser(), GetFtpPassword(), null);

            var client = new WebClient();

            client.Credentials = new NetworkCredential(GetFtpUser(), GetFtpPassword());


            if (Utility.URLExists(GetPublicPathFile()))
            {
                DeleteFile();
            }

            var ftpFileUri = new Uri(GetFtpFilePath());

            client.UploadString(ftpFileUri, filedata);
        }

        /// <summary>
        /// Sends an FTP DELETE for the file path and logs the server status; any failure is logged
        /// and rethrown, which also aborts a save that called it.
        /// </summary>
        public void DeleteFile()
        {
            try
            {
                var request = (FtpWebRequest)WebRequest.Create(GetFtpFilePath());


                request.Credentials = new NetworkCredential(GetFtpUser(), GetFtpPassword());

                request.Method = WebRequestMethods.Ftp.DeleteFile;

                var response = (FtpWebResponse)request.GetResponse();

                Logger.Info($"Delete status: {response.StatusDescription}");

                response.Close();

            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
                throw;
            }
        }
    }
}
