/*
 * Saves a series classification and stamps its update date first. Classifications are kept one per
 * type. One without an id takes the id of the stored classification of its type and replaces it,
 * and it is added only when its type has none yet.
 */
using System;
using Common.Datas;
using Common.Datas.CollectionFactories._Series;
using Common.Providers._Series;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Updaters._Series
{
    public class SeriesClassificationUpdater : EntityUpdater, ISeriesClassificationUpdater
    {
        public void Update(SeriesClassification seriesClassification)
        {
            if (seriesClassification == null) throw new ArgumentNullException(nameof(seriesClassification));

            seriesClassification.UpdatedDate = DateTime.Now;

            if (Utility.IsNullOrEmpty(seriesClassification.Id))
            {
                var existingClassification = Container.Resolve<ISeriesClassificationProvider>().GetClassificationByType(seriesClassification.Type);

                if (existingClassification == null)
                {
                    MongoContext.Instance.SeriesClassification.Add(seriesClassification);
                    return;
                }

                // Reusing the stored id makes the update below overwrite that classification
                // instead of adding a second one of the same type.
                seriesClassification.Id = existingClassification.Id;
            }

            MongoContext.Instance.SeriesClassification.Update(seriesClassification);
        }
    }
}
