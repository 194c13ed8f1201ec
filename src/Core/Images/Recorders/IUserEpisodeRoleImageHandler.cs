/*
 * Declares uploading a user's episode role note image from URI data, returning a Photo, and
 * deleting one by URL.
 */
using System;
using Common.SharedObject;

namespace Common.Core.Images.Recorders
{
    public interface IUserEpisodeRoleImageHandler
    {
        Photo Upload(string userId, string seriesId, string seasonId, string episodeId, Guid roleNoteId, string imageUriData);
        void Delete(string userId, string seriesId, string seasonId, string episodeId, Guid roleNoteId, string imageUrl);
    }
}
