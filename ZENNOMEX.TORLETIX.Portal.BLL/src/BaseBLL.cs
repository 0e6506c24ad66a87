/*
 * Holds an optional IUserInfo for business-logic subclasses; it is set only through a constructor,
 * and the parameterless one leaves User null.
 */
using ZENNOMEX.TORLETIX.Platform.DataModel;

namespace ZENNOMEX.TORLETIX.Portal.BLL
{
    public class BaseBLL
    {
        public IUserInfo User
        {
            get { return m_User; }
        }
        private IUserInfo m_User = null;
        public BaseBLL(IUserInfo user)
        {
            m_User = user;
        }
        public BaseBLL()
        {
            m_User = null;
        }
      
    }
}
