// Stand-in for FacebookHttpLib.FacebookProfile, the public profile answered by Facebook's Graph API (outside library and service).
// Only the members this project reads.
namespace FacebookHttpLib
{
    /// <summary>
    /// The public profile of a Facebook user
    /// </summary>
    public class FacebookProfile
    {
        /// <summary>The first name</summary>
        public string FirstName { get; set; }

        /// <summary>The last name</summary>
        public string LastName { get; set; }

        /// <summary>The address of the profile picture</summary>
        public string ProfilePic { get; set; }

        /// <summary>The address of the profile</summary>
        public string Link { get; set; }
    }
}
