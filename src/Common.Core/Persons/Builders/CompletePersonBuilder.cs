/*
 * Builds a full person record for one id. It loads the person, attaches an image to each award and
 * reorders the awards. It then replaces each filmography entry with a response object enriched
 * with the matching movie or series data and the person's role in it. The private constructor
 * resolves the providers and the award image loader from the shared Unity container, and the
 * public constructor chains to it so the logger is set alongside them. Movies are fetched in one
 * batch by link and series in one batch by id before the loop, which then matches each child in
 * memory.
 */
using Common.Containers;
using Common.Exceptions;
using Common.Providers._Series;
using Common.Providers.Movies;
using Common.Providers.Persons;
using Common.SharedObject;
using Common.SharedObject.Award;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Common.SharedObject.Filmographies;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using Unity;
using ILogger = NLog.ILogger;

namespace Common.Core.Persons.Builders
{
    public class CompletePersonBuilder : ICompletePersonBuilder
    {
        private readonly IPersonsProvider _personsProvider;
        private readonly IMoviesProvider _moviesProvider;
        private readonly ISeriesProvider _seriesProvider;
        private readonly Note.ICollectionLoader _collectionLoader;

        private readonly ILogger _logger;

        private CompletePersonBuilder()
        {
            var container = UnityContainerCommon.GetContainer();
            _personsProvider = container.Resolve<IPersonsProvider>();
            _moviesProvider = container.Resolve<IMoviesProvider>();
            _seriesProvider = container.Resolve<ISeriesProvider>();
            // Resolved under the Award registration name with the awards file passed as its
            // "pathFile" argument, so GetImage here looks up award images.
            _collectionLoader = container.Resolve<Note.ICollectionLoader>(Note.CollectionLoaderType.Award.ToString(), new Unity.Resolution.ParameterOverride("pathFile", Resources.FilesResources.Awards));
        }

        public CompletePersonBuilder(ILogger logger) : this()
        {
            _logger = logger;
        }

        public Person GetCompletePerson(string personid)
        {
            if (personid.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(personid));
            }
            var originalPerson = _personsProvider.GetPersonById(personid);
            if (originalPerson == null)
            {
                throw new PersonNotExistException(personid);
            }

            // Awards with an empty name are dropped. Each remaining award is wrapped with its
            // image path, then cast back to the base type so the list can be assigned to Awards.
            var awards = originalPerson.Awards.Where(a => !a.Name.IsNullOrEmpty() ).Select(awardForPerson => new AwardForPersonWithImage(awardForPerson) { Image = _collectionLoader.GetImage(awardForPerson.Name)})
                .Cast<AwardForPerson>().ToList();
            // DistinctBy keeps the first award for each exact, untrimmed name, so names that
            // differ only by surrounding spaces stay as separate entries. Trimming happens only
            // after ordering by descending pertinence.
            originalPerson.Awards = awards.DistinctBy(a=>a.Name).OrderByDescending(a => a.GetPertinence()).Select(a => {a.Name = a.Name.Trim();return a;}).ToList();
            // Links are deduplicated so a film listed under several jobs is requested once, and
            // empty links are filtered out before the provider call.
            var filmsUrls = originalPerson.Filmography.SelectMany(a => a.Children.Where(b => b.Film != null).Select(b => b.Film.Link)).Distinct().ToList();
            var cinemas = _moviesProvider.GetMoviesByUrls(filmsUrls.Where(a=> !a.IsNullOrEmpty()).ToList()).ToList();
            // Series are gathered the same way but keyed by id, and fetched in a single provider
            // call.
            var seriesIds = originalPerson.Filmography.SelectMany(a => a.Children.Where(b => b.Series != null).Select(b => b.Series.SeriesId));
            var series = _seriesProvider.GetSeriesListByIds(seriesIds);
            var newFilmography = new List<FilmographyItem>();
            foreach (var item in originalPerson.Filmography)
            {
                // A new item is built per job type and added even when all its children are
                // skipped, so a job can come back with no children.
                var filmography = new FilmographyItem { Type = item.Type };
                foreach (var child in item.Children)
                {
                    var childRes = new FilmographyFullItemChildResponse(child);
                    if (child.Film != null)
                    {
                        var film = cinemas.FirstOrDefault(a => a.Link == child.Film.Link);
                        if (film == null)
                        {
                            _logger.Error($"movie {child.Film.Link} does longer exist");
                            // A child whose movie the provider no longer returns is logged and
                            // left out of the result, not kept in its original form.
                            continue;
                        }
                        // Prefers the first complete video whose link contains "youtube",
                        // otherwise the first video of any kind.
                        var video = film.Videos.FirstOrDefault(a => a.IsComplete() && a.Link.Contains("youtube")) ?? film.Videos.FirstOrDefault();
                        // Only a subset of the movie's fields is copied, and the spectator note
                        // comes from the person's filmography child rather than from the movie.
                        childRes.FullFilm = new Cinema { Id = film.Id, Link = film.Link, Name = film.Name, Photo = film.Photo, ReleaseDate = film.ReleaseDate, Videos = new List<Video>() { video }, SpectatorNote = child.Note, Synopsis = film.Synopsis };
                        var actor = film.Actors.FirstOrDefault(a => a.Id == personid);
                        if (actor != null)
                        {
                            childRes.RoleEntity = actor.RoleEntity;
                            childRes.RoleNotes = actor.EvaluateElement?.Items;
                            childRes.RoleActorId = actor.Id;
                        }

                        // The person's index in the film's actor list, or -1 when they are not
                        // listed; it is set even when no actor entry matched above.
                        childRes.RolePosition = film.Actors.FindIndex(a => a.Id == personid);
                    }
                    else if (child.Series != null)
                    {
                        // Same enrichment as for movies, matched by series id and copying the
                        // production year instead of a release date.
                        var serie = series.FirstOrDefault(a => a.Id == child.Series.SeriesId);
                        if (serie == null)
                        {
                            _logger.Error($"series {child.Series.SeriesId} does longer exist");
                            continue;
                        }
                        var video = serie.Videos.FirstOrDefault(a => a.IsComplete() && a.Link.Contains("youtube")) ?? serie.Videos.FirstOrDefault();
                        childRes.FullSeries = new Series { Id = serie.Id, Link = serie.Link, Name = serie.Name, Photo = serie.Photo, ProductionYear = serie.ProductionYear, Videos = new List<Video>() { video }, SpectatorNote = child.Note, Synopsis = serie.Synopsis };
                        var actor = serie.Actors.FirstOrDefault(a => a.Id == personid);
                        if (actor != null)
                        {
                            childRes.RoleEntity = actor.RoleEntity;
                            childRes.RoleNotes = actor.EvaluateElement?.Items;
                            childRes.RoleActorId = actor.Id;
                        }
                        childRes.RolePosition = serie.Actors.FindIndex(a => a.Id == personid);
                    }
                    filmography.Children.Add(childRes);
                }
                newFilmography.Add(filmography);
            }

            // The person object returned by the provider is modified in place and returned.
            originalPerson.Filmography = newFilmography;
            return originalPerson;
        }
    }
}
