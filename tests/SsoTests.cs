/*
 * Tests single sign-on through SSOAutheticationBLL against a hand-built HTTP request. Request
 * installs a new HttpContext as HttpContext.Current, optionally with an SSO cookie, and each test
 * then signs in, writes or checks the cookie, or logs off. The static constructor has to run
 * before any HttpCookie is made, because cookies read configuration by the virtual path it sets.
 */
using System;
using System.IO;
using System.Web;
using Xunit;
using ZENNOMEX.TORLETIX.Portal.BLL.Common;
using ZENNOMEX.TORLETIX.Platform.BLL.Common.SSO;

namespace Tests
{
    // SSOAutheticationBLL as the web host joins it: each request is an HttpContext carrying the cookie.
    public class SsoTests
    {
        static SsoTests()
        {
            // The application's virtual path, which an ASP.NET host sets (Mono's HttpCookie reads config by it).
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
        }

        /// <summary>
        /// Each call replaces the current context, so no cookie carries over between calls. A null
        /// argument leaves the request with no SSO cookie, while "" adds one whose value is empty.
        /// </summary>
        static void Request(string cookie)
        {
            HttpRequest request = new HttpRequest("", "http://127.0.0.1/", "");
            if (cookie != null) request.Cookies.Add(new HttpCookie("SSO", cookie));
            HttpContext.Current = new HttpContext(request, new HttpResponse(new StringWriter()));
        }

        [Fact]
        public void SignIn_SetCookie_PutsTicketCookieWithDomainOnResponse()
        {
            SSOAutheticationBLL sso = new SSOAutheticationBLL();
            Request(null);
            AutheticationInfo info = sso.Autheticate("demo", "", "demo123", "pos", "1", "127.0.0.1");
            // SetCookie writes to the response of the current context, so Request must run before
            // it.
            sso.SetCookie(info, "SSO", "127.0.0.1");
            HttpCookie cookie = HttpContext.Current.Response.Cookies["SSO"];
            Assert.Equal(info.Cookie, cookie.Value);
            Assert.Equal("127.0.0.1", cookie.Domain);
            Assert.NotNull(sso.AutheticateCookie(cookie.Value, "127.0.0.1"));

            // No domain given: Domain stays unset.
            sso.SetCookie(info, "SSO2", "");
            Assert.Null(HttpContext.Current.Response.Cookies["SSO2"].Domain);
        }

        [Fact]
        public void IsCookieExist_TrueForPresent_FalseForEmptyOrMissing()
        {
            SSOAutheticationBLL sso = new SSOAutheticationBLL();
            Request("abc");
            Assert.True(sso.IsCookieExist("SSO"));
            Request("");
            // A present cookie with an empty value counts as missing, the same as no cookie.
            Assert.False(sso.IsCookieExist("SSO"));
            Request(null);
            Assert.False(sso.IsCookieExist("SSO"));
        }

        [Fact]
        public void LogOff_CookieNoLongerSignsIn()
        {
            SSOAutheticationBLL sso = new SSOAutheticationBLL();
            AutheticationInfo info = sso.Autheticate("demo", "", "demo123", "pos", "1", "127.0.0.1");
            Assert.NotNull(new SSOAutheticationBLL().AutheticateCookie(info.Cookie, "127.0.0.1"));
            sso.LogOff(info.Cookie);
            // A fresh instance rejects the cookie, so log-off is not held only by the instance
            // that called LogOff.
            Assert.Null(new SSOAutheticationBLL().AutheticateCookie(info.Cookie, "127.0.0.1"));
        }
    }
}
