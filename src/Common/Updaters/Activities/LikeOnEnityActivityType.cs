/*
 * Eight like targets with implicit values 0 to 7, so reordering members changes their integers.
 */
namespace Common.Updaters.Activities
{
    public enum LikeOnEnityActivityType
    {
        Movies,
        News,
        Series,
        Season,
        Episode,
        Person,
        UserRanking,
        UserPost
    }
}
