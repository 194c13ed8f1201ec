/*
 * Builds the local, public and FTP locations for an image attached to a user's role note inside a
 * series episode. InitData stores the six identifiers that every path method reads, so it must be
 * called before any of them. Nothing is checked, and string.Format turns a null identifier into an
 * empty path segment. Each file path ends with the photo identifier plus the extension
 * GetExtension finds, while the FTP directory path stops at the Images folder.
 */
using System;
using System.Configuration;
using System.IO;
using Evrifen.Service.Utilities;

namespace Common.Core.Images.Recorders
{
    public class UserEpisodeRoleImageLocalRecorder : ImageLocalRecorder, IUserEpisodeRoleImageLocalRecorder
    {
        #region Private Fields

        /// <summary>
        /// Path segments filled by InitData and read unchanged by every path method; they stay null
        /// until InitData runs.
        /// </summary>
        private string _userId;
        private string _seriesId;
        private string _seasonId;
        private string _episodeId;
        private string _roleId;
        private string _photoId;

        #endregion Private Fields

        #region Public Methods

        public void InitData(string userId, string seriesId, string seasonId, string episodeId, string roleId, string photoId)
        {
            _userId = userId;
            _seriesId = seriesId;
            _seasonId = seasonId;
            _episodeId = episodeId;
            _roleId = roleId;
            _photoId = photoId;
        }

        protected override string GetExtension()
        {
            // A value in Extension gets a leading dot, so "png" becomes ".png"; otherwise
            // Path.GetExtension on FilePath is used, which keeps its own dot, so "a.jpg" gives
            // ".jpg".
            if (!Extension.IsNullOrEmpty())
            {
                return string.Format(".{0}", Extension);
            }

            if (!FilePath.IsNullOrEmpty())
            {
                return Path.GetExtension(FilePath);
            }

            throw new Exception("missing file extension");
        }

        public override string GetLocalPathFile()
        {
            return string.Format("{0}\\Users\\{1}\\Series\\{2}\\Seasons\\{3}\\Episodes\\{4}\\RoleNotes\\{5}\\Images\\{6}{7}", ConfigurationManager.AppSettings["images-local-location"], _userId, _seriesId, _seasonId, _episodeId, _roleId, _photoId, GetExtension());
        }

        public override string GetPublicPathFile()
        {
            return string.Format("{0}/Users/{1}/Series/{2}/Seasons/{3}/Episodes/{4}/RoleNotes/{5}/Images/{6}{7}", ConfigurationManager.AppSettings["images-public-location"], _userId, _seriesId, _seasonId, _episodeId, _roleId, _photoId, GetExtension());
        }

        public override string GetFtpDirectoryPath()
        {
            // Rooted at the ftp-host setting and ending at Images, without photo or extension, so
            // GetFtpFilePath can append them.
            return string.Format("{0}/Users/{1}/Series/{2}/Seasons/{3}/Episodes/{4}/RoleNotes/{5}/Images", ConfigurationManager.AppSettings["ftp-host"], _userId, _seriesId, _seasonId, _episodeId, _roleId);
        }

        public override string GetFtpFilePath()
        {
            return string.Format("{0}/{1}{2}", GetFtpDirectoryPath(), _photoId, GetExtension());
        }

        #endregion Public Methods
    }
}
