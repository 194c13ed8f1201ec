/*
 * Base for email senders, giving subclasses the shared Unity container obtained at construction.
 */
using Common.Containers;
using Unity;

namespace Common.Core.Users.Notifications
{
	public abstract class EmailSender
	{
		protected readonly IUnityContainer Container;

		protected EmailSender()
		{
			Container = UnityContainerCommon.GetContainer();
		}
	}
}
