/*
 * Base for type-specific ranking validators, holding the shared Unity container for lookups and a
 * Message that subclasses append reasons to.
 */
using Common.Containers;
using Unity;
using Common.Core.Users.UserRankings.Builders;

namespace Common.Core.Users.UserRankings.Validators
{
    public abstract class UserRankingValidator : IUserRankingValidator
    {
        protected IUnityContainer Container;

        public abstract bool Validate(UserRanking userRanking);

        public string Message { get; set; }

        protected UserRankingValidator()
        {
            Container = UnityContainerCommon.GetContainer();
        }
    }
}
