/*
 * Sends a piece of user feedback as an email to a fixed feedback address through the shared email
 * manager. When the identifier qualifies, it first loads the sender's user record from the
 * container so the subject can show the user's name and id.
 */
using System;
using Common.Containers;
using Common.Providers.Users;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using Microsoft.AspNet.Identity;
using Unity;

namespace Common.Core.Users.Feedback
{
    public class FeedbackMailSender : IFeedbackMailSender
    {
        #region Fields

        private readonly IUnityContainer _container;

        #endregion

        #region Cstor

        public FeedbackMailSender()
        {
            _container = UnityContainerCommon.GetContainer();
        }
        #endregion

        #region Implementation

        public void SendEmail(string identifier, string text)
        {
            if (identifier.IsNullOrEmpty()) throw new ArgumentNullException("identifier");
            if(text.IsNullOrEmpty()) throw new ArgumentNullException("text");

            UserConversations conversation = null; 
            // Only identifiers accepted by IsObjectId trigger a user lookup; any other identifier
            // goes into the subject exactly as given.
            if (identifier.IsObjectId())
            {
                conversation = _container.Resolve<IUserProvider>(). 
                    GetUserByIdentifier(identifier);
            }
            
            // If no user was loaded, conversation stays null and the subject falls back to the raw
            // identifier instead of a name and id.
            IdentityMessage message = new IdentityMessage()
            {
                Destination = "feedback-admin@mailbox.example",
                Subject = conversation != null ? string.Format("Lacritico : Feedback venant de l'utilisateur {0} ({1})", conversation.GetName(), conversation.Id) : string.Format("Lacritico : Feedback venant {0}",identifier),
                Body = text
            };
            Email.Service.EmailManager.Instance.Send(message);
        }
        #endregion
    }
}
