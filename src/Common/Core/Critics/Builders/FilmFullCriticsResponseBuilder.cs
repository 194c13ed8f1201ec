/*
 * Builds a page of full critics for a film-like item, one entry per user found among its
 * evaluations. It collects user ids from the general critics, the local category critics and the
 * actors' roles, then loads those users. For each user in the page it gathers that user's general,
 * category and role critic items, picks a principal and a second critic, and attaches the reduced
 * user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Core.Critics.Models;
using Common.Providers.Users;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using NLog;
using Unity;

namespace Common.Core.Critics.Builders
{
    public class FilmFullCriticsResponseBuilder : CriticsResponseBuilder, IFilmFullCriticsResponseBuilder
    {
        private readonly IUserIdsFromLocalCriticsFinder _userIdsFromLocalCriticsFinder;
        private readonly IUserIdsFromRolesFinder _userIdsFromRolesFinder;
        private readonly ICriticItemCategoryResponseBuilder _criticItemCategoryResponseBuilder;
        private readonly ICriticItemRoleResponseBuilder _criticItemRoleResponseBuilder;
        private readonly IPrincipalCriticFinder _principalCriticFinder;

        public FilmFullCriticsResponseBuilder(ILogger logger) : base(logger)
        {
            _userIdsFromLocalCriticsFinder = Container.Resolve<IUserIdsFromLocalCriticsFinder>();
            _userIdsFromRolesFinder = Container.Resolve<IUserIdsFromRolesFinder>();
            _criticItemCategoryResponseBuilder = Container.Resolve<ICriticItemCategoryResponseBuilder>();
            _criticItemRoleResponseBuilder = Container.Resolve<ICriticItemRoleResponseBuilder>();
            _principalCriticFinder = Container.Resolve<IPrincipalCriticFinder>();
        }

        public List<FullCriticResponse> Build(IFilmFullCriticable film, int start, int offset)
        {
            if (film == null)
            {
                throw new ArgumentNullException(nameof(film));
            }

            // Each finder yields (user id, flag) pairs. Grouping by id keeps one pair per user,
            // flagged true if any source flagged it: (u1,false) from critics and (u1,true) from
            // roles become (u1,true).
            var userIds = UserIdsFromCriticsFinder.GetIds(film.Critics)
                .Concat(_userIdsFromLocalCriticsFinder.GetIds(film.LocalCritics?.EvaluateElements))
                .Concat(_userIdsFromRolesFinder.GetIds(film.Actors))
                .GroupBy(a => a.Item1)
                .Select(a => new Tuple<string, bool>(a.Key, a.Any(b => b.Item2)))
                .ToList();
            var models = new List<FullCriticResponse>();
            if (!userIds.Any())
            {
                return models;
            }
            var users = Container.Resolve<IUserProvider>().GetUsers(userIds.Select(x => x.Item1));
            // Users flagged true come first, and the ordering is stable, so the provider's order
            // holds within each group. Start is how many entries to skip and offset how many to
            // take: start 2 and offset 2 on five users return the third and fourth.
            var collection = users.Select(a => new {userData = a, hasCritic = userIds.FirstOrDefault(b => b.Item1 == a.Id)?.Item2 ?? false})
                .OrderByDescending(a => a.hasCritic).ToList().Skip(start).Take(offset);
            foreach (var user in collection)
            {
                var response = new FullCriticResponse();
                // A null Critics list is passed as an empty list.
                var critic = CriticItemGeneralResponseBuilder.Build(film.Critics ?? new List<EvaluatedItem>(), user.userData.Id);
                if (critic != null)
                {
                    response.Critics.Add(critic);
                }
                response.Critics.AddRange(_criticItemCategoryResponseBuilder.Build(film.LocalCritics?.EvaluateElements, user.userData.Id));
                response.Critics.AddRange(_criticItemRoleResponseBuilder.Build(film.Actors, user.userData.Id));

                response.CriticUser = UserDataReducer.GetUser(user.userData);
                // Subscriptions are copied from the full user record onto the reduced one.
                response.CriticUser.Subscribtions = user.userData.Subscribtions;
                response.PrincipalCritic = _principalCriticFinder.Find(response.Critics);
                // The second critic is the first item that compares unequal to the principal one,
                // or null if there is none.
                response.SecondCritic = response.Critics.FirstOrDefault(a => a != response.PrincipalCritic);
                models.Add(response);
            }

            return models;
        }
    }
}
