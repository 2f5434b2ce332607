/*
 * Records the user's answer about communicating with the server.
 */
namespace IXRANEX.Lab
{
    public enum CommunicationToPrivovioServerOption
    {
        /// <summary>
        /// Being 0, this is the enum's default value.
        /// </summary>
        UserNotAsked=0,
        UserAccepted=1,
        UserRejected=2,
    }
}
