/*
 * Builds an EpisodeLiked from an episode, with a fresh Guid id plus a FilmBase from
 * FilmBaseFactory.
 */
using System;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.SharedObject.ESeries;

namespace Common.Factories
{
    public class EpisodeLikedFactory : IEpisodeLikedFactory
    {
        private readonly IFilmBaseFactory _filmBaseFactory;

        public EpisodeLikedFactory()
        {
            _filmBaseFactory = new FilmBaseFactory();
        }

        public EpisodeLiked Create(Episode episode)
        {
            if (episode == null) throw new ArgumentNullException(nameof(episode));

            // Each call gets a new Guid, and the cast throws InvalidCastException if the factory
            // returns something other than a FilmBase.
            return new EpisodeLiked
            {
                Id = Guid.NewGuid(),
                Episode = (FilmBase)_filmBaseFactory.Create(episode)
            };
        }
    }
}
