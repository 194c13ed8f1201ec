/*
 * Attaches and detaches images on a user's category note for a movie, and mirrors each change in
 * the category note with the same Guid on the movie itself. Upload validates the identifiers,
 * loads the user and movie, writes the base64 image through the category-note recorder under a new
 * photo identifier, then adds one Photo object to the user's note and, when the movie's
 * LocalCritics hold a matching note, to that note too. Delete looks the photo up by public address
 * in the movie's note first and the user's note second, removes the file, and strips the address
 * from both notes. The user is saved before the movie in both methods, and errors are logged and
 * rethrown.
 */
using System;
using System.Linq;
using Evrifen.Service.Utilities;
using NLog;
using Unity;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.Updaters._Series;
using Common.Updaters.Movies;
using Common.Updaters.Users;

namespace Common.Core.Images.Recorders
{
    public class UserMovieCategoryImageHandler : ItemImageHandler, IUserMovieCategoryImageHandler
    {
        #region Public Constructors

        public UserMovieCategoryImageHandler(ILogger logger)
            : base(logger)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Returns the created Photo whether or not the movie had a matching note; the file is
        /// written before either record is changed.
        /// </summary>
        public Photo Upload(string userId, string movieId, Guid categoryNoteId, string imageUriData)
        {
            try
            {
                if (userId.IsNullOrEmpty())
                {
                    throw new ArgumentNullException("userId");
                }

                if (movieId.IsNullOrEmpty())
                {
                    throw new ArgumentNullException("movieId");
                }

                if (imageUriData.IsNullOrEmpty())
                {
                    throw new ArgumentNullException("imageUriData");
                }

                // Guid.Empty counts as a missing note identifier and is reported as an
                // ArgumentNullException.
                if (categoryNoteId.Equals(Guid.Empty))
                {
                    throw new ArgumentNullException("categoryNoteId");
                }

                var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
                if (user == null)
                {
                    throw new UserNotExistException(userId);
                }
                // Both the user and the movie must exist before anything is written; either one
                // missing throws its own not-exist exception.
                var movie = Container.Resolve<IMoviesProvider>().GetMovieById(movieId);
                if (movie == null)
                {
                    throw new MovieNotExistException(movieId);
                }

                var recorder = Container.Resolve<IUserMovieCategoryImageLocalRecorder>();
                var image = Container.Resolve<IPhotoFactory>().CreatePhoto();
                Logger.Info("Initialize recorder data...");
                // The Guid becomes a path segment through ToString, which Delete also uses, so
                // both methods resolve the same folder.
                recorder.InitData(userId, movieId, categoryNoteId.ToString(), image.Id);
                Logger.Info("Saving image by ftp");
                recorder.SaveFileByFtpFromBase64(imageUriData);
                // The public address becomes the photo's Image and is the key that both notes are
                // deduplicated and later searched by.
                image.Image = recorder.GetPublicPathFile();

                var heigthWidth = image.Image.GetHeigthWidthImage();
                image.Height = heigthWidth.Item1;
                image.Width = heigthWidth.Item2;

                // The note is looked up inside the loaded user, and its Photos are edited in place
                // before UpdateUser saves that user.
                var categoryNote = Container.Resolve<IMovieCategoryItemFinder>().Find(user, movieId, categoryNoteId);

                if (categoryNote.Photos == null)
                {
                    categoryNote.Photos = new System.Collections.Generic.List<Photo>();
                }

                // An address already present is not added again, so repeating an upload with the
                // same identifier leaves one entry.
                if (categoryNote.Photos.All(a => a.Image != image.Image))
                {
                    categoryNote.Photos.Add(image);
                }

                Logger.Info("adding image on user note");
                Container.Resolve<IUserUpdater>().UpdateUser(user);

                // The movie side is optional: with no category note of this Guid in LocalCritics
                // the method returns after saving only the user.
                var movieCategoryNote = Container.Resolve<IEvaluatedItemFinder>().FindCategoryNote(movie.LocalCritics, categoryNoteId);
                if (movieCategoryNote == null) return image;

                if (movieCategoryNote.Photos == null)
                {
                    movieCategoryNote.Photos = new System.Collections.Generic.List<Photo>();
                }

                if (movieCategoryNote.Photos.All(a => a.Image != image.Image))
                {
                    // The same Photo instance goes into both notes, so both hold identical
                    // address, identifier and size.
                    movieCategoryNote.Photos.Add(image);
                }

                Logger.Info("adding image on movie data");
                // The movie updater is resolved by the name of EntityUpdaterType.Normal.
                Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);

                return image;
            }
            catch (Exception e)
            {
                Logger.Error(() => e.ToString());
                throw;
            }
        }

        /// <summary>
        /// Nothing is deleted or saved when neither note holds the address; otherwise the file goes
        /// first, then the user, then the movie if it has a matching note.
        /// </summary>
        public void Delete(string userId, string movieId, Guid categoryNoteId, string imageUrl)
        {
            try
            {
                if (userId.IsNullOrEmpty())
                {
                    throw new ArgumentNullException("userId");
                }

                if (movieId.IsNullOrEmpty())
                {
                    throw new ArgumentNullException("movieId");
                }

                if (categoryNoteId.Equals(Guid.Empty))
                {
                    throw new ArgumentNullException("categoryNoteId");
                }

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

                // The movie's note is searched first, so when both notes hold the address the
                // Photo found there supplies the identifier for the recorder.
                var movieCategoryNote = Container.Resolve<IEvaluatedItemFinder>().FindCategoryNote(movie.LocalCritics, categoryNoteId);
                Photo photo = null;
                if (movieCategoryNote != null)
                {
                    photo = movieCategoryNote.Photos?.FirstOrDefault(a => a.Image == imageUrl);
                }

                // The user's note is fetched even when the photo was already found, because it is
                // filtered and saved below in every case.
                var note = Container.Resolve<IMovieCategoryItemFinder>().Find(user, movieId, categoryNoteId);

                if (photo == null)
                {
                    photo = note.Photos?.FirstOrDefault(a => a.Image == imageUrl);
                }

                // An address found in neither note only produces an error log; the call returns
                // normally.
                if (photo == null)
                {
                    Logger.Error(string.Format("Photo {0} doesn't exist", imageUrl));
                    return;
                }

                var recorder = Container.Resolve<IUserMovieCategoryImageLocalRecorder>();

                Logger.Info("Initialize recorder data...");
                recorder.InitData(userId, movieId, categoryNoteId.ToString(), photo.Id);
                Logger.Info(string.Format("Delete photo {0}", photo.Image));
                // DeleteFile receives the stored public address of the photo being removed.
                recorder.DeleteFile(photo.Image);

                // Every entry with this address is removed; a null Photos list stays null.
                note.Photos = note.Photos?.Where(a => a.Image != photo.Image).ToList();

                Logger.Info("commit user data");
                Container.Resolve<IUserUpdater>().UpdateUser(user);

                // The movie is saved only when it has a matching category note, and always after
                // the user.
                if (movieCategoryNote != null)
                {
                    movieCategoryNote.Photos = movieCategoryNote.Photos?.Where(a => a.Image != photo.Image).ToList();

                    Logger.Info("commit movie data");
                    Container.Resolve<IMovieUpdater>(EntityUpdaterType.Normal.ToString()).Update(movie);
                }
            }
            catch (Exception e)
            {
                Logger.Error(() => e.ToString());
                throw;
            }
        }

        #endregion Public Methods
    }
}
