namespace Common.Updaters.Users
{
    using SharedObject.Conversations;
    using System;

    /// <summary>
    /// Manageing the user caracheristics.
    /// </summary>
    public interface IUserUpdater
    {
        /// <summary>
        /// Saves the received user name.
        /// </summary>
        void SaveUserName(string userid, string firstName, string lastName);      
                                  
        /// <summary>
        /// Saves or Updates an alias for the user.
        /// </summary>
        /// <param name="userId">User identification</param>
        /// <param name="alias">The alias to address.</param>
        void SaveAlias(String userId, String alias);

        /// <summary>
        /// Saves the User EMail into the database.
        /// </summary>
        void SaveEmail(String userId, String email);

        /// <summary>
        /// Websites are added, updated by their previous value, and deleted by value.
        /// </summary>
        void AddWebSite(String userId, String website);

        /// <summary>
        /// Updates the user website url
        /// </summary>
        void UpdateWebSite(String userId, String prevWebSite, String newWebSite);

        /// <summary>
        /// Deletion matches on the website string itself, not an index.
        /// </summary>
        void DeleteWebSite(String userId, String webSite);

        /// <summary>
        /// Takes the whole user object, unlike the per-field setters above.
        /// </summary>
        void UpdateUser(UserConversations user);

        void SetProfilePhoto(String userId, String imageUrl);
    }
}
