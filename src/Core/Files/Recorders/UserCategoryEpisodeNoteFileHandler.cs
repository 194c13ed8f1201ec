/*
 * Publishes the SEO page for one category rating that a user gave to a series episode, then
 * refreshes that user's global note page for the same episode. Upload validates every identifier
 * and confirms that the user, series, season and episode exist. It then finds the rating among the
 * episode's local critics by its id. It fills the shared SEO template with a title, description,
 * generated image and activity redirect URL, and sends the result over FTP through a note file
 * recorder.
 */
using System;
using System.Linq;
using System.Net;
using Common.Containers;
using Common.Core.Images.Recorders;
using Common.Exceptions;
using Common.Providers.Users;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using Common.Providers._Series;
using Common.SharedObject.ESeries;
using NLog;
using Unity;

namespace Common.Core.Files.Recorders
{
    public class UserCategoryEpisodeNoteFileHandler : SeoFileLocalHandler, IUserCategoryEpisodeNoteFileHandler
    {
        #region Constructors

        public UserCategoryEpisodeNoteFileHandler(ILogger logger)
            : base(logger) { }

        #endregion

        #region METHODS

        #region ACTION
        /// <summary>
        /// Any null or empty id, or Guid.Empty, throws ArgumentNullException. After that, a missing
        /// user, series, season or episode raises its own not-exist exception, checked in that
        /// order.
        /// </summary>
        public void Upload(string userId, string seriesId, string seasonId, string episodeId, Guid categoryNoteId, string activityId)
        {
            if (userId.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(userId));
            }
            if (seriesId.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(seriesId));
            }

            if (seasonId.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(seasonId));
            }

            if (episodeId.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(episodeId));
            }

            if (activityId.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(activityId));
            }

            if (categoryNoteId.Equals(Guid.Empty))
            {
                throw new ArgumentNullException(nameof(categoryNoteId));
            }

            var userProvider = Container.Resolve<IUserProvider>();
            if (userProvider.GetUserByIdentifier(userId) == null)
            {
                throw new UserNotExistException(userId);
            }
            var seriesProvider = Container.Resolve<ISeriesProvider>();
            Series series = seriesProvider.GetSeriesId(seriesId);
            if (series == null)
            {
                throw new SeriesNotExistException(seriesId);
            }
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
            var evaluatedItemFinder = Container.Resolve<Common.SharedObject.Conversations.IEvaluatedItemFinder>();
            var evaluatedItem = evaluatedItemFinder.GetResponse(episode.LocalCritics, categoryNoteId);
         
            var content = GetSeoTemplateContent();
            var categoryNoteLabel = Container.Resolve<ICategoryLabelProvider>().GetLongLabel(evaluatedItem.Type);
            // Example: note 4, label L, episode position 3 and season position 2 give "4/5 pour L
            // d'Ep3-S2 de " followed by the series name.
            var title = $"{evaluatedItem.Note}/5 pour {categoryNoteLabel} d'Ep{episode.Position}-S{season.Position} de {series.GetName()}";
            // The rating's own comment is the description when it is present. Otherwise a computed
            // description built from a similar sentence is used.
            var description = evaluatedItem.Comment.IsNullOrEmpty() ? GetComputedDescription($"{evaluatedItem.Note}/5 pour {categoryNoteLabel} de l'Ep{episode.Position}-S{season.Position} de {series.GetName()}") : evaluatedItem.Comment;

            var image = Container.Resolve<IUserNoteImageGenerator>(GetLoggerParam()).GetImage(userId, seriesId, seasonId, episodeId, evaluatedItem.Id.ToString());
            // The title and description are HTML-encoded before accents are replaced. The image
            // and redirect URL are inserted unchanged, and the card is always the large summary.
            content = content
                .Replace("{{card_type}}", TwitterSeoInfoCardConst.SummaryLarge)
                .Replace("{{title}}", WebUtility.HtmlEncode(title)
                    .ReplaceAccentsByIsoCode())
                .Replace("{{description}}", WebUtility.HtmlEncode(description)
                    .ReplaceAccentsByIsoCode())
                .Replace("{{image}}", image)
                .Replace("{{redirect_url}}", GetActivityRedirectUrl(userId, activityId));
            var seriesIndexFileRecorder = Container.Resolve<IUserNoteFileRecorder>(GetLoggerParam());
            Logger.Info("Initialize recorder data...");
            // InitData runs before SaveFileByFtp so that the recorder is bound to this user and
            // rating id.
            seriesIndexFileRecorder.InitData(userId, categoryNoteId);
            Logger.Info("Saving file by ftp");
            seriesIndexFileRecorder.SaveFileByFtp(content);

            // The global page is refreshed only after the category file has been uploaded, so an
            // exception here leaves the category page already saved.
            Logger.Info("update global note seo file");
            var globalNoteHandler = Container.Resolve<IUserEpisodeGlobalNoteFileHandler>(GetLoggerParam());
            globalNoteHandler.Upload(userId, seriesId, seasonId, episodeId);
        }


        
        #endregion

        #endregion

    }
}
