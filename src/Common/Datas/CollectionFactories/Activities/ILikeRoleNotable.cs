/*
 * LikerId and RoleNote are both settable, unlike the read-only RoleNote of INoteRolable.
 */
using System;

namespace Common.Datas.CollectionFactories.Activities
{
    public interface ILikeRoleNotable
    {
        string LikerId { get; set; }

        Guid RoleNote { get; set; }
    }
}
