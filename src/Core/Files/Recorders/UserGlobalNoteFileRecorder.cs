/*
 * Builds the public and FTP locations of one HTML note page per user and entity, under
 * Users/{user}/Notes, from the public-files-seo-location and ftp-host settings; InitData has to
 * run first, since every path getter reads the two fields it sets.
 */
namespace Common.Core.Files.Recorders
{
    public class UserGlobalNoteFileRecorder : SeoFileLocalRecorder, IUserGlobalNoteFileRecorder
    {
        private string _userId;
        private string _entityId;
        

        public UserGlobalNoteFileRecorder(NLog.ILogger logger) : base(logger)
        {

        }

        public void InitData(string userId, string entityId)
        {
            _userId = userId;
            _entityId = entityId;
        }

        public override string GetPublicPathFile()
        {
            return string.Format("{0}/Users/{1}/Notes/{2}.html",
                System.Configuration.ConfigurationManager.AppSettings["public-files-seo-location"],
                _userId, this._entityId);
        }

        public override string GetFtpDirectoryPath()
        {
            return string.Format("{0}/Users/{1}/Notes",
                System.Configuration.ConfigurationManager.AppSettings["ftp-host"], _userId);
        }

        public override string GetFtpFilePath()
        {
            // Example: ftp-host "H", user "u1" and entity "m9" give H/Users/u1/Notes/m9.html.
            return string.Format("{0}/{1}.html", GetFtpDirectoryPath(), _entityId);
        }
    }
}
