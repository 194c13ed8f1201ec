/*
 * Creates a new, empty EvaluatedElement on each call, keeping that creation behind an interface.
 */
using Common.SharedObject;

namespace Common.Core.Critics
{
    public class EvaluateElementFactory : IEvaluateElementFactory
    {
        public EvaluatedElement GetEvaluateElement()
        {
            return new EvaluatedElement();
        }
    }
}
