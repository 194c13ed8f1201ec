/*
 * Builds a page of tag questions for a user over all tags, each marked with whether the user liked
 * it and to what degree. The user's liked entries are read once, and each provided tag is matched
 * to them by name. Its sample movies are then reduced by the sample formatter, and the count is
 * logged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Exceptions;
using Common.Providers.Tags;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Common.SharedObject.Questions;
using Evrifen.Service.Utilities;
using NLog;
using Unity;

namespace Common.Core.Users.Tags
{
    /// <summary>
    /// The tags of the movies, each with whether the user chose it and the degree of his liking
    /// </summary>
    public class UserEntityTagsBuilder : IUserEntityTagsBuilder
    {
        private readonly ILogger _logger;
        private readonly IUnityContainer _container;

        public UserEntityTagsBuilder(ILogger logger)
        {
            _logger = logger ?? LogManager.GetCurrentClassLogger();
            _container = UnityContainerCommon.GetContainer();
        }

        public List<UserQuestionOnTagMovies> GetTagsList(string userid, int start, int offset)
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

            var tagsLiked = user.TagsLikedForMovies?.Elements ?? new List<ElementLiked>();
            var formator = _container.Resolve<ITagSamplesFormator>();
            var tags = _container.Resolve<ITagsProvider>().GetTags(start, offset)
                .Select(tag =>
                {
                    // Names are compared case-insensitively under the current culture and the
                    // first match wins. A tag the user never liked gets Selected false and Degree
                    // 0, so a liked tag stored with degree 0 differs from it only in Selected.
                    var tagLiked = tagsLiked.FirstOrDefault(a => string.Equals(a.Name, tag.Element, StringComparison.CurrentCultureIgnoreCase));
                    var item = new UserQuestionOnTagMovies(tag)
                    {
                        Selected = tagLiked != null,
                        Degree = tagLiked?.Degree ?? 0
                    };
                    item.Samples = formator.GetList(tag.Samples);
                    return item;
                })
                .ToList();

            _logger.Info($"{tags.Count} tags built for the user {userid}");
            return tags;
        }
    }
}
