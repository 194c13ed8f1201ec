/*
 * Attaches and detaches images on a user's role note for a movie, and mirrors each change in the
 * role note with the same Guid among the movie's Actors. Upload validates the identifiers, loads
 * the user and movie, writes the base64 image through the role-note recorder under a fresh photo
 * identifier, records one Photo in the user's note and, when a matching actor note exists, in that
 * note too. Delete searches the movie's note first and the user's note second for the public
 * address, deletes the file, and filters the address out of both notes. In both methods the user
 * is saved before the movie, and any exception is logged and rethrown.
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
    public class UserMovieRoleImageHandler : ItemImageHandler, IUserMovieRoleImageHandler
    {
        #region Public Constructors

        public UserMovieRoleImageHandler(ILogger logger)
            : base(logger)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Returns the created Photo; the file is written first, the user is saved next, and the
        /// movie is saved last and only when it has a matching role note.
        /// </summary>
        public Photo Upload(string userId, string movieId, Guid roleNoteId, string imageUriData)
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

                // An empty Guid is rejected as a missing role note identifier.
                if (roleNoteId.Equals(Guid.Empty))
                {
                    throw new ArgumentNullException("roleNoteId");
                }

                var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
                if (user == null)
                {
                    throw new UserNotExistException(userId);
                }
                // The movie is loaded up front so a missing movie stops the call before any file
                // is written.
                var movie = Container.Resolve<IMoviesProvider>().GetMovieById(movieId);
                if (movie == null)
                {
                    throw new MovieNotExistException(movieId);
                }

                var recorder = Container.Resolve<IUserMovieRoleImageLocalRecorder>();
                var image = Container.Resolve<IPhotoFactory>().CreatePhoto();
                Logger.Info("Initialize recorder data...");
                // The Guid enters the path in its ToString form, the same form Delete passes, so
                // both reach the same folder.
                recorder.InitData(userId, movieId, roleNoteId.ToString(), image.Id);
                Logger.Info("Saving image by ftp");
                recorder.SaveFileByFtpFromBase64(imageUriData);
                // The public address set here is what both notes compare on for duplicates and
                // what Delete looks up.
                image.Image = recorder.GetPublicPathFile();

                // Item1 becomes the height and Item2 the width.
                var heigthWidth = image.Image.GetHeigthWidthImage();
                image.Height = heigthWidth.Item1;
                image.Width = heigthWidth.Item2;

                // The role note comes from the already loaded user, and its Photos are changed in
                // place before that user is saved.
                var roleNote = Container.Resolve<IMovieRoleItemFinder>().Find(user, movieId, roleNoteId);

                if (roleNote.Photos == null)
                {
                    roleNote.Photos = new System.Collections.Generic.List<Photo>();
                }

                // A photo whose address is already listed is skipped.
                if (roleNote.Photos.All(a => a.Image != image.Image))
                {
                    roleNote.Photos.Add(image);
                }

                Logger.Info("adding image on user note");
                Container.Resolve<IUserUpdater>().UpdateUser(user);

                // When the movie's Actors hold no role note with this Guid, only the user side is
                // stored and the new photo is returned.
                var movieRoleNote = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(movie.Actors, roleNoteId);
                if (movieRoleNote == null) return image;

                if (movieRoleNote.Photos == null)
                {
                    movieRoleNote.Photos = new System.Collections.Generic.List<Photo>();
                }

                if (movieRoleNote.Photos.All(a => a.Image != image.Image))
                {
                    // The same Photo object is shared with the user's note, so both entries carry
                    // one address, identifier and size.
                    movieRoleNote.Photos.Add(image);
                }

                Logger.Info("adding image on movie data");
                // The movie updater is looked up under the name of EntityUpdaterType.Normal.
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
        /// When neither note holds the address nothing is deleted or saved; otherwise the file is
        /// removed before the records are changed.
        /// </summary>
        public void Delete(string userId, string movieId, Guid roleNoteId, string imageUrl)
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

                if (roleNoteId.Equals(Guid.Empty))
                {
                    throw new ArgumentNullException("roleNoteId");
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

                // The movie's role note is checked first; if it holds the address, its Photo
                // provides the identifier given to the recorder.
                var movieRoleNote = Container.Resolve<IEvaluatedItemFinder>().FindRoleNote(movie.Actors, roleNoteId);
                Photo photo = null;
                if (movieRoleNote != null)
                {
                    photo = movieRoleNote.Photos?.FirstOrDefault(a => a.Image == imageUrl);
                }

                // The user's note is needed in every case, since it is filtered and saved after
                // the file is deleted.
                var note = Container.Resolve<IMovieRoleItemFinder>().Find(user, movieId, roleNoteId);

                if (photo == null)
                {
                    photo = note.Photos?.FirstOrDefault(a => a.Image == imageUrl);
                }

                // A photo missing from both notes ends the call with an error log and no
                // exception.
                if (photo == null)
                {
                    Logger.Error(string.Format("Photo {0} doesn't exist", imageUrl));
                    return;
                }

                var recorder = Container.Resolve<IUserMovieRoleImageLocalRecorder>();

                Logger.Info("Initialize recorder data...");
                recorder.InitData(userId, movieId, roleNoteId.ToString(), photo.Id);
                Logger.Info(string.Format("Delete photo {0}", photo.Image));
                // The recorder removes the file identified by the stored public address.
                recorder.DeleteFile(photo.Image);

                // All entries with this address are removed; a null list stays null.
                note.Photos = note.Photos?.Where(a => a.Image != photo.Image).ToList();

                Logger.Info("commit user data");
                Container.Resolve<IUserUpdater>().UpdateUser(user);

                // Only a movie with a matching role note is updated, after the user has been
                // saved.
                if (movieRoleNote != null)
                {
                    movieRoleNote.Photos = movieRoleNote.Photos?.Where(a => a.Image != photo.Image).ToList();

                    Logger.Info("commit series data");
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
