// Stand-in for FacebookHttpLib.FacebookApiHandler, the client of Facebook's Graph API (an outside library and service that can't be
// reached here). Only the member this project calls. GetFacebookProfile answers, without any network call, a profile whose
// fields are all empty strings: callers keep their defaults (no photo, no link) for the user.
using System;

namespace FacebookHttpLib
{
    /// <summary>
    /// Client of the Facebook profiles
    /// </summary>
    public class FacebookApiHandler
    {
        /// <summary>
        /// To get the public profile of a Facebook user
        /// </summary>
        /// <param name="id">The Facebook (page scoped) user id</param>
        /// <returns>The profile: empty strings in this stand-in</returns>
        public FacebookProfile GetFacebookProfile(string id)
        {
            if (id == null)
            {
                throw new ArgumentNullException(nameof(id));
            }
            return new FacebookProfile
            {
                FirstName = string.Empty,
                LastName = string.Empty,
                ProfilePic = string.Empty,
                Link = string.Empty
            };
        }
    }
}
