/*
 * Records one user's answer to another user's request for advice on a movie. Build validates the
 * three ids, loads the responder, the asker and the movie, and throws if any is missing. It then
 * clears the pending request from both users' ask-advice lists, swaps the responder's ask
 * notification for a response notification to the asker, emails the asker, and saves both users
 * last.
 */
using System;
using Common.Core.Users.AskAdvices;
using Common.Core.Users.Notifications;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.Providers.Users;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.ResponseAskAdvices
{
	public class ResponseForMovieAdviceAskingBuilder : IResponseForMovieAdviceAskingBuilder
	{
		private readonly IUnityContainer _container;

		public ResponseForMovieAdviceAskingBuilder()
		{
			_container = Containers.UnityContainerCommon.GetContainer();
		}

		public void Build(string responderId, string askerId, string movieId, ResponseForMovieAdviceAskingType responseType)
		{
			if (Utility.IsNullOrEmpty(responderId))
				throw new ArgumentNullException(nameof(responderId));

			if (Utility.IsNullOrEmpty(askerId))
				throw new ArgumentNullException(nameof(askerId));

			if (Utility.IsNullOrEmpty(movieId))
				throw new ArgumentNullException(nameof(movieId));

			var responderUser = _container.Resolve<IUserProvider>().GetUserByIdentifier(responderId);

			if (responderUser == null)
				throw new UserNotExistException(responderId);

			var askerUser = _container.Resolve<IUserProvider>().GetUserByIdentifier(askerId);

			if(askerUser == null)
				throw new UserNotExistException(askerId);

			var movie = _container.Resolve<IMoviesProvider>().GetMovieById(movieId);

			if(movie == null)
				throw new MovieNotExistException(movieId);

			_container.Resolve<IMoviesSharedBuilder>()
				.RemoveMovieByUser(responderUser.Contacts.AskAdviceItems, askerId, movieId);

			_container.Resolve<IMoviesSharedBuilder>()
				.RemoveMovieByUser(askerUser.Contacts.AskAdviceItems, responderId, movieId);

			_container.Resolve<IAskAdviceForMovieUserNotificationBuilder>()
				.Remove(responderUser, askerId, movie.Id);

			_container.Resolve<IResponseForMovieAdviceAskingNotificationBuilder>()
				.Build(askerUser, responderId, movie.Id, responseType);

			// The email goes out before either user is saved, so if it throws, none of the
			// in-memory changes above are stored.
			_container.Resolve<IResponseForMovieAdviceAskingEmailSender>()
				.Send(responderUser, askerUser.Email.Email, movie, responseType);

			// The responder is saved first, so a failure while saving the asker leaves only the
			// responder's changes stored.
			_container.Resolve<IUserUpdater>()
				.UpdateUser(responderUser);

			_container.Resolve<IUserUpdater>()
				.UpdateUser(askerUser);
		}
	}
}
