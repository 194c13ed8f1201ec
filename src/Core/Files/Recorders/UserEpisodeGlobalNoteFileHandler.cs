/*
 * Publishes a user's global note page for one series episode. Upload validates the ids and loads
 * the series, season and episode. It then walks the user's own liked series, liked season and
 * liked episode, failing with a plain Exception at the first missing link. The global note
 * computed from the liked episode goes into the title, and the description falls back through
 * several sources. The filled template is uploaded over FTP, keyed by user and episode id.
 */
using System;
using System.Linq;
using System.Net;
using Common.Containers;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using NLog;
using Unity;

namespace Common.Core.Files.Recorders
{
    public class UserEpisodeGlobalNoteFileHandler : SeoFileLocalHandler, IUserEpisodeGlobalNoteFileHandler
    {
        #region Constructors
        public UserEpisodeGlobalNoteFileHandler(ILogger logger)
            : base(logger)
        { }

        #endregion

        #region METHODS

        #region ACTION
        
        /// <summary>
        /// Null or empty ids throw ArgumentNullException. After that, an unknown user, series,
        /// season or episode throws its not-exist exception, checked in that order.
        /// </summary>
        public void Upload(string userId, string seriesId, string seasonId, string episodeId)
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

            var userProvider = Container.Resolve<IUserProvider>();
            var user = userProvider.GetUserByIdentifier(userId);
            if (user == null)
            {
                throw new Exceptions.UserNotExistException(userId);
            }
            var seriesProvider = Container.Resolve<ISeriesProvider>();
            var series = seriesProvider.GetSeriesId(seriesId);
            if (series == null)
            {
                throw new Exceptions.SeriesNotExistException(seriesId);
            }
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
            {
                throw new Exceptions.SeasonNotExistException(seriesId, seasonId);
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);

            if (episode == null)
            {
                throw new Exceptions.EpisodeNotExistException(seriesId, seasonId, episodeId);
            }
            
            var content = GetSeoTemplateContent();

            // The episode must also be in the user's followed data, matched by id at series, then
            // season, then episode level. Entries with null references never match because of the
            // ?. comparisons.
            var seriesLiked =
                user.Series?.Elements?.FirstOrDefault(a => a.Series?.Id == seriesId);
            if (seriesLiked == null)
            {
                throw new Exception($"user {userId} has not series {seriesId}");
            }

            var seasonLiked =
                seriesLiked.SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId);
            if (seasonLiked == null)
            {
                throw new Exception($"user series  {seriesId} has not season {seasonId}");
            }

            var episodeLiked = seasonLiked.EpisodeLikeds?.FirstOrDefault(a => a.Episode?.Id == episodeId);
            if (episodeLiked == null)
            {
                throw new Exception($"user series {seriesId} season {seasonId} has not episode {episodeId}");
            }
            var globalNoteProvider = Container.Resolve<Common.SharedObject.Cinemas.IGlobalNoteProvider>();
            var globalNote = globalNoteProvider.GetGlobalNote(episodeLiked);

            // Example: global note 3, episode 5 and season 1 give "3/5 pour l'épisode 5 - saison 1
            // de " followed by a second space and the series name.
            var title = $"{globalNote}/5 pour l'épisode {episode.Position} - saison {season.Position} de  {series.GetName()}";
            // An empty synopsis or the "[vide]" marker falls back to the title.
            var synopsis = episode.Synopsis.IsNullOrEmpty() || episode.Synopsis == "[vide]" ? title : episode.Synopsis;
            var evaluatedItemNote = episode.Critics.FirstOrDefault(a => a.Noter == userId);
            var evaluatedItemScenario = Container.Resolve<Common.SharedObject.Conversations.IEvaluatedItemFinder>().GetResponse(episode.LocalCritics, userId, EvaluateElementType.Scenario);
           

            // The user's critic comment overrides the synopsis. The scenario evaluation's comment
            // is used only when the user has no critic at all, so a critic with an empty comment
            // keeps the synopsis.
            if (evaluatedItemNote != null && !evaluatedItemNote.Comment.IsNullOrEmpty())
            {
                synopsis = evaluatedItemNote.Comment;
            }
            if (evaluatedItemNote == null)
            {
                if (evaluatedItemScenario != null &&!evaluatedItemScenario.Comment.IsNullOrEmpty())
                {
                    synopsis = evaluatedItemScenario.Comment;
                }
            }

            // Uses the season photo when it is set, otherwise the series image. The card type is
            // always the plain summary, whatever the image size.
            var image = season.Photo.IsNullOrEmpty() ? series.GetImage() : season.Photo;
            var twitterInfo = new TwitterSeoInfo
            {
                Image = image,
                CardType = TwitterSeoInfoCardConst.Summary
            };
            // The title and description are HTML-encoded before accents are replaced. The redirect
            // points to the user's episode page.
            content = content
                .Replace("{{card_type}}", twitterInfo.CardType)
                .Replace("{{title}}", WebUtility.HtmlEncode(title)
                    .ReplaceAccentsByIsoCode())
                .Replace("{{description}}", WebUtility.HtmlEncode(synopsis)
                    .ReplaceAccentsByIsoCode())
                .Replace("{{image}}", twitterInfo.Image)
                .Replace("{{redirect_url}}", GetUserEpisodeRedirectUrl(userId, seriesId, seasonId, episodeId));
            var seriesIndexFileRecorder = Container.Resolve<IUserGlobalNoteFileRecorder>(GetLoggerParam());
            Logger.Info("Initialize recorder data...");
            // The recorder is keyed by user and episode id, and InitData must come before the FTP
            // save.
            seriesIndexFileRecorder.InitData(userId, episode.Id);
            Logger.Info("Saving file by ftp");
            seriesIndexFileRecorder.SaveFileByFtp(content);
        }
      
        #endregion

        #endregion

    }
}
