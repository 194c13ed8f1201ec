/*
 * ThisWeek is 0 and AlwaysProjected 1; this enum has no DataContract attributes.
 */
namespace Common.Providers.Movies
{
    public enum MoviesScheduledProviderType
    {
        ThisWeek,
        AlwaysProjected
    }
}
