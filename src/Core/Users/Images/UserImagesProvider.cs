/*
 * Returns one page of a user's photos, newest first. It collects the photos attached to the
 * critique elements and roles of the user's movies and episodes, joins them with the user's own
 * images, and sorts everything by date before skipping and taking. The user is resolved through
 * the shared container and must exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Exceptions;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using Common.Providers.Users;
using Unity;

namespace Common.Core.Users.Images
{
    public class UserImagesProvider : IUserImagesProvider
    {
        #region Fields

        private readonly IUnityContainer _container;

        #endregion

        #region Cstor

        public UserImagesProvider()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        #endregion

        #region IUserImagesProvider

        /// <summary>
        /// start is the number of photos to skip and offset is the page size; for example, start 20
        /// and offset 10 return the 21st to 30th newest photos.
        /// </summary>
        public List<Photo> GetPhotos(string userId,int start,int offset)
        {
            if (userId.IsNullOrEmpty()) throw new ArgumentNullException("userId");

			var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userId);
			// An identifier with no matching user throws UserNotExistException rather than
			// returning an empty list.
			if (user == null)
				throw new UserNotExistException(userId);
            List<Photo> photos = new List<Photo>() ;
            // Each movie contributes photos from two places: every critique element in
            // LocalCritics and every role. Every list along the way is null-checked, so absent
            // data simply adds nothing.
            user.Movies?.Elements?.ForEach(movie =>
                                                   {
                                                       movie.LocalCritics?.Elements?.ForEach(element =>
                                                                                             {
                                                                                                 // The Any check skips null or empty photo lists,
                                                                                                 // since AddRange throws on a null argument.
                                                                                                 if (element.Photos?.Any() ?? false)
                                                                                                     photos.AddRange(element.Photos);
                                                                                             });

                                                       movie.Roles?.ForEach(role =>
                                                                            {
                                                                                if(role.Photos?.Any() ?? false)
                                                                                    photos.AddRange(role.Photos);
                                                                            });
                                                   });
            // Series are walked down through seasons to episodes, and each episode has the same
            // two photo sources as a movie.
            user.Series?.Elements?.ForEach(series =>
                                                   {
                                                       series.SeasonLikeds?.ForEach(season =>
                                                                                    {
                                                                                        season.EpisodeLikeds?.ForEach(episode =>
                                                                                                                      {
                                                                                                                          episode.LocalCritics?.Elements?.ForEach(element =>
                                                                                                                                                                  {
                                                                                                                                                                      if (element.Photos?.Any() ?? false)
                                                                                                                                                                          photos.AddRange(element.Photos);
                                                                                                                                                                  });

                                                                                                                          episode.Roles?.ForEach(role =>
                                                                                                                                                 {
                                                                                                                                                     if(role.Photos?.Any() ?? false)
                                                                                                                                                         photos.AddRange(role.Photos);
                                                                                                                                                 });
                                                                                                                      });
                                                                                    });
                                                   });

	        // Union removes duplicates using the default equality of Photo, so a photo found in
	        // several places, or both in a critique and in user.Images, appears once. A null
	        // Images list counts as empty. Sorting happens before paging, so pages follow dates
	        // across all sources together.
	        return photos.Union(user.Images ?? new List<PhotoWithPersons>())
		        .OrderByDescending(a => a.Date)
		        .Skip(start)
		        .Take(offset)
		        .ToList();
        }

        #endregion
    }
}
