/*
 * Contract for asking whether a given string identifier is a duplicate.
 */
namespace Common.Checkers.Duplicates
{
    public interface IDuplicateChecker
    {
        bool IsDuplicate(string identifier);
    }
}
