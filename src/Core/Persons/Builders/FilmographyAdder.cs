/*
 * Adds a film, series, season or episode credit to a person's filmography and saves the person
 * through the batch person updater. Each method finds or creates the group for the credit type,
 * adds a child unless an equal credit is already there, adds the group to the list if it is new,
 * then collapses the list to one group per type before updating. The four methods differ only in
 * the child they build and the ids used to detect a duplicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.ESeries;
using Common.SharedObject.Filmographies;
using Common.SharedObject.Persons;
using Unity;
using Common.Updaters;
using Common.Updaters._Series;
using Common.Updaters.Persons;
using Common.SharedObject.Cinemas;
using Common.Containers;
using MoreLinq;
using System.Linq.Expressions;

namespace Common.Core.Persons.Builders
{
    public class FilmographyAdder : IFilmographyAdder
    {
        /// <summary>
        /// Resolved once, by the name of the Batch updater type, and reused for every update.
        /// </summary>
        private readonly IPersonUpdater _personUpdater;

        public FilmographyAdder()
        {
            _personUpdater = UnityContainerCommon.GetContainer().Resolve<IPersonUpdater>(EntityUpdaterType.Batch.ToString());
        }

        /// <summary>
        /// Credits a person for a movie under the given type, with value as the free text shown on
        /// the credit.
        /// </summary>
        public void AddSkillFromMovie(Person person, Cinema movie, FilmographyType type, string value)
        {
            if (person.Filmography == null)
                person.Filmography = new List<FilmographyItem>();
            var filmographyItem = person.Filmography
                .FirstOrDefault(a => a.Type == type) ??
                new FilmographyItem() { Type = type };
            
            // Duplicates are found by movie id only, so a second call for the same movie and type
            // keeps the first value; series children have no film and never match.
            if (filmographyItem.Children.All(a => a.Film?.Id != movie.Id))
            {
                // Actor credits are labelled as a character, all others as undefined; rating and
                // year come from the movie.
                filmographyItem.Children.Add(new FilmographyItemChild()
                {
                    Film = new SharedObject.FilmBase()
                    {
                        Id = movie.Id,
                        Name = movie.Name,
                        Link = movie.Link,
                        Photo = movie.Photo
                    },
                    LabelType = type == FilmographyType.Actor? FilmographyChildLabelType.Character: FilmographyChildLabelType.Undefined,
                    Note = movie.SpectatorNote,
                    Year = movie.ReleaseDate.Year,
                    Value = value
                });
            }
            // An existing group came back by reference, so its new child is already in the list;
            // only a new group needs adding.
            if (person.Filmography.All(a => a.Type != type))
            {
                person.Filmography.Add(filmographyItem);
            }

            // Collapsing runs before the save so the stored filmography never holds two groups of
            // one type.
            ClearFilmography(person);
            _personUpdater.Update(person);
        }

        public void AddSkillFromSeries(Person person, Common.SharedObject.ESeries.Series series, FilmographyType type, string value)
        {
            if (person.Filmography == null)
                person.Filmography = new List<FilmographyItem>();
            var filmographyItem = person.Filmography
                .FirstOrDefault(a => a.Type == type)??
                new FilmographyItem() { Type = type };
            // A child counts as a duplicate when it has this series id, which also holds for
            // season and episode children of the series, so a series credit is not added once any
            // of them exists.
            if (filmographyItem.Children.All(a => a.Series == null) ||
                filmographyItem.Children.All(a => a.Series?.SeriesId != series.Id))
            {
                // A series with no production year is stored with year 0.
                filmographyItem.Children.Add(new FilmographyItemChild()
                {
                    Series = new FilmographyItemSeries()
                    {
                        SeriesId = series.Id,
                        SeriesName = series.GetName(),
                        SeriesPhoto = series.Photo,
                        SeriesYear = series.ProductionYear ?? 0
                    },
                    LabelType = type == FilmographyType.Actor ? FilmographyChildLabelType.Character : FilmographyChildLabelType.Undefined,
                    Value = value
                });
            }
            if (person.Filmography.All(a => a.Type != type))
            {
                person.Filmography.Add(filmographyItem);
            }

            ClearFilmography(person);
            _personUpdater.Update(person);
        }

        public void AddSkilllFromSeason(Person person, Series series, Season season, FilmographyType type, string value)
        {
            if (person.Filmography == null)
                person.Filmography = new List<FilmographyItem>();
            var filmographyItem = person.Filmography
                .FirstOrDefault(a => a.Type == type) ??
                new FilmographyItem() { Type = type };

            // A duplicate needs both series and season ids to match; season 2 of a series already
            // credited for season 1 still gets its own child.
            if (filmographyItem.Children.All(a => a.Series == null) ||
                filmographyItem.Children.All(a => !(a.Series?.SeriesId == series.Id && a.Series?.SeasonId == season.Id)))
            {
                filmographyItem.Children.Add(new FilmographyItemChild()
                {
                    Series = new FilmographyItemSeries()
                    {
                        SeriesId = series.Id,
                        SeriesName = series.GetName(),
                        SeriesPhoto = series.Photo,
                        SeriesYear = series.ProductionYear ?? 0,

                        SeasonId = season.Id,
                        SeasonLink = season.Link,
                        SeasonPosition = season.Position,
                        SeasonPhoto = season.Photo
                    },
                    LabelType = type == FilmographyType.Actor ? FilmographyChildLabelType.Character : FilmographyChildLabelType.Undefined,
                    Value = value
                });
            }
            if (person.Filmography.All(a => a.Type != type))
            {
                person.Filmography.Add(filmographyItem);
            }

            ClearFilmography(person);
            _personUpdater.Update(person);
        }

        public void AddSkillFromEpisode(Person person, Series series, Season season, Episode episode, FilmographyType type, string value)
        {
            if (person.Filmography == null)
                person.Filmography = new List<FilmographyItem>();
            var filmographyItem = person.Filmography
                .FirstOrDefault(a => a.Type == type) ??
                new FilmographyItem() { Type = type };

            // Series, season and episode ids must all match; a new episode of an already credited
            // season is added.
            if (filmographyItem.Children.All(a => a.Series == null) ||
                filmographyItem.Children.All(a => !(a.Series?.SeriesId == series.Id && a.Series?.SeasonId == season.Id && a.Series?.EpisodeId == episode.Id)))
            {
                // The episode picture is the image of its first photo, or null when it has no
                // photos.
                filmographyItem.Children.Add(new FilmographyItemChild()
                {
                    Series = new FilmographyItemSeries()
                    {
                        SeriesId = series.Id,
                        SeriesName = series.GetName(),
                        SeriesPhoto = series.Photo,
                        SeriesYear = series.ProductionYear ?? 0,

                        SeasonId = season.Id,
                        SeasonLink = season.Link,
                        SeasonPosition = season.Position,
                        SeasonPhoto = season.Photo,

                        EpisodeId = episode.Id,
                        EpisodLink = episode.Link,
                        EpisodePosition = episode.Position,
                        EpisodPhoto = episode.Photos.FirstOrDefault()?.Image
                    },
                    LabelType = type == FilmographyType.Actor ? FilmographyChildLabelType.Character : FilmographyChildLabelType.Undefined,
                    Value = value
                });
            }
            if (person.Filmography.All(a => a.Type != type))
            {
                person.Filmography.Add(filmographyItem);
            }

            ClearFilmography(person);
            _personUpdater.Update(person);
        }

        /// <summary>
        /// For each type keeps only the group with the most children and drops the others without
        /// merging them; ties go to the earliest group. Example: Actor (3 children), Director (1),
        /// Actor (5) becomes Actor (5), Director (1). Order follows the first appearance of each
        /// type.
        /// </summary>
        private void ClearFilmography(Person person)
        {
            var newFilmographyList = new List<FilmographyItem>();
            person.Filmography.ForEach(filmographyItem =>
            {
                // MoreLinq's MaxBy returns every group with the top count, hence First to pick
                // one.
                var element = person.Filmography.Where(a => a.Type == filmographyItem.Type).MaxBy(a => a.Children.Count).First();
                if (newFilmographyList.All(a => a.Type != element.Type))
                {
                    newFilmographyList.Add(element);
                }
            });
            person.Filmography = newFilmographyList;
        }
    }
}
