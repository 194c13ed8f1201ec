using System;
using System.Configuration;
using System.IO;
using Evrifen.Service.Utilities;

namespace Common.Core.Images.Recorders
{
    /// <summary>
    /// Builds the local, public and FTP locations of one image under a user's movie category note.
    /// InitData must run first, because every path is made from the stored ids.
    /// </summary>
    public class UserMovieCategoryImageLocalRecorder : ImageLocalRecorder, IUserMovieCategoryImageLocalRecorder
    {
        #region Private Fields

        private string _userId;
        private string _movieId;
        private string _categoryNoteId;
        private string _photoId;

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// The roleNoteId argument fills the CategoryNotes segment of every path.
        /// </summary>
        public void InitData(string userId, string movieId, string roleNoteId, string photoId)
        {
            _userId = userId;
            _movieId = movieId;
            _categoryNoteId = roleNoteId;
            _photoId = photoId;
        }

        /// <summary>
        /// Extension takes priority over FilePath. Extension is stored without a dot, so one is
        /// added ("png" gives ".png"). Path.GetExtension already includes its dot.
        /// </summary>
        protected override string GetExtension()
        {
            if (!Extension.IsNullOrEmpty())
            {
                return string.Format(".{0}", Extension);
            }

            if (!FilePath.IsNullOrEmpty())
            {
                return Path.GetExtension(FilePath);
            }

            // With neither value set, no path can be built and every getter throws.
            throw new Exception("missing file extension");
        }

        public override string GetLocalPathFile()
        {
            // The local path uses backslashes, while the public and FTP forms use forward slashes.
            return string.Format("{0}\\Users\\{1}\\Movies\\{2}\\CategoryNotes\\{3}\\Images\\{4}{5}", ConfigurationManager.AppSettings["images-local-location"], _userId, _movieId, _categoryNoteId, _photoId, GetExtension());
        }

        public override string GetPublicPathFile()
        {
            return string.Format("{0}/Users/{1}/Movies/{2}/CategoryNotes/{3}/Images/{4}{5}", ConfigurationManager.AppSettings["images-public-location"], _userId, _movieId, _categoryNoteId, _photoId, GetExtension());
        }

        public override string GetFtpDirectoryPath()
        {
            return string.Format("{0}/Users/{1}/Movies/{2}/CategoryNotes/{3}/Images", ConfigurationManager.AppSettings["ftp-host"], _userId, _movieId, _categoryNoteId);
        }

        public override string GetFtpFilePath()
        {
            // Built on GetFtpDirectoryPath so the file always sits in the directory that method
            // returns.
            return string.Format("{0}/{1}{2}", GetFtpDirectoryPath(), _photoId, GetExtension());
        }

        #endregion Public Methods
    }
}
