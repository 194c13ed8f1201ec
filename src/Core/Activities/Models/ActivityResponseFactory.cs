/*
 * Maps a stored activity record to a plain ActivityResponse carrying id, user id and date, leaving
 * Type at its default for a subclass to set.
 */
using Common.Datas.CollectionFactories.Activities;

namespace Common.Core.Activities.Models
{
    public class ActivityResponseFactory : IActivityResponseFactory
    {
        public ActivityResponse Create(ActivityData activity)
        {
            return new ActivityResponse
            {
                Id = activity.Id,
                UserId = activity.UserId,
                Date = activity.Date,
            };
        }
    }
}
