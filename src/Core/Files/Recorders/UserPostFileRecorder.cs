/*
 * Uses the same path scheme as the note recorder, but under a Posts folder and keyed by a string
 * post id, which InitData sets before any path is requested.
 */
using System.Configuration;
using NLog;

namespace Common.Core.Files.Recorders
{
    public class UserPostFileRecorder : SeoFileLocalRecorder, IUserPostFileRecorder
    {
        private string _userId;
        private string _postId;



        public UserPostFileRecorder(ILogger logger) : base(logger)
        {
        }

        public void InitData(string userId, string postId)
        {
            _userId = userId;
            _postId = postId;
        }

        /// <summary>
        /// For example, user u1 and post p7 give
        /// {public-files-seo-location}/Users/u1/Posts/p7.html; the FTP file path is the Posts
        /// directory plus p7.html.
        /// </summary>
        public override string GetPublicPathFile()
        {
            return $"{ConfigurationManager.AppSettings["public-files-seo-location"]}/Users/{_userId}/Posts/{_postId}.html";
        }

        public override string GetFtpDirectoryPath()
        {
            return $"{ConfigurationManager.AppSettings["ftp-host"]}/Users/{_userId}/Posts";
        }

        public override string GetFtpFilePath()
        {
            return $"{GetFtpDirectoryPath()}/{_postId}.html";
        }
    }
}
