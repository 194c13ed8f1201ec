/*
 * Records a note on an actor's role. The actor's evaluation element and its item list are created
 * when missing. Then the item with the given id is either created by the role factory or has its
 * note replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.SharedObject;
using Common.SharedObject.PersonBases;
using Unity;

namespace Common.Updaters.Notes
{
    public class FilmActorEvaluatedItemAdder : IFilmActorEvaluatedItemAdder
    {
        private readonly IEvaluatedRoleFactory _evaluatedRoleFactory;

        public FilmActorEvaluatedItemAdder()
        {
            // Resolved from the shared Unity container when the adder is constructed.
            _evaluatedRoleFactory = UnityContainerCommon.GetContainer().Resolve<IEvaluatedRoleFactory>();
        }

        public void Build(Guid noteItemId, Actor actor, double degree, string noter)
        {
            if (actor == null) throw new ArgumentNullException(nameof(actor));
            if (actor.EvaluateElement == null) actor.EvaluateElement = new EvaluatedElement();
            if (actor.EvaluateElement.Items == null) actor.EvaluateElement.Items = new List<EvaluatedItem>();
            // Items are keyed by noteItemId, so noting again with the same id updates the note
            // instead of adding a duplicate. The noter stored on an existing item is left as it
            // is.
            var item = actor.EvaluateElement.Items.FirstOrDefault(a => a.Id == noteItemId);
            if (item == null)
            {
                actor.EvaluateElement.Items.Add(_evaluatedRoleFactory.Create(noteItemId, degree, noter, actor.Id));
            }
            else
            {
                item.Note = degree;
            }
        }
    }
}
