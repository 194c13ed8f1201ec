/*
 * Declares a public class with no members or behavior.
 */
namespace Common.SharedObject
{
    public class ContributionMoviesProvider
    {
    }
}
