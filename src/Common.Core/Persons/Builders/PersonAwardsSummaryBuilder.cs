/*
 * Summarizes a person's awards as the number of award entries with at least one nomination and the
 * number with at least one win. When the classification service picks a name from the won awards,
 * it adds a line with that name and a count for it. French labels switch to the plural when the
 * count is above one.
 */
using Common.Core.Persons.Models;
using Common.SharedObject;
using Common.SharedObject.Award;
using Common.SharedObject.Filmographies;
using Common.SharedObject.Persons;
using Evrifen.Service.Utilities;
using MoreLinq;
using System.Collections.Generic;
using System.Linq;
using Unity;

namespace Common.Core.Persons.Builders
{
    public class PersonAwardsSummaryBuilder : IPersonAwardsSummaryBuilder
    {
        public PersonSummary Build(List<AwardForPerson> awards)
        {
            if (awards == null)
            {
                return null;
            }
            var summary = new PersonSummary { Type = PersonSummaryType.Award, Label = "Récompenses" };
            // Counts award entries, not items: an award with three nominations adds one.
            var appointed = awards.Where(a => a.Items.Any(b => b.Status == AwardType.appointed)).ToList();
            if (appointed.Any())
            {
                var appointedLabel = appointed.Count > 1 ? "nominations" : "nomination";
                summary.Values.Add(new PersonAwarSummaryItem { Label = appointedLabel, Count = appointed.Count, Type = AwardsSummaryType.AwardAppointedCount });
            }

            var won = awards.Where(a => a.Items.Any(b => b.Status == AwardType.won)).ToList();
            if (won.Any())
            {
                var wonLabel = won.Count > 1 ? "remportées" : "remportée";
                summary.Values.Add(new PersonAwarSummaryItem { Label = wonLabel, Count = won.Count, Type = AwardsSummaryType.AwardWonCount });
                // Only the first classification result is used, so the returned list must be
                // non-empty.
                var awardwon = Containers.UnityContainerCommon.GetContainer().Resolve<IAwardClassification>().GetClassification(won.Select(a => a.Name).ToList())[0];
                if (!awardwon.IsNullOrEmpty())
                {
                    // The award name is lowercased before the containment test, while the
                    // classified name is used as returned.
                    var firstWon = won.FirstOrDefault(a => a.Name.ToLower().Contains(awardwon));
                    // Counts distinct values among all items of that award, whatever their status;
                    // for example, three items where one value repeats give 2. Falls back to 1
                    // when no won award contains the name.
                    var countWon = firstWon?.Items.DistinctBy(a => a.Value).Count() ?? 1;
                    summary.Values.Add(new PersonAwarSummaryItem { Label = awardwon, Count = countWon, Type = AwardsSummaryType.AwardWon });
                }
            }
            return summary;
        }
    }
}
