/*
 * Adds a new critic to an item's critic list or edits an existing one. It returns that element so
 * callers can reuse its id for the matching entity-side critic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Conversations;
using Common.Updaters.Notes;
using Unity;

namespace Common.Core.Critics
{
    public class UserCriticsBuilder : IUserCriticsBuilder
    {
        protected readonly IElementBaseLikedFactory ElementBaseLikedFactory;

        public UserCriticsBuilder()
        {
            ElementBaseLikedFactory = Containers.UnityContainerCommon.GetContainer().Resolve<IElementBaseLikedFactory>();
        }

        public ElementBaseLiked Build(IUserFilmCriticable item, string noter, Guid? elementId, double value, string comment)
        {
            // The null-conditional operator makes an item with no list yield null here instead of
            // throwing.
            var concreteElement = item.Critics?.FirstOrDefault(a => a.Id == elementId);

            // A null elementId always creates a new critic, and an unknown id also creates one
            // instead of failing. For example, elementId null with value 4 appends a new element
            // of degree 4.
            if (concreteElement == null || elementId == null)
            {
                concreteElement = ElementBaseLikedFactory.Create(value, comment);

                if (item.Critics == null)
                    item.Critics = new List<ElementBaseLiked>();

                item.Critics.Add(concreteElement);
            }
            else
            {
                // Editing replaces both the degree and the comment, so a null comment clears the
                // old one.
                concreteElement.Degree = value;
                concreteElement.Comment = comment;
            }

            return concreteElement;
        }
    }
}
