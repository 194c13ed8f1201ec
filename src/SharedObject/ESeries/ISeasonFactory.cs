/*
 * Creates a Season from a URL.
 */
namespace Common.SharedObject.ESeries
{
    public interface ISeasonFactory
    {
         Season Create(string url);
    }
}
