/*
 * Produces a slim episode view that carries a user's global note. The builder validates its inputs
 * and resolves a series checker by name from the shared Unity container to validate the user's
 * series data. It then copies a few episode fields, looks up the user's liked record for the
 * episode and asks a note provider for the value. The checker records why validation failed so the
 * builder can report it in the thrown exception.
 */
using System;
using System.Runtime.Serialization;
using System.Linq;
using Common.Containers;
using Common.Core.Note.Builders;
using Common.Exceptions;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Unity;
namespace Common.SharedObject.ESeries
{
    [DataContract]
    public class EpisodeWithUserGlobalNote : Episode
    {
        [DataMember]
        public double GlobalNote { get; set; }
    }

    public class EpisodeWithGlobalNoteBuilder : IEpisodeWithGlobalNoteBuilder
    {
        private readonly IUnityContainer _container;

        public EpisodeWithGlobalNoteBuilder()
        {
            _container = UnityContainerCommon.GetContainer();
        }

        /// <summary>
        /// Steps run in order: argument checks, user validation, model copy, liked lookup, then the
        /// note. Only Id, Link, Name, Position and at most the first photo are copied; a null
        /// Photos leaves Photos null. Throws EpisodeLikedNotExistException when the finder returns
        /// null.
        /// </summary>
        public EpisodeWithUserGlobalNote Build(string seriesId, string seasonId, Episode episode, UserConversations user)
        {
            if (episode == null)
            {
                throw new ArgumentNullException(nameof(episode));
            }

            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            var itemLikedEntitiesChecker = _container.Resolve<IItemLikedEntitiesChecker>(
                ItemLikedEntitiesCheckerType.Series.ToString());
            if (!itemLikedEntitiesChecker.IsValid(user))
            {
                throw new Exception(itemLikedEntitiesChecker.GetMessage());
            }

            var model = new EpisodeWithUserGlobalNote
            {
                Id = episode.Id,
                Link = episode.Link,
                Name = episode.Name,
                Position = episode.Position,
                Photos = episode.Photos?.Take(1).ToList(),
            };

            var episodeLiked = _container.Resolve<IEpisodeLikedFinder>().Find(user, seriesId, seasonId, episode.Id);
            if (episodeLiked == null)
            {
                throw new EpisodeLikedNotExistException(user.Id, seriesId, seasonId, episode.Id);
            }

            model.GlobalNote = _container.Resolve<IGlobalNoteProvider>().GetGlobalNote(episodeLiked);
            return model;
        }
    }

    public class SeriesLikedEntitiesChecker : IItemLikedEntitiesChecker
    {
        /// <summary>
        /// Holds the reason from the last failed IsValid call. A passing call leaves it unchanged,
        /// so read it only right after IsValid returns false.
        /// </summary>
        private string _message;

        public string GetMessage()
        {
            return _message;
        }

        public bool IsValid(UserConversations user)
        {
            if (user.Series == null)
            {
                _message = $"Movies for user {user.Id} is null";
                return false;
            }
            else if (user.Series.Elements == null)
            {
                _message = $"{nameof(user.Series.Elements)} for user {user.Id} is null";
                return false;
            }
            else if (user.Series.Elements.Any(a => a == null))
            {
                _message = $"{nameof(user.Series.Elements)} has some element to null";
                return false;
            }

            return true;
        }
    }

}
