/*
 * Factory contract that yields a Video from no arguments.
 */
namespace Common.SharedObject
{
    public interface IVideoFactory
    {
        Video CreateVideo();
    }
}
