/*
 * Declares uploading a user's episode category note image from URI data, returning a Photo, and
 * deleting one by URL.
 */
using System;
using Common.SharedObject;

namespace Common.Core.Images.Recorders
{
    public interface IUserEpisodeCategoryImageHandler
    {
        Photo Upload(string userId, string seriesId, string seasonId, string episodeId, Guid categoryNoteId, string imageUriData);
        void Delete(string userId, string seriesId, string seasonId, string episodeId, Guid categoryNoteId, string imageUrl);
    }
}
