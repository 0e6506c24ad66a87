/*
 * Each call returns a new AutheticationProxy behind the IAutheticationProxy interface, so callers
 * depend only on that interface.
 */
using ZENNOMEX.TORLETIX.Platform.BLL.Common;
using ZENNOMEX.TORLETIX.Platform.BLL.Common.SSO;

namespace ZENNOMEX.TORLETIX.Portal.BLL
{
    public class PortalBLLFactory
    {
        public static IAutheticationProxy CreateAutheticationProxy()
        {
            return new AutheticationProxy();
        }
    }
}
