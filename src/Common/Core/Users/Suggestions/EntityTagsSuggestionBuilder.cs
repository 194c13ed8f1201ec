/*
 * Builds a page of tag questions for a user from the tags they have not picked yet. It collects
 * the names of the user's liked tags, and the tags provider returns the other tags for the
 * requested page. Each tag's sample movies are then reduced by the sample formatter, and the count
 * is logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Users.Tags;
using Common.Exceptions;
using Common.Providers.Tags;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Common.SharedObject.Questions;
using Evrifen.Service.Utilities;
using NLog;
using Unity;

namespace Common.Core.Users.Suggestions
{
    /// <summary>
    /// The tags of the movies that the user has not chosen yet
    /// </summary>
    public class EntityTagsSuggestionBuilder : IEntityTagsSuggestionBuilder
    {
        private readonly ILogger _logger;
        private readonly IUnityContainer _container;

        public EntityTagsSuggestionBuilder(ILogger logger)
        {
            // A null logger falls back to the NLog logger for this class.
            _logger = logger ?? LogManager.GetCurrentClassLogger();
            _container = UnityContainerCommon.GetContainer();
        }

        public List<QuestionOnTagMovies> GetTagsList(string userid, int start, int offset)
        {
            if (userid.IsNullOrEmpty())
            {
                throw new ArgumentNullException(nameof(userid));
            }

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userid);
            if (user == null)
            {
                throw new UserNotExistException(userid);
            }

            // A user with no liked tags, or only unnamed entries, contributes nothing, so an empty
            // exclusion list is passed to the provider.
            var userTags = (user.TagsLikedForMovies?.Elements ?? new List<ElementLiked>())
                .Where(a => !a.Name.IsNullOrEmpty())
                .Select(a => a.Name)
                .ToList();
            var formator = _container.Resolve<ITagSamplesFormator>();
            var tags = _container.Resolve<ITagsProvider>().GetOtherTags(userTags, start, offset).ToList();
            tags.ForEach(tag => tag.Samples = formator.GetList(tag.Samples));

            _logger.Info($"{tags.Count} tags suggested to the user {userid}");
            return tags;
        }
    }
}
