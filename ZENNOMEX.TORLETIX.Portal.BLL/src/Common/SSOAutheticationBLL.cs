/*
 * Wraps an authentication proxy obtained from PortalBLLFactory and forwards each sign-on, cookie,
 * token, request, log-off and heartbeat call to it unchanged, returning whatever it returns. Two
 * methods work on the current HTTP request's and response's cookies directly, so they need an
 * active HttpContext. No user is attached, because only the parameterless base constructor is
 * called.
 */
using System;
using ZENNOMEX.TORLETIX.Portal.BLL;
using ZENNOMEX.TORLETIX.Platform.BLL.Common;
using ZENNOMEX.TORLETIX.Platform.BLL.Common.SSO;
using System.Web;

namespace ZENNOMEX.TORLETIX.Portal.BLL.Common
{
    public class SSOAutheticationBLL : BaseBLL
    {
        /// <summary>
        /// Created per instance by the field initializer, before the constructor body runs; every
        /// forwarding method below relies on it.
        /// </summary>
        private IAutheticationProxy _authProxy = PortalBLLFactory.CreateAutheticationProxy();

        public SSOAutheticationBLL()
          : base() { }

        public AutheticationInfo Autheticate(string userName, string domainName, string password, string apID, string entryID, string ipAddress)
        {
            return _authProxy.Autheticate(userName, domainName, password, apID, entryID, ipAddress);
        }
        public AutheticationInfo AutheticateCookie(string cookie, string apID, string entryID, string ipAddress)
        {
            return _authProxy.AutheticateCookie(cookie, apID, entryID, ipAddress);
        }
        public AutheticationInfo AutheticateCookie(string cookie, string ipAddress)
        {
            return _authProxy.AutheticateCookie(cookie, ipAddress);
        }
        public SSOResponse AutheticateToken(string token, string apId)
        {
            return _authProxy.AutheticateToken(token, apId);
        }
        public SSORequest AutheticateRequest(string request)
        {
            return _authProxy.AutheticateRequest(request);
        }
        public SSORequest AutheticateSOAPRequest(string apId, string entryId, string returnURL, string timeStamp)
        {
            return _authProxy.AutheticateSOAPRequest(apId, entryId, returnURL, timeStamp);
        }
        public void LogOff(string cookie)
        {
            _authProxy.LogOff(cookie);
        }

        public int SSOHeartBeat(int userId, string ticketToken)
        {
            return _authProxy.SSOHeartBeat(userId, ticketToken);
        }

        /// <summary>
        /// ﾅﾐｶﾏﾇｩｳﾆﾊﾇｷ唐ｴﾚ
        /// </summary>
        /// <param name="cookieName">ﾇｩｳﾆﾃ</param>
        public bool IsCookieExist(string cookieName)
        {
            bool result = false;
            // A cookie counts as present only if it exists and has a non-empty value, so a missing
            // cookie and an empty one both give false.
            HttpCookie cookie = HttpContext.Current.Request.Cookies[cookieName];
            if (!(cookie == null || String.IsNullOrEmpty(cookie.Value)))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// ﾉ靹ﾃﾇｩｳﾆﾓ犁Ofﾍｻｻｧｶﾋ
        /// </summary>
        /// <param name="authInfo">ﾇｩｳﾆｾ</param>
        /// <param name="cookieName">ﾇｩｳﾆﾃ</param>
        /// <param name="cookieDomain">ﾇｩｳﾆﾔ</param>
        public void SetCookie(AutheticationInfo authInfo, string cookieName, string cookieDomain)
        {

            HttpCookie tmpCookie = new HttpCookie(cookieName);

            // The value comes from authInfo.Cookie, so authInfo must not be null.
            tmpCookie.Value = authInfo.Cookie;

            // With a null or empty domain, the cookie keeps the default host-only scope.
            if (!string.IsNullOrEmpty(cookieDomain))
            {
                tmpCookie.Domain = cookieDomain;
            }
            // No expiry is set, so the browser treats it as a session cookie once it is added to
            // the response.
            HttpContext.Current.Response.Cookies.Add(tmpCookie);
        }

      
    }
}
