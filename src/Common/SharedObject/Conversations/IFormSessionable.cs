/*
 * Session lifecycle for a form: open and close actions, state queries, a stored parent request
 * string, and a step reset whose step defaults to 0.
 */
namespace Common.SharedObject.Conversations
{
    public interface IFormSessionable
    {
        void OpenSession();
        void CloseSession();
        bool ToOpenSession();
        bool IsInitializeSession();
        bool SessionIsOpen();
        bool ToCloseSession();
        bool HasParentRequest();
        void SetParentRequest(string parentRequest);
        string GetParentRequest();
        void ResetStepSession(int step = 0);
    }
}
