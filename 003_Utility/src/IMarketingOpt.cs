/*
 * Listing operations keyed by a plain user name and password instead of an Account object. A
 * second Login overload takes a verification code, and GetCheckCodeImage returns its image as an
 * untyped object.
 */
namespace Utility
{
    public interface IMarketingOpt
    {
        #region 传统登录

        TBoolResult<string> Login(string userName, string pwd);

        /// <summary>
        /// The params array passes extra values untyped, so the caller and the implementation must
        /// agree on their order and types.
        /// </summary>
        TBoolResult<string> Sell(string userName, string pwd, string carId, params object[] pars);

        TBoolResult<string> Del(string userName, string pwd, string carId);

        TBoolResult<string> Flush(string userName, string pwd, string carId);

        #endregion 传统登录

        #region 登录修改的验证码模块：获取验证码，带验证码的登陆

        /// <summary>
        /// 登录时flag传null值，返回string==""表示登录成功；否则返回此次生成的flag，对应一张验证码图片；TBoolResult.Message是提示值:如"用户名密码不正确"
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="pwd"></param>
        /// <param name="checkcode"></param>
        /// <returns></returns>
        TBoolResult<string> Login(string userName, string pwd,string checkcode);

        /// <summary>
        /// 获取验证码图片
        /// </summary>
        /// <returns></returns>
        TBoolResult<object> GetCheckCodeImage();
        #endregion 登录修改的验证码模块：获取验证码，带验证码的登陆
    }
}
