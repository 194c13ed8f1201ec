/*
 * Gathers photos for rating one person's role in a series episode. The episode's own photos that
 * list that person come first, tagged Global. When a note id is given, the photos of the user's
 * role note follow, tagged User. Series, season and episode are looked up in that order, and each
 * missing level raises its own not-exist exception.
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
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Images.Providers
{
    public class EpisodeRoleNotePhotosProvider : IEpisodeRoleNotePhotosProvider
    {
        private readonly IUnityContainer _container;

        public EpisodeRoleNotePhotosProvider()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        public List<FilmNotePhoto> GetFilmNotePhotos(string seriesId, string seasonId, string episodeId, string personId, Guid? noteId)
        {
            if (seriesId.IsNullOrEmpty()) throw new ArgumentNullException("seriesId");
            if (seasonId.IsNullOrEmpty()) throw new ArgumentNullException("seasonId");
            if (episodeId.IsNullOrEmpty()) throw new ArgumentNullException("episodeId");
            if (personId.IsNullOrEmpty()) throw new ArgumentNullException("personId");

            var series = _container.Resolve<ISeriesProvider>().GetSeriesId(seriesId);
            if (series == null)
            {
                throw new MovieNotExistException(seriesId);
            }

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

            //Global list of photo for the specified person selected
            var result = episode.Photos?.Where(a => a.Persons?.Any(b => b == personId) ?? false)
                .Select(a => new FilmNotePhoto {Photo = a, Type = FilmNotePhotoType.Global}).ToList();

            // At this point result is null if episode.Photos was null. Otherwise it holds only
            // photos whose Persons contains personId by exact string match; photos with a null
            // Persons list are left out.
            if (noteId != null)
            {
                //Load user note photo
                var episodeRoleNote = _container.Resolve<IEvaluatedItemFinder>().FindRoleNote(episode.Actors, noteId.Value);
                if (episodeRoleNote != null)
                {
                    var notePhotos = episodeRoleNote.Photos?.Select(a => new FilmNotePhoto {Photo = a, Type = FilmNotePhotoType.User}).ToList() ?? new List<FilmNotePhoto>();
                    // Created lazily so user photos can still be returned when the episode has no
                    // Photos list.
                    if (result == null) result = new List<FilmNotePhoto>();
                    result.AddRange(notePhotos);
                }
            }

            // Can return null when the episode has no Photos list and there is either no note id
            // or no matching role note.
            return result;
        }
    }
}
