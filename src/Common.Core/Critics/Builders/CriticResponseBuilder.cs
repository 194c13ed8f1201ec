/*
 * Base for critic summary builders. It fetches the shared container from UnityContainerCommon,
 * then turns a list of evaluated items into one global summary plus per-band summaries through
 * ICriticItemSummaryResponseBuilder.
 */
using System.Collections.Generic;
using Common.SharedObject;
using NLog;
using Unity;
using UnityContainerCommon = Common.Containers.UnityContainerCommon;

namespace Common.Core.Critics.Builders
{
    public abstract class CriticResponseBuilder
    {
        protected readonly IUnityContainer Container;
        protected readonly ILogger Logger;

        /// <summary>
        /// This constructor is private, so subclasses must use the logger constructor, which chains
        /// here to fetch the container before the logger is set.
        /// </summary>
        private CriticResponseBuilder()
        {
            Container = UnityContainerCommon.GetContainer();
        }

        protected CriticResponseBuilder(ILogger logger) : this()
        {
            Logger = logger;
        }

        /// <summary>
        /// The global entry covers range 0 to 5 with Average. The loop then asks for bands 4–5,
        /// 3–4, 2–3, 1–2 and 0–1 with Max and adds only non-null results. ItemCritics therefore
        /// holds at most five entries, highest band first.
        /// </summary>
        protected Models.CriticsSummaryResponse Build(List<EvaluatedItem> critics)
        {
            var summaryBuilder = Container.Resolve<ICriticItemSummaryResponseBuilder>();

            var resp = new Models.CriticsSummaryResponse()
            {
                GlobalCritic = summaryBuilder.GetResponse(critics, 0,5, MetricType.Average)
            };

            for (var i = 5; i > 0; i--)
            {
                var itemSummary = summaryBuilder.GetResponse(critics, i-1, i, MetricType.Max);
                if (itemSummary != null)
                    resp.ItemCritics.Add(itemSummary);
            }

            return resp;
        }

    }
}
