using System;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts the stand-in dealer site (stubs/DealerSite) in this process, with fresh state, for
    /// the tests of the "site" collection, and stops it after them.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        public SiteFixture()
        {
            DealerSite.Program.Start();
        }

        public void Dispose()
        {
            DealerSite.Program.Stop();
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
