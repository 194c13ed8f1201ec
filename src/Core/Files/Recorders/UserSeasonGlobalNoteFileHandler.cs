/*
 * Generates and uploads the shareable HTML page for a user's grade on one season of a series.
 * Upload loads the user, the series and the season, then requires that the user holds a liked
 * entry for the series and, within it, for the season. The grade comes from the first critic on
 * that season entry. Title, description and image are filled into the SEO template. The page is
 * written through the global note recorder keyed by season id, so it lands in the same
 * Users/{user}/Notes folder as movie note pages.
 */
using Unity;
using Evrifen.Service.Utilities;
using Common.Exceptions;
using Common.Providers._Series;
using Common.Providers.Users;
using System;
using System.Linq;
using System.Net;
using NLog;

namespace Common.Core.Files.Recorders
{
    public class UserSeasonGlobalNoteFileHandler : SeoFileLocalHandler, IUserSeasonGlobalNoteFileHandler
    {
        public UserSeasonGlobalNoteFileHandler(ILogger logger) : base(logger)
        {
        }

        public void Upload(string userId, string seriesId, string seasonId)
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

            // first, get user, serie, season and global note user.
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
            if (user == null)
            {
                throw new UserNotExistException(userId);
            }

            var serie = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (serie == null)
            {
                throw new SeriesNotExistException(seriesId);
            }

            var season = serie.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
            {
                throw new SeasonNotExistException(seriesId, seasonId);
            }

            // get the content to save
            var fileContent = GetSeoTemplateContent();

            var serieLiked = user.Series?.Elements?.FirstOrDefault(a => a.Series?.Id == seriesId);
            if (serieLiked == null)
            {
                // A missing liked series or season entry throws a plain Exception, not a typed
                // not-exist exception.
                throw new Exception(string.Format("user {0} has not series {1}", userId, seriesId));
            }

            var seasonLiked = serieLiked.SeasonLikeds?.FirstOrDefault(a => a.Season?.Id == seasonId);
            if (seasonLiked == null)
            {
                throw new Exception(string.Format("user series  {0} has not season {1}", seriesId, seasonId));
            }

            // Degree is nullable here: with no critics, grade is null and string.Format prints
            // nothing, giving a title like "/5 pour la saison 2 de  X".
            var grade = seasonLiked.Critics.FirstOrDefault()?.Degree;

            // define the seo info
            var title = string.Format("{0}/5 pour la saison {1} de  {2}", grade, season.Position, serie.GetName());
            // A synopsis that is empty or exactly "[vide]" is treated as absent, and the title is
            // used instead.
            var description = serie.Synopsis.IsNullOrEmpty() || serie.Synopsis == "[vide]" ? title : serie.Synopsis;
            // The season photo is preferred; the series image is used when the season has none.
            var image = season.Photo.IsNullOrEmpty() ? serie.GetImage() : season.Photo;

            // twitter card info
            var cardInfo = new TwitterSeoInfo
            {
                Image = image,
                CardType = TwitterSeoInfoCardConst.Summary
            };

            fileContent = fileContent
                .Replace("{{card_type}}", cardInfo.CardType)
                .Replace("{{title}}", WebUtility.HtmlEncode(title).ReplaceAccentsByIsoCode())
                .Replace("{{description}}", WebUtility.HtmlEncode(description).ReplaceAccentsByIsoCode())
                .Replace("{{image}}", cardInfo.Image)
                .Replace("{{redirect_url}}", GetUserSeasonRedirectUrl(userId, seriesId, seasonId));

            var recorder = Container.Resolve<IUserGlobalNoteFileRecorder>(GetLoggerParam());
            Logger.Info("Initialize recorder data...");
            recorder.InitData(userId, season.Id);
            Logger.Info("Saving file by ftp");
            recorder.SaveFileByFtp(fileContent);
        }
    }
}
