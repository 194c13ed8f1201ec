/*
 * Builds paths for a user's profile photo under Users/{user}/Profil, named after the photo id.
 * UserProfileImageHandler initializes it with the user and photo ids, then relies on the base64
 * upload or the delete to set the extension before any path is built.
 */
using System;
using System.Configuration;
using System.IO;
using Evrifen.Service.Utilities;

namespace Common.Core.Images.Recorders
{
    public class UserProfileImagelocalRecorder : ImageLocalRecorder, IUserProfileImagelocalRecorder
    {
        private string _userId;
        private string _photoId;

        public void InitData(string userId, string photoId)
        {
            _userId = userId;
            _photoId = photoId;
        }

        protected override string GetExtension()
        {
            // After an upload of a jpeg data URI this yields .jpeg, so photo p1 is stored as
            // Profil/p1.jpeg; with no extension and no source path, every path method throws.
            if (!Extension.IsNullOrEmpty()) return string.Format(".{0}", Extension);
            if (!FilePath.IsNullOrEmpty()) return Path.GetExtension(FilePath);
            throw new Exception("missing file extension");
        }

        public override string GetLocalPathFile()
        {
            return string.Format("{0}\\Users\\{1}\\Profil\\{2}{3}", ConfigurationManager.AppSettings["images-local-location"], _userId, _photoId, GetExtension());
        }

        public override string GetPublicPathFile()
        {
            return string.Format("{0}/Users/{1}/Profil/{2}{3}",
                ConfigurationManager.AppSettings["images-public-location"], _userId, _photoId, GetExtension());
        }

        public override string GetFtpDirectoryPath()
        {
            return string.Format("{0}/Users/{1}/Profil", ConfigurationManager.AppSettings["ftp-host"], _userId);
        }

        public override string GetFtpFilePath()
        {
            return string.Format("{0}/{1}{2}", GetFtpDirectoryPath(), _photoId,GetExtension());
        }
    }
}
