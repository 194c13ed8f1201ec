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


            var seriesLiked = user.Series.Elements.FirstOrDefault(a => a.Series?.Id == series.Id);

            if (seriesLiked == null)
            {
                throw new MovieLikedNotExistException(user.Id, series.Id);
            }

            var csriticValue = seriesLiked.Critics.FirstOrDefault()?.Degree;

            var defaultTitle = $"{csriticValue}/5 pour le film {series.GetName()}";

            var description = series.Synopsis.IsNullOrEmpty() ? defaultTitle : series.Synopsis;


            var scenarioCritic = series.Critics.FirstOrDefault(a => a.Noter == userId);

            var localCriticScenarioCritic = Container.Resolve<IEvaluatedItemFinder>()
                .GetResponse(series.LocalCritics, userId, EvaluateElementType.Scenario);


            if (scenarioCritic != null && !scenarioCritic.Comment.IsNullOrEmpty())
            {
                description = scenarioCritic.Comment;
            }


            if (scenarioCritic == null && localCriticScenarioCritic != null && !localCriticScenarioCritic.Comment.IsNullOrEmpty())
            {
                description = localCriticScenarioCritic.Comment;
            }


            var twitterInfo = new TwitterSeoInfo
            {
                Image = series.GetImage(),
                CardType = "summary"
            };


            seoTemplateContent = seoTemplateContent
                .Replace("{{card_type}}", twitterInfo.CardType)
                .Replace("{{title}}", WebUtility.HtmlEncode(defaultTitle).ReplaceAccentsByIsoCode())
                .Replace("{{description}}", WebUtility.HtmlEncode(description).ReplaceAccentsByIsoCode())
                .Replace("{{image}}", twitterInfo.Image)
                .Replace("{{redirect_url}}", GetUserMovieRedirectUrl(userId,series.Id));

            var initialized = Container
                .Resolve<IUserGlobalNoteFileRecorder>(
                    GetLoggerParam());

            Logger.Info("Initialize recorder data...");
            initialized.InitData(userId, series.Id);

            Logger.Info("Saving file by ftp");
            initialized
                .SaveFileByFtp(seoTemplateContent);
        }
    }
}
