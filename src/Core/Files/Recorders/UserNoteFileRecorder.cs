/*
 * Locates one user's note HTML file both at the public SEO location and on the FTP host, using the
 * user id and note Guid set by InitData.
 */
using System;
using System.Configuration;
using NLog;

namespace Common.Core.Files.Recorders
{
    public class UserNoteFileRecorder : SeoFileLocalRecorder, IUserNoteFileRecorder
    {
        private string _userId;
        private Guid _noteId;

        public UserNoteFileRecorder(ILogger logger) : base(logger)
        {
        }

        public void InitData(string userId, Guid noteId)
        {
            _userId = userId;
            _noteId = noteId;
        }

        public override string GetPublicPathFile()
        {
            return $"{ConfigurationManager.AppSettings["public-files-seo-location"]}/Users/{_userId}/Notes/{_noteId}.html";
        }

        public override string GetFtpDirectoryPath()
        {
            return $"{ConfigurationManager.AppSettings["ftp-host"]}/Users/{_userId}/Notes";
        }

        /// <summary>
        /// InitData must come first, since every path reads its fields. For example, user u1 and
        /// note id N give {ftp-host}/Users/u1/Notes/N.html, reusing GetFtpDirectoryPath.
        /// </summary>
        public override string GetFtpFilePath()
        {
            return $"{GetFtpDirectoryPath()}/{_noteId}.html";
        }
    }
}
