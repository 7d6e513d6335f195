/*
 * Update notice reply: a Result carrying the version string.
 */
namespace Utility.Data.Notify
{
    /// <summary>
    /// 升级通知
    /// </summary>
    public class UpdateInfoJson : Result
    {
        public string Version { get; set; }
    }
}
