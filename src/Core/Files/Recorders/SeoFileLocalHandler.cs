/*
 * Adds the shared SEO file operations to FileLocalHandler. It fetches the HTML template over HTTP,
 * deletes a user's public note file through a recorder resolved from the container, and builds
 * public redirect URLs and a shortened description. Locations are read from appSettings keys on
 * each call, and the class keeps no state of its own.
 */
using System;
using System.Configuration;
using System.Net;
using Evrifen.Service.Utilities;
using NLog;
using Unity;

namespace Common.Core.Files.Recorders
{
    public abstract class SeoFileLocalHandler : FileLocalHandler
    {
        protected SeoFileLocalHandler(ILogger logger) : base(logger)
        {
        }

        /// <summary>
        /// Downloads template.seo.html from the public-files-seo-location folder. A download
        /// failure surfaces as the WebClient exception, while an empty body is logged and turned
        /// into a plain Exception.
        /// </summary>
        public string GetSeoTemplateContent()
        {
            var url = $"{ConfigurationManager.AppSettings["public-files-seo-location"]}/template.seo.html";
            var webClient = new WebClient();
            var html = webClient.DownloadString(url);
            if (html.IsNullOrEmpty())
            {
                var message = $"Error occured. Template {url} cannot be empty.";
                Logger.Error(message);
                throw new Exception(message);
            }
            return html;
        }

        /// <summary>
        /// Delete public html file from public location
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="noteid"></param>
        public void Delete(string userid, Guid noteid)
        {
            if (userid.IsNullOrEmpty()) throw new ArgumentNullException("userid");
            if (noteid.Equals(Guid.Empty)) throw new ArgumentNullException("noteid");

            // InitData runs before DeleteFile because UserNoteFileRecorder builds its paths from
            // the user id and note Guid that InitData stores.
            var userNoteFileRecorder = Container.Resolve<IUserNoteFileRecorder>();
            Logger.Info("Initialize recorder data...");
            userNoteFileRecorder.InitData(userid, noteid);
            Logger.Info("Delete file");
            userNoteFileRecorder.DeleteFile();
        }

        /// <summary>
        /// Delete public html file from public location
        /// </summary>
        public void Delete(string userId, string entityId)
        {
            if (userId.IsNullOrEmpty()) throw new ArgumentNullException("userId");
            if (entityId.IsNullOrEmpty()) throw new ArgumentNullException("entityId");

            // A string entity id goes to the global-note recorder instead of the per-note one,
            // with the same InitData-then-DeleteFile order.
            var userGlobalNoteFileRecorder = Container.Resolve<IUserGlobalNoteFileRecorder>();
            Logger.Info("Initialize recorder data...");
            userGlobalNoteFileRecorder.InitData(userId, entityId);
            Logger.Info("Delete file");
            userGlobalNoteFileRecorder.DeleteFile();
        }

        public string GetActivityRedirectUrl(string userId, string activityId)
        {
            return $"{ConfigurationManager.AppSettings["public-client-location"]}/profil.activity/{userId}/{activityId}";
        }

        public string GetUserMovieRedirectUrl(string userId, string movieId)
        {
            return $"{ConfigurationManager.AppSettings["public-client-location"]}/profil.movie.note/{userId}/{movieId}";
        }

        /// <summary>
        /// Season and episode URLs share the profil.episode.note segment, and the episode form only
        /// appends episodeId. For example, user u1, series s1, season 2 and episode 5 give
        /// {public-client-location}/profil.episode.note/u1/s1/2/5.
        /// </summary>
        public string GetUserSeasonRedirectUrl(string userId, string seriesId, string seasonId)
        {
            return $"{ConfigurationManager.AppSettings["public-client-location"]}/profil.episode.note/{userId}/{seriesId}/{seasonId}";
        }

        public string GetUserEpisodeRedirectUrl(string userId, string seriesId, string seasonId, string episodeId)
        {
            return $"{ConfigurationManager.AppSettings["public-client-location"]}/profil.episode.note/{userId}/{seriesId}/{seasonId}/{episodeId}";
        }

        /// <summary>
        /// Example: a 200-character text becomes its first 108 characters plus "...voir la
        /// critique", while a 40-character text is kept whole with the suffix. A null description
        /// throws NullReferenceException.
        /// </summary>
        public string GetComputedDescription(string description)
        {
            // Keep at most the first 108 characters of the description,
            // followed by a link label to the full review
            return (description.Length < 108 ? description : description.Substring(0, 108)) + "...voir la critique";
        }
    }
}
