/*
 * Five tracking actions, each taking only a user id string: three for contact invites, and one
 * each named CatInvest and TagInvest.
 */
namespace Common.Updaters.Users
{
    public interface IUserTrackingBuilder
    {
        void InviteContactsAddClosingEvent(string userid);

        void InviteContactPutNeverToAsk(string userid);

        void InviteContactAddDisplayed(string userid);

        void CatInvestPutNeverToAsk(string userid);

        void TagInvestPutNeverToAsk(string userid);
    }
}
