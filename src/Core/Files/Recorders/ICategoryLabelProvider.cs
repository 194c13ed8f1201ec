/*
 * Contract that gives a short and a long label for an EvaluateElementType value.
 */
using Common.SharedObject;

namespace Common.Core.Files.Recorders
{
    public interface ICategoryLabelProvider
    {
         string GetLabel(EvaluateElementType type);
        string GetLongLabel(EvaluateElementType type);
    }
}
