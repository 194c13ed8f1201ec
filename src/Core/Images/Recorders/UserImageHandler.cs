/*
 * Adds and removes images in a user's own image list, keeping the written file and the user record
 * in step. Upload checks its arguments and the user, lets a fresh photo identifier from the photo
 * factory name the file, writes the base64 data through the user image recorder, then records the
 * photo's public address and size in the user's Images and saves the user. Delete finds the entry
 * by that public address, removes the file through a recorder set up with the same identifiers,
 * filters the entry out and saves the user. Any failure is logged and rethrown unchanged.
 */
using System;
using System.Linq;
using Evrifen.Service.Utilities;
using NLog;
using Unity;
using Common.Exceptions;
using Common.Providers.Users;
using Common.SharedObject;
using Common.Updaters.Users;

namespace Common.Core.Images.Recorders
{
    public class UserImageHandler : ItemImageHandler, IUserImageHandler
    {
        #region Public Constructors

        public UserImageHandler(ILogger logger)
            : base(logger)
        {
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Returns the new Photo with public address, height and width filled in; the user is saved
        /// only after the file write returns, so a throwing write leaves the stored user untouched.
        /// </summary>
        public Photo Upload(string userId, string imageUriData)
        {
            try
            {
                if (userId.IsNullOrEmpty())
                {
                    throw new ArgumentNullException("userId");
                }

                if (imageUriData.IsNullOrEmpty())
                {
                    throw new ArgumentNullException("imageUriData");
                }

                var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
                if (user == null)
                {
                    throw new UserNotExistException(userId);
                }

                var recorder = Container.Resolve<IUserImageLocalRecorder>();
                var image = Container.Resolve<IPhotoFactory>().CreatePhoto();
                Logger.Info("Initialize recorder data...");
                // Init has to come before the save and path calls, because the recorder builds
                // every location from the user and photo identifiers stored here.
                recorder.Init(userId, image.Id);
                Logger.Info("Saving image by ftp");
                recorder.SaveFileByFtpFromBase64(imageUriData);
                // The public address stored in Image is also the key Delete later matches on.
                image.Image = recorder.GetPublicPathFile();

                // Item1 is taken as the height and Item2 as the width.
                var heigthWidth = image.Image.GetHeigthWidthImage();
                image.Height = heigthWidth.Item1;
                image.Width = heigthWidth.Item2;

                if (user.Images == null)
                {
                    user.Images = new System.Collections.Generic.List<PhotoWithPersons>();
                }

                // Entries are compared by public address, so an address already in the list is not
                // added a second time.
                if (user.Images.All(a => a.Image != image.Image))
                {
                    user.Images.Add(new PhotoWithPersons(image));
                }

                Logger.Info("adding image on user note");
                Container.Resolve<IUserUpdater>().UpdateUser(user);

                return image;
            }
            catch (Exception e)
            {
                Logger.Error(() => e.ToString());
                throw;
            }
        }

        public void Delete(string userId, string imageUrl)
        {
            try
            {
                if (userId.IsNullOrEmpty())
                {
                    throw new ArgumentNullException("userId");
                }

                if (imageUrl.IsNullOrEmpty())
                {
                    throw new ArgumentNullException("imageUrl");
                }

                var user = Container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
                if (user == null)
                {
                    throw new UserNotExistException(userId);
                }

                // A null list or no entry with this address ends the call after an error log,
                // leaving the file and the user as they were.
                var photo = user.Images?.FirstOrDefault(a => a.Image == imageUrl);
                if (photo == null)
                {
                    Logger.Error(string.Format("Photo {0} doesn't exist", imageUrl));
                    return;
                }

                var recorder = Container.Resolve<IUserImageLocalRecorder>();

                Logger.Info("Initialize recorder data...");
                // The recorder gets the identifier of the stored photo, so it resolves the same
                // locations that Upload used.
                recorder.Init(userId, photo.Id);
                Logger.Info(string.Format("Delete photo {0}", photo.Image));
                recorder.DeleteFile(photo.Image);

                // Every entry with this address is dropped, not just the one found above.
                user.Images = user.Images?.Where(a => a.Image != photo.Image).ToList();

                Logger.Info("commit user data");
                Container.Resolve<IUserUpdater>().UpdateUser(user);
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
