/*
 * Records a like on a movie's category note. The record is a LikeOnCategoryNoteData built on
 * ActivityFactory.Create(User.Id) and passed to the inherited Add.
 */
using System;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;

namespace Common.Updaters.Activities
{
    public class LikeOnCategoryNoteUpdater : LikeOnItemNoteActivityUpdater, ILikeOnCategoryNoteActivityUpdater
    {
        public LikeOnCategoryNoteUpdater(UserConversations user) : base(user)
        {
        }

         public void Add(string movieId, Guid categoryNoteId, string likerId, string catategoryNoterId)
        {
            // The record holds the movie, note and liker ids, and catategoryNoterId is stored in
            // CategoryNoterId.
            var activity = new LikeOnCategoryNoteData(ActivityFactory.Create(User.Id))
            {
                MovieId = movieId,
                CategoryNoteId = categoryNoteId,
                LikerId = likerId,
                CategoryNoterId = catategoryNoterId
                
            };

            Add(activity);
        }
    }
}
