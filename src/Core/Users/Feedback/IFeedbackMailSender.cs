/*
 * Declares sending a feedback email from an identifier and a text.
 */
namespace Common.Core.Users.Feedback
{
    public interface IFeedbackMailSender
    {
        void SendEmail(string identifier, string text);
    }
}
