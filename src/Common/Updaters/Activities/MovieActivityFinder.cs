/*
 * Three members, AddAsFavorite, AddAsMovieAreadyWatched and AddAsMovieToWatch, valued by
 * declaration order.
 */
namespace Common.Updaters.Activities
{
    public enum MovieActivityFinder
    {
        AddAsFavorite,
        AddAsMovieAreadyWatched,
        AddAsMovieToWatch
    }
}
