/*
 * Exposes only a read-only Guid RoleNote; ILikeRoleNotable redeclares it with a setter.
 */
using System;

namespace Common.Datas.CollectionFactories.Activities
{
    public interface INoteRolable
    {
        Guid RoleNote { get; }
    }
}
