/*
 * Create builds an EvaluatedFilmWithImage from an EvaluatedItemFilm.
 */
using Common.SharedObject;

namespace Common.Factories
{
    public interface IEvaluatedFilmWithImageFactory
    {
        EvaluatedFilmWithImage Create(EvaluatedItemFilm element);
    }
}
