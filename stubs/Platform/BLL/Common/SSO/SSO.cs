// Stands in for the sign-on platform's SSO contract (ZENNOMEX.TORLETIX.Platform), which cannot be had.
using ZENNOMEX.TORLETIX.Platform.DataModel;

namespace ZENNOMEX.TORLETIX.Platform.BLL.Common.SSO
{
    public interface IAutheticationProxy
    {
        AutheticationInfo Autheticate(string userName, string domainName, string password, string apID, string entryID, string ipAddress);
        AutheticationInfo AutheticateCookie(string cookie, string apID, string entryID, string ipAddress);
        AutheticationInfo AutheticateCookie(string cookie, string ipAddress);
        SSOResponse AutheticateToken(string token, string apId);
        SSORequest AutheticateRequest(string request);
        SSORequest AutheticateSOAPRequest(string apId, string entryId, string returnURL, string timeStamp);
        void LogOff(string cookie);
        int SSOHeartBeat(int userId, string ticketToken);
    }

    /// <summary>A live ticket: its cookie value (also the ticket token) and its user.</summary>
    public class AutheticationInfo
    {
        public string Cookie { get; set; }
        public IUserInfo User { get; set; }
        internal string ApID { get; set; }
        internal string EntryID { get; set; }
    }

    public class SSOResponse
    {
        public IUserInfo User { get; set; }
        public string ApId { get; set; }
    }

    public class SSORequest
    {
        public IUserInfo User { get; set; }
        public string ApId { get; set; }
        public string EntryId { get; set; }
        public string ReturnURL { get; set; }
        public string TimeStamp { get; set; }
    }
}
