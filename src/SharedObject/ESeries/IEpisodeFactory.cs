/*
 * Creates an Episode, either empty or from a link.
 */
namespace Common.SharedObject.ESeries
{
    public interface IEpisodeFactory
    {
        Episode CreatEpisode(string link);
        Episode CreatEpisode();
    }
}
