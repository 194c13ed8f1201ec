/*
 * Builds and publishes the SEO page for a user's note on an actor's role in one episode. Upload
 * validates the ids, loads the series down to the episode, finds the role note among the episode's
 * actors, fills the inherited SEO template with title, description, generated image and redirect
 * URL, and sends it by FTP through a note file recorder. It then rebuilds the user's global note
 * page for the same episode in the same call, so a failure there reaches the caller after the role
 * file is already saved.
 */
using Evrifen.Service.Utilities;
using System;
using System.Linq;
using System.Net;
using Unity;
using Common.Core.Images.Recorders;
using Common.Exceptions;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;
using NLog;

namespace Common.Core.Files.Recorders
{

    public class UserRoleEpisodeNoteFileHandler : SeoFileLocalHandler,
        IUserRoleEpisodeNoteFileHandler
    {
        public UserRoleEpisodeNoteFileHandler(ILogger logger)
            : base(logger)
        {
        }
        public void Upload(string userId, string seriesId, string seasonId, string episodeId, Guid roleNoteId,string activityId)
        {
            // Every id must be present, and an empty Guid for the role note is rejected like a
            // null argument.
            if (userId.IsNullOrEmpty()) throw new ArgumentNullException("userId");
            if (seriesId.IsNullOrEmpty()) throw new ArgumentNullException("seriesId");
            if (seasonId.IsNullOrEmpty()) throw new ArgumentNullException("seasonId");
            if (episodeId.IsNullOrEmpty()) throw new ArgumentNullException("episodeId");
            if (activityId.IsNullOrEmpty()) throw new ArgumentNullException("activityId");
            if (roleNoteId.Equals(Guid.Empty)) throw new ArgumentNullException("roleNoteId");


            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);

            if (user == null)
            {
                throw new UserNotExistException(userId);
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);

            if (series == null)
            {
                throw new SeriesNotExistException(seriesId);
            }

            // A null Seasons or Episodes collection is treated like a missing entry and reported
            // with the matching not-found exception.
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);

            if (season == null)
            {
                throw new SeasonNotExistException(seriesId, seasonId);
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);

            if (episode == null)
            {
                throw new EpisodeNotExistException(seriesId, seasonId, episodeId);
            }

            // The note is looked up among the episode's actors by roleNoteId, and the actor is
            // then matched by the note's person id to read its full name and role.
            var note = Container.Resolve<IEvaluatedItemFinder>()
                .GetResponse(episode.Actors, roleNoteId);

            var seoTemplateContent = GetSeoTemplateContent();

            var actor = episode.Actors.FirstOrDefault(a => a.Id == note.Person.Id);

            // Example: note 4 for an actor in episode position 3 of season position 2 gives 4/5
            // pour, the full name, then dans Ep3-S2 de and the series name.
            var title = $"{note.Note}/5 pour {actor.FullName} dans Ep{episode.Position}-S{season.Position} de {series.GetName()}";

            // The role appears in parentheses only when set; otherwise the label is empty.
            var roleLabel = actor.Role.IsNullOrEmpty() ? "" : $"({actor.Role})";

            // A user comment takes priority; without one, a sentence built from the note, actor,
            // role and episode goes through GetComputedDescription.
            var description = note.Comment.IsNullOrEmpty()
                ? GetComputedDescription( $"{note.Note}/5 pour la performance de {actor.FullName} {roleLabel} dans l'Ep{episode.Position}-S{season.Position}  de série {series.GetName()}")
                : note.Comment;


            var imageUrl = Container
                .Resolve<IUserNoteImageGenerator>(
                    GetLoggerParam())
                .GetImage(userId, seriesId, seasonId, episodeId, note.Id.ToString());



            // Title and description are HTML-encoded and then have accents converted; the image
            // URL and redirect URL are inserted without encoding.
            seoTemplateContent = seoTemplateContent
                .Replace("{{card_type}}", TwitterSeoInfoCardConst.SummaryLarge)
                .Replace("{{title}}", WebUtility.HtmlEncode(title).ReplaceAccentsByIsoCode())
                .Replace("{{description}}", WebUtility.HtmlEncode(description).ReplaceAccentsByIsoCode())
                .Replace("{{image}}", imageUrl)
                .Replace("{{redirect_url}}", GetActivityRedirectUrl(userId,activityId));

            var recorder = Container
                .Resolve<IUserNoteFileRecorder>(
                    GetLoggerParam());

            Logger.Info("Initialize recorder data...");
            // InitData hands the recorder the user id and role-note id and is called before
            // SaveFileByFtp.
            recorder.InitData(userId, roleNoteId);

            Logger.Info("Saving file by ftp");
                recorder
                        .SaveFileByFtp(seoTemplateContent);

            Logger.Info("update global note seo file");

            Container
                .Resolve<IUserEpisodeGlobalNoteFileHandler>(
                    GetLoggerParam())
                .Upload(userId, seriesId, seasonId, episodeId);
        }
    }
}
