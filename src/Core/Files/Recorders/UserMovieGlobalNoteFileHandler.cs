/*
 * Generates and uploads the shareable HTML page for a user's global note on a movie. Upload checks
 * the ids, loads the user and the movie, requires that the user has this movie among their liked
 * movies, and asks the global note provider for the grade. It then fills the SEO template
 * placeholders with a title, a description chosen by precedence and the movie image. Finally it
 * hands the page to the global note recorder, which places it under the user's Notes folder keyed
 * by movie id and sends it by FTP.
 */
using Unity;
using Evrifen.Service.Utilities;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using System;
using System.Linq;
using System.Net;
using NLog;

namespace Common.Core.Files.Recorders
{
    public class UserMovieGlobalNoteFileHandler : SeoFileLocalHandler, IUserMovieGlobalNoteFileHandler
    {
        public UserMovieGlobalNoteFileHandler(ILogger logger):
            base(logger)
        {
        }

        public void Upload(string userId, string movieId)
        {
            if (userId.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(userId));
            }

            if (movieId.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(movieId));
            }

            // first, get user, movie and global note.
            var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
            if (user == null)
            {
                throw new UserNotExistException(userId);
            }

            var movie = Container.Resolve<IMoviesProvider>().GetMovieById(movieId);
            if (movie == null)
            {
                throw new MovieNotExistException(movieId);
            }

            // get the content to save
            var fileContent = GetSeoTemplateContent();

            // The user must hold a liked entry for this movie, because the grade is computed from
            // that entry; without it the upload stops with MovieLikedNotExistException.
            var movieLike = user.Movies.Elements.FirstOrDefault(a => a.Movie.Id == movie.Id);
            if (movieLike == null)
            {
                throw new MovieLikedNotExistException(user.Id, movie.Id);
            }

            double grade = Container.Resolve<IGlobalNoteProvider>().GetGlobalNote(movieLike);

            // define the seo info
            var title = string.Format("{0}/5 pour le film {1}", grade, movie.GetName());
            // Description precedence: the synopsis, or the title when the synopsis is empty; then
            // the user's own critic comment if it is non-empty; a non-empty scenario response
            // comment takes over only when the user has no critic on the movie at all.
            var description = movie.Synopsis.IsNullOrEmpty() ? title : movie.Synopsis;

            // get the user critic
            var userCritic = movie.Critics.FirstOrDefault(a => a.Noter == userId);
            var scenarioResponse = Container.Resolve<IEvaluatedItemFinder>().GetResponse(movie.LocalCritics, userId, EvaluateElementType.Scenario);
            if (userCritic != null && !userCritic.Comment.IsNullOrEmpty())
            {
                description = userCritic.Comment;
            }
            if (userCritic == null && scenarioResponse != null && !scenarioResponse.Comment.IsNullOrEmpty())
            {
                description = scenarioResponse.Comment;
            }

            // twitter card info
            var cardInfo = new TwitterSeoInfo
            {
                Image = movie.GetImage(),
                CardType = TwitterSeoInfoCardConst.Summary
            };

            // Title and description are HTML-encoded before ReplaceAccentsByIsoCode; card type and
            // image go in as they are.
            fileContent = fileContent
                .Replace("{{card_type}}", cardInfo.CardType)
                .Replace("{{title}}", WebUtility.HtmlEncode(title).ReplaceAccentsByIsoCode())
                .Replace("{{description}}", WebUtility.HtmlEncode(description).ReplaceAccentsByIsoCode())
                .Replace("{{image}}", cardInfo.Image)
                .Replace("{{redirect_url}}", GetUserMovieRedirectUrl(userId, movieId));

            var recorder = Container.Resolve<IUserGlobalNoteFileRecorder>(GetLoggerParam());
            Logger.Info("Initialize recorder data...");
            recorder.InitData(userId, movieId);
            Logger.Info("Saving file by ftp");
            recorder.SaveFileByFtp(fileContent);
        }
    }
}
