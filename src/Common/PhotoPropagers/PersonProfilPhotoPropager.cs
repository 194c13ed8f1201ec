/*
 * Pushes a person's photo, matched by Link, into stored copies of the given movies and series and
 * into the role entries of the given users, then clears the person's ToPropagePhoto flag. The
 * films and user ids are fixed at construction, and the providers and updaters all come from the
 * shared Unity container.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.SharedObject;
using Evrifen.Teamcity.Loggers;
using Common.Exceptions;
using Common.Providers.Movies;
using Common.Providers.Persons;
using Common.Providers.Users;
using Common.Providers._Series;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;
using Common.Updaters.Movies;
using Common.Updaters.Persons;
using Common.Updaters.Users;
using Common.Updaters._Series;
using MoreLinq;
using Unity;

namespace Common.Core.PhotoPropagers
{
    public class PersonProfilPhotoPropager : IPersonProfilPhotoPropager
    {
        /// <summary>
        /// Candidate films are checked in memory first, so only those already listing the person
        /// are reloaded and saved.
        /// </summary>
        private readonly List<Film> _films;
        private readonly List<string> _userIds;
        private readonly IUserProvider _userProvider;
        private readonly IUserUpdater _userUpdater;


        private readonly IMoviesProvider _moviesProvider;
        private readonly ISeriesProvider _seriesProvider;

        private readonly ISeriesUpdater _seriesUpdater;
        private readonly IMovieUpdater _movieUpdater;
        private readonly IPersonsProvider _personsProvider;
        private readonly IPersonUpdater _personUpdater;

        protected static readonly IProviderLogger Logger = new TeamcityLogger(NLog.LogManager.GetCurrentClassLogger());

        /// <summary>
        /// Movie, person and series updaters are resolved under the Batch registration name, while
        /// the providers and the user updater use the default registration.
        /// </summary>
        private PersonProfilPhotoPropager()
        {
            var container = UnityContainerCommon.GetContainer();
            this._userProvider = container.Resolve<IUserProvider>();
            this._userUpdater = container.Resolve<IUserUpdater>();
            this._moviesProvider = container.Resolve<IMoviesProvider>();
            this._movieUpdater = container.Resolve<IMovieUpdater>(EntityUpdaterType.Batch.ToString());
            this._personsProvider = container.Resolve<IPersonsProvider>();
            this._personUpdater = container.Resolve<IPersonUpdater>(EntityUpdaterType.Batch.ToString());
            this._seriesProvider = container.Resolve<ISeriesProvider>();
            this._seriesUpdater = container.Resolve<ISeriesUpdater>(EntityUpdaterType.Batch.ToString());
        }

        /// <summary>
        /// Chains to the private constructor, so all dependencies are resolved before the lists are
        /// stored.
        /// </summary>
        public PersonProfilPhotoPropager(List<string> users, List<Film> movies)
            : this()
        {
            this._films = movies;
            this._userIds = users;
        }

        public void Propage(Person person)
        {
            this._films
                .Where(a => a is Cinema)
                .Where(a => a.GetAllParticipants().Any() && a.GetAllParticipants().Any(b => b.Link == person.Link))
                .ForEach(movie =>
                {
                    if (movie.GetAllParticipants().All(a => a.Link != person.Link))
                    {
                        return;
                    }
                    // The movie is reloaded by Id and the photo is written into that stored copy,
                    // not into the in-memory list entry.
                    var movieToUpdate = _moviesProvider.GetMovieById(movie.Id);
                    foreach (var participant in movieToUpdate.GetAllParticipants().Where(a => a.Link == person.Link))
                    {
                        participant.Photo = person.Photo;
                    }
                    _movieUpdater.Update(movieToUpdate);
                    Logger.Info(string.Format("update {0} for movie {1}", movieToUpdate.Name, movie.GetName()));
                });

            this._films
                .Where(a => a is Series)
                .Where(a => a.GetAllParticipants().Any(b => b.Link == person.Link))
                .ForEach(seriesItem =>
                {
                    // The series path uses GetAllParticipantsWithDuplicates, so repeated
                    // participant entries with this Link each get the photo.
                    if (seriesItem is Series && (seriesItem as Series).GetAllParticipantsWithDuplicates().All(a => a.Link != person.Link))
                    {
                        return;
                    }
                    var series = _seriesProvider.GetSeriesId(seriesItem.Id);
                    foreach (var participant in series.GetAllParticipantsWithDuplicates().Where(a => a.Link == person.Link))
                    {
                        participant.Photo = person.Photo;
                    }
                    _seriesUpdater.Update(series);
                    Logger.Info(string.Format("update {0} for series {1}", series.Name, seriesItem.GetName()));
                });

            // Users without a movie list or its elements are skipped.
            this._userIds.ForEach(userid =>
            {
                var userToupdate = this._userProvider.GetUserByIdentifier(userid);
                if (userToupdate.Movies?.Elements == null)
                {
                    return;
                }
                userToupdate.Movies.Elements.ForEach(element =>
                {
                    element.Roles.ForEach(role =>
                    {
                        if (role.Person.Link != person.Link)
                        {
                            return;
                        }
                        role.Person.Photo = person.Photo;
                        // The user is saved once for each matching role, so several matching roles
                        // mean several saves of the same user.
                        _userUpdater.UpdateUser(userToupdate);
                        Logger.Info(string.Format("Role for person {0}", person.Link));
                    });
                });
            });

            // The person is reloaded only after every film and user update has been saved, so a
            // missing person throws PersonNotExistException with those updates already written.
            var personCurrent = this._personsProvider.GetPersonById(person.Id);
            if (personCurrent == null)
            {
                throw new PersonNotExistException(person.Id);
            }
            personCurrent.ToPropagePhoto = false;
            this._personUpdater.Update(personCurrent);
        }
    }
}
