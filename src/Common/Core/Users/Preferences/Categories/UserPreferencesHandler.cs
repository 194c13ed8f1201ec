/*
 * Records a user's liking for a label. It loads the user and lets the preference builder
 * registered under the handler's preference type add or re-rate the label on the user object, then
 * saves the whole user. The type chosen at construction decides which builder, and so which liked
 * list, is changed.
 */
using System;
using Common.Containers;
using Common.Exceptions;
using Common.Providers.Users;
using Common.Updaters.Users;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.Preferences.Categories
{
    public class UserPreferencesHandler : IUserPreferencesHandler
    {
        #region Fields

        private readonly IUnityContainer _container;
        private readonly PreferenceType _type;

        #endregion

        #region Cstor

        public UserPreferencesHandler(PreferenceType type)
        {
            _container = UnityContainerCommon.GetContainer();
            _type = type;
        }

        #endregion

        #region IUserPreferencesHandler

        public void AddCategory(string userid, string categoryLabel, int degree)
        {
            if (userid.IsNullOrEmpty()) throw new ArgumentNullException(nameof(userid));
            if (categoryLabel.IsNullOrEmpty()) throw new ArgumentNullException(nameof(categoryLabel));

            var user = _container.Resolve<IUserProvider>().GetUserByIdentifier(userid);
            if (user == null)
                throw new UserNotExistException(userid);

            // The builder is resolved by name from the type's string form, so each PreferenceType
            // value needs a matching named registration in the container.
            _container.Resolve<IUserPreferenceBuilder>(_type.ToString()).Build(user, categoryLabel, degree);
            _container.Resolve<IUserUpdater>().UpdateUser(user);
        }

        #endregion
    }
}
