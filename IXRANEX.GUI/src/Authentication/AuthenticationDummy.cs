// Stand-in for the sign-in service: no one signs in; the user level is whatever the program
// sets. PanelBase's designer constructor uses it.
namespace IXRANEX.Authentication
{
    /// <summary>
    /// A user whose level is set directly, raising UserChanged.
    /// </summary>
    public class AuthenticationDummy : UserAuthentication
    {
        private int userLevel;

        public override int UserLevel
        {
            get { return userLevel; }
        }

        public void SetUserLevel(int level)
        {
            userLevel = level;
            OnUserChanged();
        }
    }
}
