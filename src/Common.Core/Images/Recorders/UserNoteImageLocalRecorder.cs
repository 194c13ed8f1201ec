/*
 * Builds paths for a note image under Users/{user}/Notes, named after the note id with a fixed png
 * extension. InitData must run first, and an extension set by a base64 upload or a delete is never
 * read here.
 */
using System.Configuration;

namespace Common.Core.Images.Recorders
{
    public class UserNoteImageLocalRecorder: ImageLocalRecorder, IUserNoteImageLocalRecorder
    {
        private string _userId;
        private string _noteId;

        public void InitData(string userId, string noteId)
        {
            _userId = userId;
            _noteId = noteId;
        }

        protected override string GetExtension()
        {
            return ".png";
        }

        public override string GetLocalPathFile()
        {
            return string.Format("{0}\\Users\\{1}\\Notes\\{2}{3}", ConfigurationManager.AppSettings["images-local-location"], _userId, _noteId, GetExtension());
        }

        public override string GetPublicPathFile()
        {
            return string.Format("{0}/Users/{1}/Notes/{2}{3}", ConfigurationManager.AppSettings["images-public-location"], _userId, _noteId, GetExtension());
        }

        public override string GetFtpDirectoryPath()
        {
            return string.Format("{0}/Users/{1}/Notes", ConfigurationManager.AppSettings["ftp-host"], _userId);
        }

        public override string GetFtpFilePath()
        {
            // For user u1 and note n7 this gives {ftp-host}/Users/u1/Notes/n7.png.
            return string.Format("{0}/{1}{2}", GetFtpDirectoryPath(), _noteId, GetExtension());
        }
    }
}
