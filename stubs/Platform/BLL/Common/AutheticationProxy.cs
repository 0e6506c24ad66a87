// Stands in for the sign-on platform's sign-in service (ZENNOMEX.TORLETIX.Platform), which cannot be had.
// It keeps a few users and the live tickets in memory, shared by every proxy in the process.
using System;
using System.Collections.Generic;
using ZENNOMEX.TORLETIX.Platform.DataModel;
using ZENNOMEX.TORLETIX.Platform.BLL.Common.SSO;

namespace ZENNOMEX.TORLETIX.Platform.BLL.Common
{
    public class AutheticationProxy : IAutheticationProxy
    {
        // user name -> (password, user)
        private static readonly Dictionary<string, KeyValuePair<string, IUserInfo>> _users = new Dictionary<string, KeyValuePair<string, IUserInfo>>(StringComparer.OrdinalIgnoreCase)
        {
            { "demo", new KeyValuePair<string, IUserInfo>("demo123", new UserInfo { UserId = 1, UserName = "demo" }) },
            { "admin", new KeyValuePair<string, IUserInfo>("admin123", new UserInfo { UserId = 2, UserName = "admin" }) },
        };
        // ticket cookie -> ticket
        private static readonly Dictionary<string, AutheticationInfo> _tickets = new Dictionary<string, AutheticationInfo>();

        public AutheticationInfo Autheticate(string userName, string domainName, string password, string apID, string entryID, string ipAddress)
        {
            KeyValuePair<string, IUserInfo> user;
            if (userName == null || !_users.TryGetValue(userName, out user) || user.Key != password)
                return null;
            AutheticationInfo info = new AutheticationInfo { Cookie = Guid.NewGuid().ToString("N"), User = user.Value, ApID = apID, EntryID = entryID };
            lock (_tickets) _tickets[info.Cookie] = info;
            return info;
        }

        public AutheticationInfo AutheticateCookie(string cookie, string apID, string entryID, string ipAddress)
        {
            return Find(cookie);
        }

        public AutheticationInfo AutheticateCookie(string cookie, string ipAddress)
        {
            return Find(cookie);
        }

        public SSOResponse AutheticateToken(string token, string apId)
        {
            AutheticationInfo info = Find(token);
            return info == null ? null : new SSOResponse { User = info.User, ApId = apId };
        }

        // The request carries the ticket cookie.
        public SSORequest AutheticateRequest(string request)
        {
            AutheticationInfo info = Find(request);
            return info == null ? null : new SSORequest { User = info.User, ApId = info.ApID, EntryId = info.EntryID };
        }

        // Answers for the live ticket signed in through this application entry.
        public SSORequest AutheticateSOAPRequest(string apId, string entryId, string returnURL, string timeStamp)
        {
            lock (_tickets)
                foreach (AutheticationInfo info in _tickets.Values)
                    if (info.ApID == apId && info.EntryID == entryId)
                        return new SSORequest { User = info.User, ApId = apId, EntryId = entryId, ReturnURL = returnURL, TimeStamp = timeStamp };
            return null;
        }

        public void LogOff(string cookie)
        {
            if (cookie == null) return;
            lock (_tickets) _tickets.Remove(cookie);
        }

        // 1 while the user's ticket lives, else 0.
        public int SSOHeartBeat(int userId, string ticketToken)
        {
            AutheticationInfo info = Find(ticketToken);
            return info != null && info.User.UserId == userId ? 1 : 0;
        }

        private static AutheticationInfo Find(string cookie)
        {
            AutheticationInfo info = null;
            if (cookie != null)
                lock (_tickets) _tickets.TryGetValue(cookie, out info);
            return info;
        }
    }
}
