/*
 * Outcome of logging into a marketing site: succeeded or failed.
 */
namespace Utility.Enum
{
    public enum MarketingStatus
    {
        Logined_Success,
        Logined_Fail,
    }
}
