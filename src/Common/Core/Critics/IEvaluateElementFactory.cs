/*
 * Contract that supplies an EvaluatedElement and takes no arguments.
 */
using Common.SharedObject;

namespace Common.Core.Critics
{
    public interface IEvaluateElementFactory
    {
        EvaluatedElement GetEvaluateElement();
    }
}
