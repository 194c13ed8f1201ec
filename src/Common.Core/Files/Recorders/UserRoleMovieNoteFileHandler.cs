/*
 * Publishes the SEO page for a user's note on an actor's role in a movie, with the same steps as
 * the episode variant: validate, load, find the note among the movie's actors, fill the template
 * and upload by FTP. Afterwards the user's global movie note page is rebuilt in the same call.
 */
using Evrifen.Service.Utilities;
using System;
using System.Linq;
using System.Net;
using Unity;
using Common.Core.Images.Recorders;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using NLog;

namespace Common.Core.Files.Recorders
{
    public class UserRoleMovieNoteFileHandler:SeoFileLocalHandler,
        IUserRoleMovieNoteFileHandler
    {
        public UserRoleMovieNoteFileHandler(ILogger logger)
            : base(logger)
        {
        }
        public void Upload(string userId, string movieId, Guid roleNoteId,string activityId)
        {
            if (userId.IsNullOrEmpty()) throw new ArgumentNullException("userId");
            if (movieId.IsNullOrEmpty()) throw new ArgumentNullException("movieId");
            if (activityId.IsNullOrEmpty()) throw new ArgumentNullException("activityId");
            if (roleNoteId.Equals(Guid.Empty)) throw new ArgumentNullException("roleNoteId");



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

            // The role note is found among the movie's actors by roleNoteId; the actor matched by
            // the note's person id only supplies the role label, while the names come from
            // note.Person.
            var note = Container.Resolve<IEvaluatedItemFinder>()
                .GetResponse(movie.Actors, roleNoteId);

            var seoTemplateContent = GetSeoTemplateContent();

            var title = $"{note.Note}/5 pour {note.Person.GetName()} dans {movie.GetName()}";

            var actor = movie.Actors.FirstOrDefault(a => a.Id == note.Person.Id);
            
            var roleLabel = actor.Role.IsNullOrEmpty() ? "" : $"({actor.Role})";

            // Without a user comment, the description is computed from the note, person, role
            // label, movie name and release date formatted as dd/MM/yyyy.
            var description = note.Comment.IsNullOrEmpty()
                ? GetComputedDescription($"{note.Note}/5 pour la performance de {note.Person.GetName()} {roleLabel} dans {movie.GetName()} sortis le {movie.ReleaseDate:dd/MM/yyyy}")
                : note.Comment;


            // The image is generated from the user, movie and note ids, with no season or episode
            // parts.
            var imageUrl = Container
                .Resolve<IUserNoteImageGenerator>(
                    GetLoggerParam())
                .GetImage(userId, movieId, note.Id.ToString());


            // The large summary card type is used, and only the title and description are
            // HTML-encoded.
            seoTemplateContent = seoTemplateContent
                .Replace("{{card_type}}", TwitterSeoInfoCardConst.SummaryLarge)
                .Replace("{{title}}", WebUtility.HtmlEncode(title).ReplaceAccentsByIsoCode())
                .Replace("{{description}}", WebUtility.HtmlEncode(description).ReplaceAccentsByIsoCode())
                .Replace("{{image}}", imageUrl)
                .Replace("{{redirect_url}}", GetActivityRedirectUrl(userId, activityId));

            var recorder = Container
                .Resolve<IUserNoteFileRecorder>(
                    GetLoggerParam());

            Logger.Info("Initialize recorder data...");
            // The recorder is given the user and role-note ids before the save.
            recorder.InitData(userId, roleNoteId);

            Logger.Info("Saving file by ftp");
                recorder
                    .SaveFileByFtp(seoTemplateContent);

            Logger.Info("update global note seo file");
            // Runs synchronously after the role file is saved and is keyed only by user and movie.
            Container
                .Resolve<IUserMovieGlobalNoteFileHandler>(
                    GetLoggerParam())
                .Upload(userId,movieId);
        }
    }
}
