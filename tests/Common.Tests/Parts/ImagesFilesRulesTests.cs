/*
 * Checks where the image and SEO file recorders place their files. Paths are built from the app
 * settings roots: local disk, public URL and FTP host. For images the test also uploads a payload
 * over FTP, downloads it with its own client, deletes it and confirms it is gone. For SEO pages it
 * checks the paths and that a separate FTP account is used.
 */
using System;
using System.Configuration;
using System.Net;
using Common.Containers;
using Common.Core.Files.Recorders;
using Common.Core.Images.Recorders;
using NLog;
using Unity;
using Unity.Resolution;
using Xunit;

namespace Common.Tests.Parts
{
    public class ImagesFilesRulesTests
    {
        private static readonly IUnityContainer Container = UnityContainerCommon.GetContainer();
        /// <summary>
        /// Reads an appSettings entry by key, so expected paths follow the test configuration
        /// rather than fixed strings.
        /// </summary>
        private static string Setting(string key) => ConfigurationManager.AppSettings[key];

        /// <summary>
        /// Resolves a recorder and applies init to set its identifiers. File recorders need a
        /// logger constructor argument, while the image recorders resolve without one.
        /// </summary>
        private static T Recorder<T>(Action<T> init)
        {
            var recorder = typeof(IFileLocalRecorder).IsAssignableFrom(typeof(T))
                ? Container.Resolve<T>(new ParameterOverride("logger", LogManager.GetCurrentClassLogger()))
                : Container.Resolve<T>();
            init(recorder);
            return recorder;
        }

        [Fact]
        public void ImageRecordersPutEachImageUnderItsOwnFolderLocallyPubliclyAndOnFtp()
        {
            // A fresh hex user id gives each run its own folders on the shared FTP server.
            var u = Guid.NewGuid().ToString("N");
            // recorder, its folder under the three roots, the file name, the extension (from the uploaded data, or fixed)
            var table = new (IImageLocalRecorder Recorder, string Folder, string File, string Extension)[]
            {
                (Recorder<IUserImageLocalRecorder>(a => a.Init(u, "p1")), $"Users/{u}/Images", "p1", ".jpeg"),
                (Recorder<IUserProfileImagelocalRecorder>(a => a.InitData(u, "p2")), $"Users/{u}/Profil", "p2", ".jpeg"),
                (Recorder<IUserMovieCategoryImageLocalRecorder>(a => a.InitData(u, "m", "n1", "p3")), $"Users/{u}/Movies/m/CategoryNotes/n1/Images", "p3", ".jpeg"),
                (Recorder<IUserMovieRoleImageLocalRecorder>(a => a.InitData(u, "m", "n2", "p4")), $"Users/{u}/Movies/m/RoleNotes/n2/Images", "p4", ".jpeg"),
                (Recorder<IUserEpisodeCategoryImageLocalRecorder>(a => a.InitData(u, "s", "sa", "e", "n3", "p5")), $"Users/{u}/Series/s/Seasons/sa/Episodes/e/CategoryNotes/n3/Images", "p5", ".jpeg"),
                (Recorder<IUserEpisodeRoleImageLocalRecorder>(a => a.InitData(u, "s", "sa", "e", "n4", "p6")), $"Users/{u}/Series/s/Seasons/sa/Episodes/e/RoleNotes/n4/Images", "p6", ".jpeg"),
                (Recorder<IUserRankingImageLocalRecorder>(a => a.InitData(u, "r")), $"Users/{u}/Rankings", "r", ".png"),
                (Recorder<IUserNoteImageLocalRecorder>(a => a.InitData(u, "n5")), $"Users/{u}/Notes", "n5", ".png"),
            };
            // A separate WebClient with the configured FTP account checks the upload independently
            // of the recorder.
            var ftp = new WebClient { Credentials = new NetworkCredential(Setting("ftp-user"), Setting("ftp-password")) };
            const string base64 = "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg==";
            foreach (var row in table)
            {
                // The payload is sent as a jpeg data URL, yet the ranking and note recorders still
                // write .png.
                row.Recorder.SaveFileByFtpFromBase64("data:image/jpeg;base64," + base64);
                var name = row.File + row.Extension;
                var recorder = (ImageLocalRecorder)row.Recorder;
                // The local path uses backslash separators, so the folder's slashes are swapped
                // before comparing.
                Assert.Equal($"{Setting("images-local-location")}\\{row.Folder.Replace('/', '\\')}\\{name}", recorder.GetLocalPathFile());
                Assert.Equal($"{Setting("images-public-location")}/{row.Folder}/{name}", recorder.GetPublicPathFile());
                Assert.Equal($"{Setting("ftp-host")}/{row.Folder}", recorder.GetFtpDirectoryPath());
                Assert.Equal($"{Setting("ftp-host")}/{row.Folder}/{name}", recorder.GetFtpFilePath());
                // The downloaded bytes must equal the decoded payload exactly.
                Assert.Equal(Convert.FromBase64String(base64), ftp.DownloadData(recorder.GetFtpFilePath()));
                // DeleteFile is given the public path but removes the FTP copy, as the failing
                // download on the next line shows.
                recorder.DeleteFile(recorder.GetPublicPathFile());
                Assert.Throws<WebException>(() => ftp.DownloadData(recorder.GetFtpFilePath()));
            }
        }

        [Fact]
        public void SeoFileRecordersPutEachPageUnderItsUserFolderWithTheSeoAccount()
        {
            // Unique ids keep the expected SEO paths distinct from other runs.
            var u = Guid.NewGuid().ToString("N");
            var note = Guid.NewGuid();
            var table = new (IFileLocalRecorder Recorder, string Folder, string File)[]
            {
                (Recorder<IUserGlobalNoteFileRecorder>(a => a.InitData(u, "movie")), $"Users/{u}/Notes", "movie"),
                (Recorder<IUserNoteFileRecorder>(a => a.InitData(u, note)), $"Users/{u}/Notes", note.ToString()),
                (Recorder<IUserRankingFileRecorder>(a => a.InitData(u, "r")), $"Users/{u}/Rankings", "r"),
                (Recorder<IUserPostFileRecorder>(a => a.InitData(u, "p")), $"Users/{u}/Posts", "p"),
            };
            foreach (var row in table)
            {
                // SEO pages always end in .html under the public SEO root rather than the image
                // root.
                Assert.Equal($"{Setting("public-files-seo-location")}/{row.Folder}/{row.File}.html", row.Recorder.GetPublicPathFile());
                Assert.Equal($"{Setting("ftp-host")}/{row.Folder}", row.Recorder.GetFtpDirectoryPath());
                Assert.Equal($"{Setting("ftp-host")}/{row.Folder}/{row.File}.html", row.Recorder.GetFtpFilePath());
                var recorder = (SeoFileLocalRecorder)row.Recorder;
                // SEO recorders log in with the seo account, not the general FTP account.
                Assert.Equal((Setting("ftp-seo-user"), Setting("ftp-seo-password")), (recorder.GetFtpUser(), recorder.GetFtpPassword()));
            }
        }
    }
}
