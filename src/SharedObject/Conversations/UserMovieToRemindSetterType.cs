/*
 * Sources that set a movie reminder. None is pinned to -1, so the rest count up from 0, with
 * RemindMustToSeeSource = 0 through OnDisplayMovieSource = 6. An unset value is therefore
 * RemindMustToSeeSource, not None.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public enum UserMovieToRemindSetterType
    {
        [EnumMember]
        None  =-1,
        [EnumMember]
        RemindMustToSeeSource,
        [EnumMember]
        ToWatchReportSource,
        [EnumMember]
        FavoriteMovieSource,
        [EnumMember]
        SharedMovieSource,
        [EnumMember]
        ConsultedMovieSource,
        [EnumMember]
        NotifiedMovieSource,
        [EnumMember]
        OnDisplayMovieSource
    }
}
