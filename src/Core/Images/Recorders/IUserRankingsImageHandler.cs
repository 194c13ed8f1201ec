/*
 * Declares producing a ranking image Photo from user and ranking ids, and removing it.
 */
using Common.SharedObject;

namespace Common.Core.Images.Recorders
{
    public interface IUserRankingsImageHandler
    {
        Photo Upload(string userId, string rankingId);
        void Detele(string userId, string rankingId);
    }
}
