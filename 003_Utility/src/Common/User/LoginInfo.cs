namespace Utility.Common.User
{
    /// <summary>
    /// 登录返回的用户信息（var data= 后的JSON）
    /// </summary>
    public class LoginInfo
    {
        public string Passport { get; set; }

        public int DealerType { get; set; }
    }
}
