/*
 * Finds or creates the critic with a given id on a criticable item and sets its note and comment.
 */
using System;
using System.Linq;
using Unity;
using Common.Containers;
using Common.SharedObject;
using Common.SharedObject.Conversations;
using Common.Updaters.Notes;
using Evrifen.Service.Utilities;

namespace Common.Core.Critics
{
    public class FilmCriticsBuilder : IFilmCriticsBuilder
    {
        protected readonly IEvaluateItemFactory EvaluateItemFactory;

        public FilmCriticsBuilder()
        {
            EvaluateItemFactory = UnityContainerCommon.GetContainer().Resolve<IEvaluateItemFactory>();
        }

        /// <summary>
        /// Upserts by elementId: an existing critic keeps its object and noter but gets the new
        /// value and comment; otherwise the factory makes one and it is appended. A null Critics
        /// list is replaced by an empty one first. Example: Critics holds Id X with note 3;
        /// Build(item, n, X, 4, c) returns that same object with note 4 and the list count
        /// unchanged.
        /// </summary>
        public EvaluatedItem Build(IFilmCriticable item,string noter,Guid elementId,double value, string comment)
        {
            if (item.Critics == null)
            {
                item.Critics = new System.Collections.Generic.List<EvaluatedItem>();
            }
            var newCritic = item.Critics.Find(a => a.Id == elementId) ??
                EvaluateItemFactory.Create(elementId, value, noter, comment);

            newCritic.Note = value;
            newCritic.Comment = comment;

            if(item.Critics.All(a => a.Id != elementId))
            {
                item.Critics.Add(newCritic);
            }
           
            return newCritic;
        }
    }
}
