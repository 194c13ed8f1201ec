/*
 * Declares adding a category preference with an integer degree for a user.
 */
namespace Common.Core.Users.Preferences.Categories
{
    public interface IUserPreferencesHandler
    {
        void AddCategory(string userid, string categoryLabel, int degree);
    }
}
