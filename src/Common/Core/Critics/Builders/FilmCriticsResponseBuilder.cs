/*
 * Produces a page of critic entries for a film, one for each distinct user who rated it. It
 * gathers distinct noter ids with a has-comment flag, loads those users, and puts users with a
 * comment first. It then pages the list and gives each user their general critic as both a list
 * entry and the principal critic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Core.Critics.Builders
{
    public class FilmCriticsResponseBuilder : CriticsResponseBuilder, IFilmCriticsResponseBuilder
    {
        public FilmCriticsResponseBuilder(NLog.ILogger logger) : base(logger)
        {
        }

        public List<Models.FullCriticResponse> Build(Updaters.Notes.IFilmCriticable film, int start, int offset)
        {
            if (film == null)
            {
                throw new ArgumentNullException(nameof(film));
            }

            var userIds = UserIdsFromCriticsFinder.GetIds(film.Critics);
            var users = Container.Resolve<IUserProvider>().GetUsers(userIds.Select(x => x.Item1));
            var models = new List<Models.FullCriticResponse>();
            // OrderByDescending is stable, so users with the same flag keep the provider's order.
            // For example, with start 10 and offset 5, the sorted users at positions 11 to 15 are
            // returned.
            var collection = users.Select(a => new {userData = a, hasCritic = userIds.FirstOrDefault(b => b.Item1 == a.Id)?.Item2 ?? false})
                .OrderByDescending(a => a.hasCritic).ToList().Skip(start).Take(offset);
            foreach (var user in collection)
            {
                var response = new Models.FullCriticResponse();
                var critic = CriticItemGeneralResponseBuilder.Build(film.Critics, user.userData.Id);
                if (critic != null)
                {
                    response.Critics.Add(critic);
                }

                response.CriticUser = UserDataReducer.GetUser(user.userData);
                response.CriticUser.Subscribtions = user.userData.Subscribtions;
                // PrincipalCritic is null when no general critic by this user is found.
                response.PrincipalCritic = critic;
                models.Add(response);
            }

            return models;
        }
    }
}
