/*
 * Returns a page of validated news for a user, each item wrapped as UserNews.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Exceptions;
using Common.Providers.FNews;
using Common.Providers.Users;
using Common.SharedObject.ENews;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.FNews
{
    public class NewsBuilder : INewsBuilder
    {
        private readonly INewsProvider _newsProvider;
        private readonly IUserProvider _userProvider;

        public NewsBuilder()
        {
            var container = UnityContainerCommon.GetContainer();
            _newsProvider = container.Resolve<INewsProvider>();
            _userProvider = container.Resolve<IUserProvider>();
        }

        /// <summary>
        /// The user is only checked to exist: an empty id throws ArgumentNullException and an
        /// unknown one throws UserNotExistException. The user is not passed to the news provider,
        /// so every existing user gets the same page for the same start and offset.
        /// </summary>
        public IEnumerable<UserNews> GetNews(string userid, int start, int offset)
        {
            if (Utility.IsNullOrEmpty(userid)) throw new ArgumentNullException(nameof(userid));

            var user = _userProvider.GetUserByIdentifier(userid);
            if (user == null) throw new UserNotExistException(userid);

            return _newsProvider.GetValidateNewsList(start, offset).Select(a => new UserNews(a)).ToList();
        }
    }
}
