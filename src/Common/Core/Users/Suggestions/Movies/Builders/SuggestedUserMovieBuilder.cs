/*
 * Assembles the view of one suggested movie for a user. Actor photos are filled in on the movie
 * first. The model then gathers the awards, the user's favourite actors in the movie, the movie's
 * tags the user likes and the remaining tags.
 */
using System;
using Common.Containers;
using Common.Core.Users.Suggestions.Movies.Models;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Core.Users.Suggestions.Movies.Builders
{
    public class SuggestedUserMovieBuilder : ISuggestedUserMovieBuilder
    {
        #region Fields

        private readonly IUnityContainer _container;

        #endregion

        #region Cstor

        public SuggestedUserMovieBuilder()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        #endregion

        #region ISuggestedUserMovieBuilder

        public SuggestedUserMovieModel Build(UserConversations user, Cinema movie)
        {
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            if (movie == null)
            {
                throw new ArgumentNullException(nameof(movie));
            }

            // Fixing photos changes movie.Actors in place before the movie goes into the model, so
            // the returned Movie carries the filled photos.
            _container.Resolve<IPersonsPhotoFixer>().Fix(movie.Actors);
            // The liked tags are computed once and reused as the exclusion list for OtherTags, so
            // no tag appears in both lists.
            var userTags = _container.Resolve<IUserTagsBuilder>().GetUserTags(user, movie);

            return new SuggestedUserMovieModel
            {
                Movie = movie,
                Awards = _container.Resolve<ISuggestedAwardsProvider>().GetAwards(movie.Awards),
                Actors = _container.Resolve<ISuggestedActorsBuilder>().GetActors(user, movie),
                UserTags = userTags,
                OtherTags = _container.Resolve<INoUserTagsBuilder>().GetUserTags(userTags, movie)
            };
        }

        #endregion
    }
}
