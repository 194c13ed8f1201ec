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

            if (sourceRanking.Id != destRanking.Id) return;

            foreach (var properties in sourceRanking.GetType().GetProperties())
            {
                if (IgnoredTypeList.GetList().Contains(properties.PropertyType)) continue;

                if (!properties.CanWrite) continue;

                var destProperty = destRanking.GetType().GetProperty(properties.Name);

                if (destProperty == null || !destProperty.CanWrite || destProperty.PropertyType != properties.PropertyType) continue;

                destProperty.SetValue(destRanking, properties.GetValue(sourceRanking, null), null);
            }
        }
    }
}
