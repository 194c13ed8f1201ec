/*
 * Stores images either on local disk or on an FTP server, with each subclass supplying the
 * extension and the local, public, FTP directory and FTP file paths. The base methods only move
 * bytes: they take a source from the remote path given at construction, from a caller's byte array
 * or from a base64 data URI, and write it to the path the subclass computes. FTP credentials come
 * from the ftp-user and ftp-password app settings on every call, and the FTP methods here that
 * upload create the target directory first. Callers that set an extension (the base64 upload and
 * delete) do so before the subclass builds a file path.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Evrifen.Service.Utilities;

namespace Common.Core.Images.Recorders
{
    public abstract class ImageLocalRecorder : IImageLocalRecorder
    {
        /// <summary>
        /// Source location for downloads; the parameterless constructor leaves it null, so the
        /// download methods need the other constructor.
        /// </summary>
        protected  readonly string FilePath;
        /// <summary>
        /// Extension without a leading dot, set from a data URI or a URL; subclasses may read it
        /// when building paths.
        /// </summary>
        protected  string Extension;
        /// <summary>
        /// One logger shared by every recorder instance and subclass.
        /// </summary>
        protected static readonly Evrifen.Teamcity.Loggers.IProviderLogger Logger = new Evrifen.Teamcity.Loggers.TeamcityLogger(NLog.LogManager.GetCurrentClassLogger());

        protected abstract string GetExtension();
        public abstract string GetLocalPathFile();
        public abstract string GetPublicPathFile();

        public abstract string GetFtpDirectoryPath();

        public abstract string GetFtpFilePath();

        protected ImageLocalRecorder(string remoteFile)
        {
            FilePath = remoteFile;
        }

        protected ImageLocalRecorder()
        {
            
        }

        public void CreateLocalPath()
        {
            // GetDirectoryName returns null for a root or null path, which is logged and skipped
            // instead of throwing.
            var parentDirectory = Path.GetDirectoryName(GetLocalPathFile());

            if (parentDirectory == null)
            {
                Logger.Error("directory cannot be null");
                return;
            }

            var destinationDirInfo = new DirectoryInfo(parentDirectory);
            // Create also makes any missing parent directories, so a deep path such as
            // Users\id\Notes is built in one call.
            if (!destinationDirInfo.Exists) destinationDirInfo.Create();
        }

        public void SaveFileToLocal()
        {
            CreateLocalPath();

            var client = new WebClient();
            client.DownloadFile(FilePath, GetLocalPathFile());
        }

        public void SaveFileByFtpFromRemote()
        {
            FtpTools.MakeFtpDir(GetFtpDirectoryPath(), ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"]);

            var client = new WebClient
            {
                Credentials = new NetworkCredential(ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"])
            };
            // The whole file is held in memory, and the same credentialed client does both the
            // download and the FTP upload.
            var filedata = client.DownloadData(FilePath);

            client.UploadData(GetFtpFilePath(), filedata);
        }

        public void SaveFileByFtp(byte[] filedata)
        {
            FtpTools.MakeFtpDir(GetFtpDirectoryPath(), ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"]);

            var client = new WebClient
            {
                Credentials = new NetworkCredential(ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"])
            };

            client.UploadData(GetFtpFilePath(), filedata);
        } 

        public void SaveFileByFtpFromBase64(string base64String)
        {
            // For data:image/png;base64,AAAA the lazy type group stops at the first comma and
            // captures png;base64, and data captures the rest; the suffix is stripped below to
            // leave png.
            Match match = Regex.Match(base64String, @"data:image/(?<type>.+?),(?<data>.+)");

            var base64Data = match.Groups["data"].Value;
            var extension = match.Groups["type"].Value.Replace(";base64", string.Empty);

            // A string that does not match leaves both groups empty, so it fails here as a missing
            // argument.
            if (base64Data.IsNullOrEmpty()) throw new ArgumentNullException("base64Data");
            if (extension.IsNullOrEmpty()) throw new ArgumentNullException("extension");

            var imageFormat = new List<string> { "jpg", "jpeg", "bmp", "gif", "png" };
            // Compared exactly and case-sensitively, so jpeg passes but JPG or svg+xml throw.
            if (imageFormat.All(a => a != extension)) throw new InvalidOperationException("extension");

            // Must come before GetFtpFilePath, since subclasses that read Extension otherwise have
            // no extension to append.
            SetExtension(extension);

            var imageBytes = Convert.FromBase64String(base64Data);

            MakeFtpDir();
            GetClient().UploadData(GetFtpFilePath(), imageBytes);
        }

        public void DeleteFile(string imageUrl)
        {
            try
            {
                // Takes the extension from the URL being deleted, so a URL ending abc.jpg gives
                // jpg and the FTP path built next ends in the same extension.
                SetExtension(Path.GetExtension(imageUrl).Replace(".", string.Empty));

                var request = (FtpWebRequest)WebRequest.Create(GetFtpFilePath());
                request.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"]); 
                request.Method = WebRequestMethods.Ftp.DeleteFile;

                var response = (FtpWebResponse)request.GetResponse();
                Logger.Info(string.Format("Delete status: {0}", response.StatusDescription));
                response.Close();
            }
            catch (Exception e)
            {
                // Logged and rethrown, so callers see the failure and skip the work that follows a
                // delete.
                Logger.Error(e.ToString());
                throw;
            }
        }

        private void SetExtension(string extension)
        {
            Extension = extension;
        }

        protected void MakeFtpDir()
        {
            FtpTools.MakeFtpDir(GetFtpDirectoryPath(), ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"]);
        }

        protected WebClient GetClient()
        {
            return new WebClient
            {
                Credentials = new NetworkCredential(ConfigurationManager.AppSettings["ftp-user"], ConfigurationManager.AppSettings["ftp-password"])
            };
        }
    }
}
