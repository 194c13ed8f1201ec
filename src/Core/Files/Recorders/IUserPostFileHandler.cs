/*
 * Contract that uploads a user's post file, along with an activity id, and deletes it.
 */
namespace Common.Core.Files.Recorders
{
    public interface IUserPostFileHandler
    {
        void Upload(string userId, string postId,string activityId);
        void Delete(string userid, string postId);
    }
}
