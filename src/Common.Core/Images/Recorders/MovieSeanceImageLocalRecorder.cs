/*
 * Builds storage paths for a seance image from a MovieSeanceImageRequest, nesting movie id, date,
 * room and format as folders and naming the file after the time. The extension is png in every
 * path, so an extension set through the base class does not change it.
 */
using System.Configuration;

namespace Common.Core.Images.Recorders
{
    public class MovieSeanceImageLocalRecorder:ImageLocalRecorder
    {
        private readonly MovieSeanceImageRequest _request;

        public MovieSeanceImageLocalRecorder(MovieSeanceImageRequest request)
        {
            _request = request;
        }

        protected override string GetExtension()
        {
            return ".png";
        }

        public override string GetLocalPathFile()
        {
            return string.Format("{0}\\Movies\\{1}\\Seances\\{2}\\{3}\\{4}\\{5}.png", ConfigurationManager.AppSettings["images-local-location"], _request.MovieId, _request.Date, _request.Room, _request.Format, _request.Time);
        }


        public override string GetPublicPathFile()
        {
            return string.Format("{0}/Movies/{1}/Seances/{2}/{3}/{4}/{5}.png", ConfigurationManager.AppSettings["images-public-location"], _request.MovieId, _request.Date, _request.Room, _request.Format, _request.Time);
        }

        public override string GetFtpDirectoryPath()
        {
            return string.Format("{0}/Movies/{1}/Seances/{2}/{3}/{4}", ConfigurationManager.AppSettings["ftp-host"], _request.MovieId, _request.Date, _request.Room, _request.Format);
        }

        public override string GetFtpFilePath()
        {
            // The file name comes from the already normalized time, so 20:30 becomes 20_30.png.
            return string.Format("{0}/{1}.png", GetFtpDirectoryPath(), _request.Time);
        }
    }
}
