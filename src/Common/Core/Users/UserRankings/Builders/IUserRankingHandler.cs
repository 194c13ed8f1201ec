/*
 * Contract for acting on a UserRanking: Build turns one into an ActivityResponse, while the other
 * members take the ranking's string id to like it, comment on it, reply to a comment, remove
 * comments or like a comment.
 */
using Common.Core.Activities.Models;
using Common.SharedObject;

namespace Common.Core.Users.UserRankings.Builders
{
    public interface IUserRankingHandler
    {
        ActivityResponse Build(UserRanking data);

        void Like(string liker, string userRankingId, bool toLike);

        LocalComment CommentUserRanking(string userRankingId, string commentator, string comment);

        void Remove(System.Guid id, string userRankingId);

        LocalComment AddCommentToComment(string userRankingId, System.Guid commentParentId, string commentator, string comment);

        void RemoveCommentFromComment(System.Guid commentId, System.Guid commentParentId, string userRankingId);

        void LikeComment(string liker, string userRankingId, System.Guid commentId, bool tolike);
    }
}
