/*
 * Goes through every user's activities and deletes each one whose kind is not on a fixed
 * keep-list. Each deletion goes to an IUserActivityDeletor that the shared Unity container holds
 * under that kind's name. When that deletor reports success, the activity is also removed through
 * IActivityUpdater. Each user is then saved once through IUserUpdater, after all of that user's
 * activities have been visited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Core.Users.Notifications;
using Common.Datas;
using Common.Datas.CollectionFactories.Activities;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Common.Updaters.Activities;
using Common.Updaters.Users;
using Unity;
using Common.Core.Activities.Models;

namespace Common.Core.Activities.Deletors
{
    public class IsolatedActivitiesDeletor : IIsolatedActivitiesDeletor
    {
        private readonly IUnityContainer _container = UnityContainerCommon.GetContainer();
        private readonly IUserProvider _usersProvider;
        private readonly IActivityUpdater _activityUpdater;
        private readonly IUserUpdater _userUpdater;


        public IsolatedActivitiesDeletor()
        {
            _usersProvider = _container.Resolve<IUserProvider>();
            _activityUpdater = _container.Resolve<IActivityUpdater>();
            _userUpdater = _container.Resolve<IUserUpdater>();
        }

        public void Delete()
        {
            var users = _usersProvider.GetAllUsers();
            // Activities of these kinds are left untouched; every other kind goes through the
            // named deletor lookup below.
            var noDeletingActivityKinds = new List<ActivityModelType>
                                          {
                                              ActivityModelType.AddAsFavoriteMovie,
                                              ActivityModelType.AddAsMovieAreadyWatched,
                                              ActivityModelType.AddAsMovieToWatch,
                                              ActivityModelType.UserRanking,
                                              ActivityModelType.CommentOnUserRanking,
                                              ActivityModelType.LikeOnUserRanking,
                                              ActivityModelType.UserPost,
                                              ActivityModelType.CommentOnUserPost,
                                              ActivityModelType.LikeOnUserPost
                                          };
            // ToList takes copies of the user list and of each activity list, so deletors can
            // change user.Activities while the loops keep running over the copies.
            foreach (var user in users.ToList())
            {
                foreach (var activity in user.Activities.ToList())
                {

                    if (!noDeletingActivityKinds.Contains(activity.Type))
                    {
                        // The registration name is the enum member's name, e.g. a CommentOnMovie
                        // activity resolves the deletor registered as "CommentOnMovie".
                        var deletor = _container.Resolve<Activities.Deletors.IUserActivityDeletor>(activity.Type.ToString());
                        // Only a true result also removes the activity from the activity store;
                        // false leaves it in place.
                        if (deletor.Delete(user, activity.Id))
                        {
                            _activityUpdater.Remove(activity.Id);
                        }
                    }
                }
                // Runs for every user, even one with no deletions, and saves whatever the deletors
                // changed on that user.
                _userUpdater.UpdateUser(user);
            }

        }
    }
}
