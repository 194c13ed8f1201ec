/*
 * Contract that picks one CriticItemResponse out of a list of critic item responses.
 */
using Common.Core.Critics.Models;
using Common.SharedObject;
using Common.SharedObject.ESeries;
using System.Collections.Generic;

namespace Common.Core.Critics.Builders
{
    public interface IPrincipalCriticFinder
    {
        CriticItemResponse Find(List<CriticItemResponse> items);
    }
}
