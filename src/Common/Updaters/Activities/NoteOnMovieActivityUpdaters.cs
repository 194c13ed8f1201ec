/*
 * Tracks note activities on the categories and roles of items. Two finders locate an activity by
 * note id alone, matching anything that exposes that id through INoteCategoryable or INoteRolable.
 * The abstract updaters resolve a finder from the container in their constructors and keep it in a
 * protected field. Their subclasses' Add methods and the shared Remove both use that field. Add
 * reuses an existing activity for the note id, while Remove clears every match from the user's
 * list, saves the user and then removes the first match through ActivityUpdater.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories.Activities;
using Common.SharedObject.Conversations;
using Unity;

namespace Common.Updaters.Activities
{
    public class NoteOnItemCategoryActivityFinder : INoteOnItemCategoryActivityFinder
    {
        #region Implementation of IActivityFinder<in Guid,out NoteOnMovieCategoryActivity>

        public ActivityData Find(IEnumerable<ActivityData> activities, Guid categoryNoteId)
        {
            if (activities == null)
                return null;

            return activities.FirstOrDefault(a => ActivityPredicate(a, categoryNoteId));
        }

        #endregion

        #region Implementation of IActivityPredicate<in Guid>

        public bool ActivityPredicate(ActivityData activity, Guid categoryNoteId)
        {
            // Matches by interface, not concrete type, so any activity exposing CategoryNoteId
            // through INoteCategoryable can match. No item or user id is compared.
            var activityCategory = activity as INoteCategoryable;
            return activityCategory != null && activityCategory.CategoryNoteId == categoryNoteId;
        }

        #endregion
    }

    public abstract class NoteOnItemCategoryUpdater : UserActivityUpdater, INoteOnItemActivityUpdater
    {
        /// <summary>
        /// Resolved once per updater instance and shared by Remove and the subclasses' Add methods.
        /// </summary>
        protected readonly INoteOnItemCategoryActivityFinder ActivityFinder;

        protected NoteOnItemCategoryUpdater(UserConversations user)
            : base(user)
        {
            ActivityFinder = Container.Resolve<INoteOnItemCategoryActivityFinder>();
            
        }

        public void Remove(Guid noteId)
        {
            var activity = ActivityFinder.Find(User.Activities, noteId);

            // The user is saved even when nothing matched. The like updaters' Remove returns
            // before saving in that case.
            User.Activities.RemoveAll(a => ActivityFinder.ActivityPredicate(a, noteId));

            UserUpdater.UpdateUser(User);

            // Only the store removal needs the found activity. When there are duplicates, only the
            // first one's Id reaches ActivityUpdater.Remove.
            if (activity == null)
                return;

            ActivityUpdater.Remove(activity.Id);
        }
    }

    public class NoteOnMovieCategoryUpdater : NoteOnItemCategoryUpdater, INoteOnMovieCategoryActivityUpdater
    {
        public NoteOnMovieCategoryUpdater(UserConversations user)
            : base(user)
        {

        }
        public string Add(string movieId, Guid categoryNoteId, string catategoryNoterId)
        {
            var activity = ActivityFinder.Find(User.Activities, categoryNoteId);

            // A found activity is removed and re-added unchanged. A second call with the same
            // categoryNoteId but a different movieId keeps the first object and its MovieId, and
            // returns that object's Id.
            if (activity != null)
                User.Activities.RemoveAll(a => a.Id == activity.Id);

            if (activity == null)
            {
                activity = new NoteOnMovieCategoryData(ActivityFactory.Create(User.Id))
                    {
                        MovieId = movieId,
                        CategoryNoteId = categoryNoteId,
                        CategoryNoterId = catategoryNoterId
                    };
            }

            Add(activity);

            return activity.Id;
        }
    }

  

    public class NoteOnMovieRoleActivityFinder : INoteOnRoleActivityFinder
    {
        #region Implementation of IActivityFinder<in Guid,out UserActivity>

        public ActivityData Find(IEnumerable<ActivityData> activities, Guid roleNoteId)
        {
            if (activities == null)
                return null;

            return activities.FirstOrDefault(a => ActivityPredicate(a, roleNoteId));
        }

        #endregion

        #region Implementation of IActivityPredicate<in Guid>

        public bool ActivityPredicate(ActivityData activity, Guid roleNoteId)
        {
            var activityRole = activity as INoteRolable;
            // Compares RoleNote only, through INoteRolable, so the activity's concrete type and
            // its item ids do not matter.
            return activityRole != null && activityRole.RoleNote == roleNoteId;
        }

        #endregion
    }

    public abstract class NoteOnItemRoleUpdater : UserActivityUpdater,INoteOnItemActivityUpdater
    {
        protected readonly INoteOnRoleActivityFinder ActivityFinder;

        protected NoteOnItemRoleUpdater(UserConversations user)
            : base(user)
        {
            ActivityFinder = Container.Resolve<INoteOnRoleActivityFinder>();
        }

        public void Remove(Guid noteId)
        {
            var activity = ActivityFinder.Find(User.Activities, noteId);

            // Clears every activity with this role note id and saves the user even if none
            // matched; ActivityUpdater is only called when a match was found.
            User.Activities.RemoveAll(a => ActivityFinder.ActivityPredicate(a,noteId));

            UserUpdater.UpdateUser(User);

            if (activity == null)
                return;

            ActivityUpdater.Remove(activity.Id);
        }

       
    }

    public class NoteOnMovieRoleUpdater : NoteOnItemRoleUpdater, INoteOnMovieRoleUpdater
    {
        public NoteOnMovieRoleUpdater(UserConversations user)
            : base(user)
        {

        }
        public string Add(string movieId, Guid roleNoteId, string roleNoterId)
        {
            // Same reuse rule as the category Add: an existing activity for roleNoteId is moved,
            // not rebuilt, so movieId and roleNoterId apply only to a new record.
            var activity = ActivityFinder.Find(User.Activities, roleNoteId);
            if (activity != null)
                User.Activities.RemoveAll(a => a.Id == activity.Id);

            if (activity == null)
            {
                activity = new NoteOnMovieRoleData(ActivityFactory.Create(User.Id))
                {
                    MovieId = movieId,
                    RoleNote = roleNoteId,
                    RoleNoterId = roleNoterId
                };
            }

            Add(activity);

            return activity.Id;
        }
    }
}
