// Stands in for the sign-on platform's user model (ZENNOMEX.TORLETIX.Platform), which cannot be had.
namespace ZENNOMEX.TORLETIX.Platform.DataModel
{
    public interface IUserInfo
    {
        int UserId { get; }
        string UserName { get; }
    }

    public class UserInfo : IUserInfo
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
    }
}
