/*
 * Build takes a parent EvaluatedElement and a child EvaluatedItem.
 */
using Common.SharedObject;

namespace Common.Updaters.Notes
{
    public interface IFilmEvaluatedItemAdder
    {
        void Build(EvaluatedElement parent, EvaluatedItem child);
    }
}
