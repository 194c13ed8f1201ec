/*
 * Entity kinds for comment activity updates, numbered implicitly from Movie = 0 to UserPost = 5.
 */
namespace Common.Updaters.Activities
{
    public enum  CommentOnEntityActivityUpdaterType
    {
        Movie,
        Series,
        News,
        Person,
        UserRanking,
        UserPost
    }
}
