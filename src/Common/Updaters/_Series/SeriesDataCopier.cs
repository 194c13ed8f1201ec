/*
 * Merges a series read in memory into its stored version, when both have the same id. Series
 * fields and actors go through the film copier, then seasons and their episodes are merged the
 * same way. Incoming items are matched to stored ones by id, or by position when they have no id.
 * Matched items take the stored id and receive the incoming values, and unmatched incoming items
 * are added. Stored items left unmatched are kept. Both lists end sorted by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.SharedObject.ESeries;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters._Series
{
    public class SeriesDataCopier : DataCopier, ISeriesDataCopier
    {
        public void Copy(Series memorySeries, Series databaseSeries)
        {
            if (memorySeries == null) throw new ArgumentNullException(nameof(memorySeries));

            if (databaseSeries == null) throw new ArgumentNullException(nameof(databaseSeries));

            if (memorySeries.Id != databaseSeries.Id) return;

            var filmDataCopier = UnityContainerCommon.GetContainer().Resolve<IFilmDataCopier>();

            // The film copy below sets every writable property that is not ignored, which can
            // include Seasons, so the stored seasons are captured first.
            var databaseSeasons = databaseSeries.Seasons ?? new List<Season>();

            filmDataCopier.Copy(memorySeries, databaseSeries);

            if (memorySeries.Seasons == null)
            {
                // A series read without seasons keeps its stored seasons.
                databaseSeries.Seasons = databaseSeasons;
                return;
            }

            var seasons = new List<Season>();

            foreach (var memorySeason in memorySeries.Seasons)
            {
                // Seasons already taken are excluded, so each stored season matches only once.
                var databaseSeason = databaseSeasons.FirstOrDefault(a => !seasons.Contains(a) && IsSame(memorySeason.Id, memorySeason.Position, a.Id, a.Position));

                if (databaseSeason == null)
                {
                    seasons.Add(memorySeason);
                    continue;
                }

                // Captured before the film copy, which can overwrite Episodes.
                var databaseEpisodes = databaseSeason.Episodes ?? new List<Episode>();

                // The film copier does nothing when ids differ, so a season matched by position
                // must take the stored id before the copy.
                memorySeason.Id = databaseSeason.Id;

                filmDataCopier.Copy(memorySeason, databaseSeason);

                databaseSeason.Episodes = memorySeason.Episodes == null
                    ? databaseEpisodes
                    : CopyEpisodes(filmDataCopier, memorySeason.Episodes, databaseEpisodes);

                seasons.Add(databaseSeason);
            }

            // Stored seasons left unmatched are kept, so a partial read never deletes a season.
            seasons.AddRange(databaseSeasons.Where(a => !seasons.Contains(a)));

            // Example: stored seasons at positions 2 and 1, and an incoming season with no id at
            // position 3, give seasons at 1, 2 and 3.
            databaseSeries.Seasons = seasons.OrderBy(a => a.Position).ToList();
        }

        private static List<Episode> CopyEpisodes(IFilmDataCopier filmDataCopier, List<Episode> memoryEpisodes, List<Episode> databaseEpisodes)
        {
            var episodes = new List<Episode>();

            foreach (var memoryEpisode in memoryEpisodes)
            {
                var databaseEpisode = databaseEpisodes.FirstOrDefault(a => !episodes.Contains(a) && IsSame(memoryEpisode.Id, memoryEpisode.Position, a.Id, a.Position));

                if (databaseEpisode == null)
                {
                    episodes.Add(memoryEpisode);
                    continue;
                }

                // Takes the stored id so the film copier, which skips different ids, copies onto
                // an episode matched by position.
                memoryEpisode.Id = databaseEpisode.Id;

                filmDataCopier.Copy(memoryEpisode, databaseEpisode);

                episodes.Add(databaseEpisode);
            }

            episodes.AddRange(databaseEpisodes.Where(a => !episodes.Contains(a)));

            return episodes.OrderBy(a => a.Position).ToList();
        }

        /// <summary>
        /// Items with no incoming id match by position. Items with an incoming id match by id only,
        /// whatever their position. Example: incoming (no id, position 2) matches stored (id x,
        /// position 2).
        /// </summary>
        private static bool IsSame(string memoryId, int memoryPosition, string databaseId, int databasePosition)
        {
            return memoryId.IsNullOrEmpty() ? memoryPosition == databasePosition : memoryId == databaseId;
        }
    }
}
