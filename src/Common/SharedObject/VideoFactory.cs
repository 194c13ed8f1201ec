/*
 * Creates a new video with no address set.
 */
namespace Common.SharedObject
{
    public class VideoFactory : IVideoFactory
    {
        public Video CreateVideo()
        {
            return new Video();
        }
    }
}
