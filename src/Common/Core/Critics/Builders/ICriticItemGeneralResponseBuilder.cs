/*
 * Contract that builds one general CriticItemResponse from a list of evaluated items and a user
 * id.
 */
using Common.Core.Critics.Models;
using Common.SharedObject;
using System.Collections.Generic;

namespace Common.Core.Critics.Builders
{
    public interface ICriticItemGeneralResponseBuilder
    {
        CriticItemResponse Build(List<EvaluatedItem> items, string userId);
    }
}
