/*
 * Handles a user following or unfollowing a movie. Each call rejects an empty identifier, loads
 * the user and the movie, and throws NotFoundException if either is missing. It then hands their
 * Ids, the user's movie list and the movie's subscribed-users list to the base class overload,
 * which does the list edit. After that, the user is saved through the user updater and the movie
 * through the resolved movie updater, so both records are written after each change.
 */
using System;
using Common.Providers.Movies;
using Common.SharedObject.Conversations;
using Common.Updaters.Movies;
using Evrifen.Service.Utilities;
using OpenQA.Selenium;
using Unity;

namespace Common.Updaters.Users
{
    public class MoviesSubscribtionsManager : SubscribtionsManager
    {
        protected readonly IMoviesProvider MoviesProvider;
        protected readonly IMovieUpdater MovieUpdater;

        public MoviesSubscribtionsManager()
        {
            MoviesProvider = Containers.UnityContainerCommon.GetContainer().Resolve<IMoviesProvider>();
            // The movie updater is picked by the registration name taken from the Normal enum
            // value, not by the default registration.
            MovieUpdater = Containers.UnityContainerCommon.GetContainer().Resolve<IMovieUpdater>(_Series.EntityUpdaterType.Normal.ToString());
        }

        public override void Subscribe(string subscriber, string subscription)
        {
            if (subscriber.IsNullOrEmpty())
            {
                throw new ArgumentNullException("subscriber");
            }

            if (subscription.IsNullOrEmpty())
            {
                throw new ArgumentNullException("subscription");
            }

            // Lookup is by identifier, and the returned user's own Id is what is passed on.
            UserConversations subscriberUser = UserProvider.GetUserByIdentifier(subscriber);
            if (subscriberUser == null)
            {
                throw new NotFoundException(string.Format("subscriber with id {0}", subscriber));
            }

            SharedObject.Cinemas.Cinema movie = MoviesProvider.GetMovieById(subscription);
            if (movie == null)
            {
                throw new NotFoundException(string.Format("subscriber with id {0}", subscriber));
            }

            // Missing containers are created on both sides before the base overload runs, because
            // a user or movie with no earlier subscriptions may hold null here.
            if (subscriberUser.Subscribtions == null)
            {
                subscriberUser.Subscribtions = SubscribtionsFactory.Create();
            }

            if (subscriberUser.Subscribtions.Movies == null)
            {
                subscriberUser.Subscribtions.Movies = new Common.SharedObject.Conversations.Subscribtions.SubscribtionItems();
            }

            if (movie.SubscribedUsers == null)
            {
                movie.SubscribedUsers = new Common.SharedObject.Conversations.Subscribtions.SubscribtionItems();
            }

            // The lists are edited in memory first. Neither record is written until the two saves
            // below.
            this.Subscribe(subscriberUser.Id, subscriberUser.Subscribtions.Movies, movie.Id, movie.SubscribedUsers);
            // The user is saved through UpdateUser, which also rebuilds the user's searched entity
            // when the user has an Id.
            this.UserUpdater.UpdateUser(subscriberUser);
            this.MovieUpdater.Update(movie);
        }

        public override void Unsubscribe(string subscriber, string subscription)
        {
            if (subscriber.IsNullOrEmpty())
            {
                throw new ArgumentNullException("subscriber");
            }

            if (subscription.IsNullOrEmpty())
            {
                throw new ArgumentNullException("subscription");
            }

            UserConversations subscriberUser = UserProvider.GetUserByIdentifier(subscriber);
            if (subscriberUser == null)
            {
                throw new NotFoundException(string.Format("subscriber with id {0}", subscriber));
            }

            SharedObject.Cinemas.Cinema movie = MoviesProvider.GetMovieById(subscription);
            if (movie == null)
            {
                throw new NotFoundException(string.Format("subscriber with id {0}", subscriber));
            }

            // Unsubscribe follows the same order as Subscribe: edit both lists, then save the
            // user, then save the movie.
            this.Unsubscribe(subscriberUser.Id, subscriberUser.Subscribtions.Movies, movie.Id, movie.SubscribedUsers);
            this.UserUpdater.UpdateUser(subscriberUser);
            this.MovieUpdater.Update(movie);
        }
    }
}
