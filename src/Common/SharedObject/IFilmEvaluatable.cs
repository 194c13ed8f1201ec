/*
 * Exposes a film's local critics as a settable EvaluatePack.
 */
namespace Common.SharedObject
{
    public interface IFilmEvaluatable
    {
         EvaluatePack LocalCritics { get; set; }
    }
}
