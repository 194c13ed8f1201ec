/*
 * Publishes the SEO page for one category rating that a user gave to a movie, then refreshes the
 * user's global note page for that movie. Upload checks the identifiers and confirms that the user
 * and movie exist. It picks the rating from the movie's local critics by its id, fills the SEO
 * template, and uploads the result over FTP.
 */
using System;
using System.Net;
using Common.Containers;
using Common.Core.Images.Recorders;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using NLog;
using Unity;

namespace Common.Core.Files.Recorders
{
    public class UserCategoryMovieNoteFileHandler : SeoFileLocalHandler, IUserCategoryMovieNoteFileHandler
    {
        #region Constructors

        public UserCategoryMovieNoteFileHandler(ILogger logger)
            : base(logger) { }

        #endregion

        #region METHODS

        #region ACTION
        /// <summary>
        /// Null or empty ids and Guid.Empty raise ArgumentNullException. An unknown user or movie
        /// raises the matching not-exist exception.
        /// </summary>
        public void Upload(string userId, string movieId, Guid categoryNoteId, string activityId)
        {
            if (userId.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(userId));
            }
            if (movieId.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(movieId));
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
            var movieProvider = Container.Resolve<IMoviesProvider>();
            var movie = movieProvider.GetMovieById(movieId);
            
            if (movie == null)
            {
                throw new MovieNotExistException(movieId);
            }
            var evaluatedItemFinder = Container.Resolve<Common.SharedObject.Conversations.IEvaluatedItemFinder>();
            var evaluatedItem = evaluatedItemFinder.GetResponse(movie.LocalCritics, categoryNoteId);

            var content = GetSeoTemplateContent();
            var categoryNoteLabel = Container.Resolve<ICategoryLabelProvider>().GetLongLabel(evaluatedItem.Type);
            var title = $"{evaluatedItem.Note}/5 pour {categoryNoteLabel} du film {movie.GetName()}";
            // Without a comment, the computed description also states the release date, formatted
            // as two-digit day, two-digit month and four-digit year.
            var description =
                evaluatedItem.Comment.IsNullOrEmpty() ? GetComputedDescription($"{evaluatedItem.Note}/5 pour {categoryNoteLabel} du film {movie.GetName()} sortis le {movie.ReleaseDate:dd/MM/yyyy}") : evaluatedItem.Comment;
         
            var cover = movie.GetImage();

            // The card image is generated for this user, movie and rating id rather than taken
            // from the movie.
            var image = Container.Resolve<IUserNoteImageGenerator>(GetLoggerParam()).GetImage(userId, movieId, evaluatedItem.Id.ToString());

            // Title and description are HTML-encoded and then accent-replaced. The image and
            // redirect URL go in unchanged, and the card is always the large summary.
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
            // The recorder is keyed by user and rating id and must be initialized before the save.
            seriesIndexFileRecorder.InitData(userId, categoryNoteId);
            Logger.Info("Saving file by ftp");
            seriesIndexFileRecorder.SaveFileByFtp(content);

            Logger.Info("update global note seo file");
            // Runs only after the category page has been uploaded.
            var globalNoteHandler = Container.Resolve<IUserMovieGlobalNoteFileHandler>(GetLoggerParam());
            globalNoteHandler.Upload(userId, movieId);
        }

       
        
        #endregion

        #endregion

    }
}
