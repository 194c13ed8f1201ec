/*
 * Collects the photos already attached to a user's category note on one series episode. It walks
 * series, season and episode, throwing a specific not-exist exception at the first level that is
 * missing. It then passes the episode's LocalCritics and the note id to
 * IEvaluatedItemFinder.FindCategoryNote. Without a note id the result is an empty list, never
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Images.Providers.Models;
using Common.Exceptions;
using Common.Providers._Series;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Images.Providers
{
    public class EpisodeCategoryPhotosProvider : IEpisodeCategoryPhotosProvider
    {
        private readonly IUnityContainer _container;

        public EpisodeCategoryPhotosProvider()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        public List<FilmNotePhoto> GetFilmNotePhotos(string seriesId, string seasonId, string episodeId, EvaluateElementType type, Guid? noteId)
        {
            if (seriesId.IsNullOrEmpty()) throw new ArgumentNullException("seriesId");
            if (seasonId.IsNullOrEmpty()) throw new ArgumentNullException("seasonId");
            if (episodeId.IsNullOrEmpty()) throw new ArgumentNullException("episodeId");

            // The series provider is resolved from the container on each call.
            var series = _container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
            {
                throw new MovieNotExistException(seriesId);
            }

            // A null Seasons list and an unmatched id both end in SeasonNotExistException;
            // episodes are handled the same way.
            var season = series.Seasons?.FirstOrDefault(a => a.Id == seasonId);
            if (season == null)
            {
                throw new SeasonNotExistException(seriesId, seasonId);
            }

            var episode = season.Episodes?.FirstOrDefault(a => a.Id == episodeId);
            if (episode == null)
            {
                throw new EpisodeNotExistException(seriesId, seasonId, episodeId);
            }

            var result = new List<FilmNotePhoto>();
            if (noteId != null) //To edit existing note
            {
                var localCriticNote = _container.Resolve<IEvaluatedItemFinder>().FindCategoryNote(episode.LocalCritics, noteId.Value);
                // Found photos are tagged User. A missing note, or a note without photos, adds
                // nothing rather than failing.
                var notePhotos = localCriticNote?.Photos?.Select(a => new FilmNotePhoto {Photo = a, Type = FilmNotePhotoType.User}).ToList() ?? new List<FilmNotePhoto>();
                result.AddRange(notePhotos);
            }
            return result;
        }
    }
}
