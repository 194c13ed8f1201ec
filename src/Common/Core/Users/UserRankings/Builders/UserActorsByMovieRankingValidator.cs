/*
 * Checks an actors-by-movie user ranking and fills it with data on the movie and the ranked
 * persons. The movie is fetched by MovieId and, when found, its id, name, photo and description
 * are copied in. Persons are fetched in one batch, and each item gets person data and, if the
 * person is in the movie's actor list, role data. The movie check runs only after the item loop,
 * so its message comes after any person messages.
 */
using System;
using System.Linq;
using Common.Providers.Movies;
using Common.Providers.Persons;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Persons;
using Common.SharedObject.PersonBases;
using Common.Core.Users.UserRankings.Validators;
using Unity;

namespace Common.Core.Users.UserRankings.Builders
{
    public class UserActorsByMovieRankingValidator : UserRankingValidator
    {
        public override bool Validate(UserRanking userRanking)
        {
            if (userRanking == null)
            {
                throw new ArgumentNullException(nameof(userRanking));
            }
            // A wrong Type or wrong runtime class returns false without touching Message.
            var value = userRanking.Type == UserRankingType.ActorsByMovie && userRanking is UserActorsByMovieRanking;
            if (!value)
            {
                return false;
            }
            var localData = (UserActorsByMovieRanking)userRanking;
            // When the movie is not found, the ranking keeps its own MovieId and the loop still
            // fills person data. Because movie is null, no roles are set.
            var movie = this.Container.Resolve<IMoviesProvider>().GetMovieById(localData.MovieId);
            if (movie != null)
            {
                localData.MovieId = movie.Id;
                localData.MovieName = movie.Name;
                localData.MoviePhoto = movie.Photo;
                localData.MovieDescription = movie.GetDescription();
            }
            var persons = this.Container.Resolve<IPersonsProvider>().GetPersonsByIds(localData.Items.Select(a => a.PersonId).ToList());
            localData.Items.ForEach(item =>
                                    {
                                        var person = persons.FirstOrDefault(a => a.Id == item.PersonId);
                                        if (person != null)
                                        {
                                            item.PersonName = person.FullName;
                                            item.PersonPhoto = person.Photo;
                                            item.PersonDescription = person.GetDescription();
                                        }
                                        // Persons who are not in the movie's cast keep their
                                        // existing role fields and do not fail validation.
                                        var actor = movie?.Actors.FirstOrDefault(a => a.Id == item.PersonId);
                                        if (actor != null)
                                        {
                                            item.Role = actor.Role;
                                            item.RolePhoto = actor.RoleEntity?.Photo;
                                            // This is the zero-based index in movie.Actors, for
                                            // example 2 for the third listed actor.
                                            item.RolePosition = movie.Actors.FindIndex(a => a.Id == item.PersonId);
                                        }
                                        if (person == null)
                                        {
                                            Message += $"{item.PersonId} isn't valid person;";
                                            value = false;
                                        }
                                    });
            // A null movie makes the whole result false, whatever the items hold.
            value = value && movie != null;
            if (!value)
            {
                Message += $"{localData.MovieId} isn't movie; ";
            }

            return value;
        }
    }
}
