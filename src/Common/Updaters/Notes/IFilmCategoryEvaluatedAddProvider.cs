/*
 * Build returns an EvaluatedElement for an IFilmEvaluatable parent and an EvaluateElementType.
 */
using Common.SharedObject;

namespace Common.Updaters.Notes
{
    public interface IFilmCategoryEvaluatedAddProvider
    {
        EvaluatedElement Build(IFilmEvaluatable parent, EvaluateElementType type);
    }
}
