/*
 * Minimal read-only film identity: id, link and name.
 */
namespace Common.SharedObject.Cinemas
{
    public interface IFilmBase 
    {
        string Id { get; }
        string Link { get; }
        string Name { get; }
    }
}
