/*
 * Declares MetricType, which is either Average or Max, and a contract that builds a critic summary
 * from critics, min and max values, and a MetricType.
 */
using Common.Core.Critics.Models;
using Common.SharedObject;
using System.Collections.Generic;

namespace Common.Core.Critics.Builders
{
    public enum MetricType { Average, Max }

    public interface ICriticItemSummaryResponseBuilder
    {
        CriticItemSummaryResponse GetResponse(List<EvaluatedItem> critics, double min, double max, MetricType type);
    }
}
