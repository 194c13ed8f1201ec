/*
 * Builds the public and FTP locations of one HTML ranking page per user and ranking, under
 * Users/{user}/Rankings, from the public-files-seo-location and ftp-host settings; InitData must
 * run before any path getter, as they read the fields it sets.
 */
namespace Common.Core.Files.Recorders
{
    public class UserRankingFileRecorder : SeoFileLocalRecorder, IUserRankingFileRecorder
    {
        private string _userId;
        private string _rankingId;

        public void InitData(string userId, string rankingId)
        {
            _userId = userId;
            _rankingId = rankingId;
        }

        public UserRankingFileRecorder(NLog.ILogger logger) : base(logger)
        {
        }

        public override string GetPublicPathFile()
        {
            return string.Format("{0}/Users/{1}/Rankings/{2}.html",
                System.Configuration.ConfigurationManager.AppSettings["public-files-seo-location"],
                _userId, this._rankingId);
        }

        public override string GetFtpDirectoryPath()
        {
            return string.Format("{0}/Users/{1}/Rankings",
                System.Configuration.ConfigurationManager.AppSettings["ftp-host"], _userId);
        }

        public override string GetFtpFilePath()
        {
            // Example: ftp-host "H", user "u1" and ranking "r3" give H/Users/u1/Rankings/r3.html.
            return string.Format("{0}/{1}.html", GetFtpDirectoryPath(), _rankingId);
        }
    }
}
