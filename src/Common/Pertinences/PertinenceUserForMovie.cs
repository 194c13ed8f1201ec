/*
 * Scores how well a movie fits a user by counting the movie's categories, tags and deep tags that
 * match, case-insensitively under the current culture, the user's liked elements for degrees 3 and
 * 4.
 */
using System.Linq;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;

namespace Common.Core.Pertinences
{
    public class PertinenceUserForMovie : IPertinenceUserForMovie
    {
        public int GetPertinence(UserConversations user, Cinema movie)
        {
            var pertinence = 0;
            var favoritesDegrees = new[] { 3,4 }.ToList();
            var categories = movie.Categories.Where(a => user.CategoriesLikedForMovies.GetElements(favoritesDegrees).Any(b => string.Equals(a.Name, b, System.StringComparison.CurrentCultureIgnoreCase))).ToList();
            var superTags = movie.Tags.Where(a => user.TagsLikedForMovies.GetElements(favoritesDegrees).Any(b => string.Equals(a, b, System.StringComparison.CurrentCultureIgnoreCase))).ToList();
            var deepTags = movie.DeepTags.Where(a => user.TagsLikedForMovies.GetElements(favoritesDegrees).Any(b => string.Equals(a.Label, b, System.StringComparison.CurrentCultureIgnoreCase))).ToList();
            // Categories and tags add 100 per match, while deep tags add match count times 10
            // times their summed CountIteration: for example, two matching deep tags with
            // iterations 1 and 3 give 2*10*4 = 80.
            return pertinence + (categories.Count * 100) + (superTags.Count * 100) + (deepTags.Count * 10 * deepTags.Sum(a => a.CountIteration));
        }
    }
}
