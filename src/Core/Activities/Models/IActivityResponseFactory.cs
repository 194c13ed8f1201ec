/*
 * Contract that turns one ActivityData record into an ActivityResponse.
 */
using Common.Datas.CollectionFactories.Activities;

namespace Common.Core.Activities.Models
{
    public interface IActivityResponseFactory
    {
        ActivityResponse Create(ActivityData activity);
    }
}
