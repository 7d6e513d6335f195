/*
 * Lists the error kinds shown to users, each with a Chinese message in its ErrorDesc attribute
 * that Global.GetErrorDesc reads, plus the car-status change event kinds.
 */
using Utility.CustomAttribytes;

namespace Utility.Data.Enum
{
    /// <summary>
    /// Unknown is 0, so a default ErrorType value, as in a new TBoolResult, reads as Unknown.
    /// </summary>
    public enum ErrorType
    {
        [ErrorDesc(Description = "未知错误")]
        Unknown = 0,
        [ErrorDesc(Description = "网络连接异常，请重试！")]
        NetWorkError,
        [ErrorDesc(Description = "用户名或密码错误")]
        AccountInfoError,
        [ErrorDesc(Description = "不支持该账户类型")]
        NotSupportAccountType,
        [ErrorDesc(Description = "车源数已达到上限")]
        ExceedLimitMaxCarCount,
        [ErrorDesc(Description = "无效的数据")]
        Invalid,
    }

    public enum CarStatusChangeEventType
    {
        Login,
        Sell,
        Del,
        Flush,
    }
}
