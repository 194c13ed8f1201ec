/*
 * Adds and removes a user's profile photos, keeping the FTP files and the user's Photos list in
 * step. Upload stores a base64 data URI under a fresh photo id, records its public URL and
 * measured size, and saves the user. Delete removes the FTP file first and only then drops the
 * photo from the list and saves. Both resolve their collaborators from the container on each call
 * and log and rethrow any failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Exceptions;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using NLog;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Support.UI;
using Unity;

namespace Common.Core.Images.Recorders
{
    public class UserProfileImageHandler : ItemImageHandler, IUserProfileImageHandler
    {
        public UserProfileImageHandler(ILogger logger) : base(logger)
        {
        }

        public Photo Upload(string userId, string imageUriData)
        {
            try
            {
                if (userId.IsNullOrEmpty()) throw new ArgumentNullException("userId");
                if (imageUriData.IsNullOrEmpty()) throw new ArgumentNullException("imageUriData");
                
                var userProvider = Container.Resolve<IUserProvider>();
                var user = userProvider.GetUserByIdentifier(userId);

                if (user == null) throw new UserNotExistException(userId);

                var localRecorder = Container.Resolve<IUserProfileImagelocalRecorder>();
                // The new photo's id becomes the file name, so the photo must exist before the
                // recorder is initialized.
                var photo = Container.Resolve<IPhotoFactory>().CreatePhoto();

                Logger.Info("Initialize recorder data...");
                localRecorder.InitData(userId, photo.Id);
                 
                Logger.Info("Saving image by ftp");
                localRecorder.SaveFileByFtpFromBase64(imageUriData);

                // Set after the upload, because the recorder's extension is known only once the
                // data URI has been parsed.
                photo.Image = localRecorder.GetPublicPathFile();

                // Reads the image back from its public path; Item1 is taken as the height and
                // Item2 as the width.
                var dimensions = photo.Image.GetHeigthWidthImage();

                photo.Height = dimensions.Item1;
                photo.Width = dimensions.Item2;

                //if images doesn't contain this instance we will insert it
                if (user.Photos == null) user.Photos = new List<Photo>();
                // Matching by public URL means adding the same path again leaves a single entry,
                // though the user is still saved.
                if(user.Photos.All(a=>a.Image != photo.Image)) user.Photos.Add(photo);
                Container.Resolve<IUserUpdater>().UpdateUser(user);

                return photo;
            }
            catch (Exception e)
            {
                Logger.Error(() => e.ToString());
                throw;
            }
        }

        public void Delete(string userId, string imageUrl)
        {
            if (userId.IsNullOrEmpty()) throw new ArgumentNullException("userId");
            if (imageUrl.IsNullOrEmpty()) throw new ArgumentNullException("imageUrl");

            try
            {
                var userProvider = Container.Resolve<IUserProvider>();
                var user = userProvider.GetUserByIdentifier(userId);

                if (user == null) throw new UserNotExistException(userId);

                // A user with no list is given an empty one and saved, and there is nothing to
                // delete.
                if (user.Photos == null)
                {
                    user.Photos = new List<Photo>();
                    Container.Resolve<IUserUpdater>().UpdateUser(user);
                    return;
                }


                // Exact string match on the stored URL; an unknown URL returns quietly without
                // touching FTP or the user.
                var photo = user.Photos.FirstOrDefault(a => a.Image == imageUrl);
                if (photo == null) return;

                var localRecorder = Container.Resolve<IUserProfileImagelocalRecorder>();

                Logger.Info("Initialize recorder data...");
                localRecorder.InitData(userId, photo.Id);

                Logger.Info(string.Format("Delete photo {0}", photo.Image));
                // The recorder takes the extension from this URL; if the FTP delete throws, the
                // user is not updated and the photo stays listed.
                localRecorder.DeleteFile(photo.Image);

                // Removes every entry with that URL, duplicates included.
                user.Photos = user.Photos.Where(a => a.Image != photo.Image).ToList();

                Logger.Info("commit user data");
                Container.Resolve<IUserUpdater>().UpdateUser(user);
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString);
                throw;
            }
        }
    }
}
