/*
 * Preference kinds: Category or Tag, with no data contract attributes.
 */
namespace Common.Core.Users.Preferences
{
    public enum PreferenceType
    {
        Category,
        Tag
    }
}
