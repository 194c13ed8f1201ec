/*
 * Classifies award names, a single name to an int or a list of names to strings.
 */
using System.Collections.Generic;

namespace Common.SharedObject.Award
{
    public interface IAwardClassification
    {
        int GetClassification(string name);
        List<string> GetClassification(List<string> names);
    }
}
