/*
 * Builds the response for one ranking id by loading the ranking, then the user who owns it, and
 * pairing the ranking with that user's reduced data. Collaborators are resolved from the shared
 * Unity container on every call. A missing ranking or owner is reported by a specific exception
 * rather than a null result.
 */
using Common.Containers;
using Common.Core.Rankings.Models;
using Common.Core.Users.UserRankings;
using Common.Exceptions;
using Common.Providers.Users;
using Evrifen.Service.Utilities;
using System;
using Unity;
using Common.Core.Activities.Reducers;

namespace Common.Core.Rankings.Builders
{
    public class UserRankingResponseHandler : IUserRankingResponseHandler
    {
        private readonly IUnityContainer _container;


        public UserRankingResponseHandler()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        public RankingResponse GetUserRankingResponse(string rankingId)
        {
            // An empty id is rejected as well as a null one, before any provider is queried.
            if (rankingId.IsNullOrEmpty())
                throw new ArgumentNullException(nameof(rankingId));
            var ranking = _container.Resolve<IUserRankingsProvider>().GetUserRanking(rankingId);
            if (ranking == null)
                throw new UserRankingNotExistException(rankingId);
            // The owner is looked up through the ranking's own UserId, so the ranking must exist
            // first.
            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(ranking.UserId);
            if (user == null)
                throw new UserNotExistException(rankingId);
            return new RankingResponse()
            {
                User = _container.Resolve<IUserDataReducer>().GetUser(user),
                Ranking = ranking
            };
        }
    }
}
