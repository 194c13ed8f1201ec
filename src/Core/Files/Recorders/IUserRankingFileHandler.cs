/*
 * Contract that uploads a user's ranking file, given a ranking id and an activity id.
 */
namespace Common.Core.Files.Recorders
{
    public interface IUserRankingFileHandler
    {
        void Upload(string userId, string userRankingId,string activityId);
    }
}
