/*
 * Holds the website list, created empty so callers can add to it without a null check.
 */
using System.Collections.Generic;

namespace Utility
{
    public class UserConfig
    {
        public List<WebsiteInfo> WebsiteList = new List<WebsiteInfo>();



    }
}
