/*
 * Builds paths for a user's ranking image under Users/{user}/Rankings, named after the ranking id
 * with a fixed png extension. InitData must run before any path call; UserRankingsImageHandler
 * calls it before capturing or deleting.
 */
using System.Configuration;
 
namespace Common.Core.Images.Recorders
{
    public class UserRankingImageLocalRecorder : ImageLocalRecorder, IUserRankingImageLocalRecorder
    {

        private string _userId;
        private string _rankingId;

        public void InitData(string userId, string rankingId)
        {
            _userId = userId;
            _rankingId = rankingId;
        }

        protected override string GetExtension()
        {
            return ".png";
        }

        public override string GetLocalPathFile()
        {
            return string.Format("{0}\\Users\\{1}\\Rankings\\{2}{3}", ConfigurationManager.AppSettings["images-local-location"], _userId, _rankingId, GetExtension());
        }

        public override string GetPublicPathFile()
        {
            return string.Format("{0}/Users/{1}/Rankings/{2}{3}", ConfigurationManager.AppSettings["images-public-location"], _userId, _rankingId, GetExtension());
        }

        public override string GetFtpDirectoryPath()
        {
            return string.Format("{0}/Users/{1}/Rankings", ConfigurationManager.AppSettings["ftp-host"], _userId);
        }

        public override string GetFtpFilePath()
        {
            // For user u1 and ranking r3 this is {ftp-host}/Users/u1/Rankings/r3.png; the
            // extension passed to DeleteFile does not change it.
            return string.Format("{0}/{1}{2}", GetFtpDirectoryPath(), _rankingId, GetExtension());
        }
    }
}
