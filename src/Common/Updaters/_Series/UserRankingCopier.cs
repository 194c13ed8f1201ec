/*
 * Copies property values from one user ranking onto another by reflection, but only when both have
 * the same Id.
 */
using System;
using Common.Core.Users.UserRankings;

namespace Common.Updaters._Series
{
    public class UserRankingCopier : DataCopier, IUserRankingCopier
    {
        public void Copy(UserRanking sourceRanking, UserRanking destRanking)
        {
            if (sourceRanking == null) throw new ArgumentNullException(nameof(sourceRanking));

            if (destRanking == null) throw new ArgumentNullException(nameof(destRanking));

            // Different Ids end the call silently, leaving the destination unchanged.
            if (sourceRanking.Id != destRanking.Id) return;

            foreach (var property in sourceRanking.GetType().GetProperties())
            {
                if (IgnoredTypeList.GetList().Contains(property.PropertyType)) continue;

                if (!property.CanWrite) continue;

                var destProperty = destRanking.GetType().GetProperty(property.Name);

                // A destination property that is read-only or has a different type is skipped
                // rather than converted.
                if (destProperty == null || !destProperty.CanWrite || destProperty.PropertyType != property.PropertyType) continue;

                // Values are assigned as they are, so reference-type properties end up shared by
                // both rankings.
                destProperty.SetValue(destRanking, property.GetValue(sourceRanking, null), null);
            }
        }
    }
}
