/*
 * Publishes the SEO page for a user's overall note on a series. Upload loads the user and series,
 * reads the user's liked-series entry for the note value, picks a description from the series and
 * the user's critics, fills the SEO template with the series image and a summary card, and uploads
 * it by FTP through a global note recorder keyed by user and series.
 */
using Evrifen.Service.Utilities;
using System;
using System.Linq;
using System.Net;
using Unity;
using Common.Exceptions;
using Common.Providers._Series;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using NLog;

namespace Common.Core.Files.Recorders
{

    public class UserSeriesGlobalNoteFileHandler : SeoFileLocalHandler,
        IUserSeriesGlobalNoteFileHandler
    {
        public UserSeriesGlobalNoteFileHandler(ILogger logger)
            : base(logger)
        {
        }
        public void Upload(string userId, string seriesId)
        {
            if (userId.IsNullOrEmpty()) throw new ArgumentNullException("userId");
            if (seriesId.IsNullOrEmpty()) throw new ArgumentNullException("seriesId");


            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);

            if (user == null)
            {
                throw new UserNotExistException(userId);
            }

            var series = Container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);

            if (series == null)
            {
                throw new MovieNotExistException(seriesId);
            }

            var seoTemplateContent = GetSeoTemplateContent();


            // The user must already hold a liked entry for this series; entries with a null Series
            // are skipped rather than failing the match.
            var seriesLiked = user.Series.Elements.FirstOrDefault(a => a.Series?.Id == series.Id);

            if (seriesLiked == null)
            {
                throw new MovieLikedNotExistException(user.Id, series.Id);
            }

            // The note value is the Degree of the first critic on the liked entry; when there is
            // none it is null and the title starts with /5.
            var criticValue = seriesLiked.Critics.FirstOrDefault()?.Degree;

            var defaultTitle = $"{criticValue}/5 pour le film {series.GetName()}";

            // Description precedence: the user's series critic comment if non-empty; else, only
            // when the user has no series critic at all, the scenario critic comment; else the
            // synopsis, or the title when the synopsis is empty. Example: a user critic with an
            // empty comment plus a scenario comment still yields the synopsis.
            var description = series.Synopsis.IsNullOrEmpty() ? defaultTitle : series.Synopsis;


            var userCritic = series.Critics.FirstOrDefault(a => a.Noter == userId);

            var scenarioCritic = Container.Resolve<IEvaluatedItemFinder>()
                .GetResponse(series.LocalCritics, userId, EvaluateElementType.Scenario);


            if (userCritic != null && !userCritic.Comment.IsNullOrEmpty())
            {
                description = userCritic.Comment;
            }


            if (userCritic == null && scenarioCritic != null && !scenarioCritic.Comment.IsNullOrEmpty())
            {
                description = scenarioCritic.Comment;
            }


            // The plain summary card is used with the series image, not a generated note image.
            var twitterInfo = new TwitterSeoInfo
            {
                Image = series.GetImage(),
                CardType = TwitterSeoInfoCardConst.Summary
            };


            // The redirect points at the user's page for this series, built by
            // GetUserMovieRedirectUrl.
            seoTemplateContent = seoTemplateContent
                .Replace("{{card_type}}", twitterInfo.CardType)
                .Replace("{{title}}", WebUtility.HtmlEncode(defaultTitle).ReplaceAccentsByIsoCode())
                .Replace("{{description}}", WebUtility.HtmlEncode(description).ReplaceAccentsByIsoCode())
                .Replace("{{image}}", twitterInfo.Image)
                .Replace("{{redirect_url}}", GetUserMovieRedirectUrl(userId,series.Id));

            var recorder = Container
                .Resolve<IUserGlobalNoteFileRecorder>(
                    GetLoggerParam());

            Logger.Info("Initialize recorder data...");
            // The recorder receives the user and series ids before the upload.
            recorder.InitData(userId, series.Id);

            Logger.Info("Saving file by ftp");
            recorder
                .SaveFileByFtp(seoTemplateContent);
        }
    }
}
