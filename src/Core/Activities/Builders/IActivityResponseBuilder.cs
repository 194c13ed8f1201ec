/*
 * Contract that creates an ActivityResponse and takes no arguments.
 */
using Common.Core.Activities.Models;

namespace Common.Core.Activities.Builders
{
    public interface IActivityResponseBuilder
    {
        ActivityResponse CreateActivityResponse();
    }
}
