/*
 * Declares adding a typed filmography skill with a string value to a person, taken from a movie, a
 * series, a season or an episode.
 */
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ESeries;
using Common.SharedObject.Filmographies;
using Common.SharedObject.Persons;

namespace Common.Core.Persons.Builders
{
    public interface IFilmographyAdder
    {
        void AddSkillFromMovie(Person person, Cinema movie, FilmographyType type, string value);
        void AddSkillFromSeries(Person person, Series series, FilmographyType type, string value);
        void AddSkilllFromSeason(Person person, Series series, Season season, FilmographyType type, string value);
        /// <summary>
        /// The deeper levels also take their parent series, and the episode variant also takes its
        /// season.
        /// </summary>
        void AddSkillFromEpisode(Person person, Series series, Season season, Episode episode, FilmographyType type, string value);
    }
}
