/*
 * Plain property bag for one car source; BasicCarInfo.Upload sends its tid to the server.
 */
namespace Utility
{
    /// <summary>
    /// 本地车源，id 为二手车网站的车源ID，tid 为本地车源ID
    /// </summary>
    public class Car
    {
        public string id { get; set; }

        public string tid { get; set; }

        public string ShowPageUrl { get; set; }

        public string SyncWebSite { get; set; }
    }
}
