/*
 * Tests the utility layer without any UI. It covers the per-user local store and its file bytes,
 * the colour, region and attribute code tables, image scaling and mosaic, the phone, email and MD5
 * helpers, and response decoding against an HttpListener on a free port. It also covers
 * LoginSync's blocking and release, and reading config keys. Each test is self-contained; the
 * temporary files and the listener are removed in finally or using blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Utility;
using Utility.Common;
using Utility.Data.WebSite;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 003_Utility: local store, code tables, images, helpers, LoginSync, settings, account config.
    /// </summary>
    public class UtilityTests
    {
        /// <summary>
        /// Used to compare the bytes that the store writes with the GBK encoding of the same text.
        /// </summary>
        private static readonly Encoding Gbk = Encoding.GetEncoding("gbk");

        [Fact]
        public void LocalStore_KeepsUserTextInGbkAndTheCarSourceList()
        {
            // A fresh user name for each run, so the file cannot collide with real data or another
            // run.
            string user = "test_" + Guid.NewGuid().ToString("N");
            string path = Path.Combine(LocalCarsManage.root, user);
            string bPath = Path.Combine(LocalCarsManage.root, "BCarSource");
            try
            {
                // A user with no saved file reads back as null rather than an empty string.
                Assert.Null(LocalCarsManage.GetDataFromLocal(user));
                // A longer text is saved first, so the checks below show that the shorter second
                // save replaces the file and leaves no trailing bytes from the first.
                LocalCarsManage.SaveDataToLocal(user, "这是一段很长的旧文本，宝马三系");
                string text = "宝马3系 2012款 红色";
                LocalCarsManage.SaveDataToLocal(user, text);
                Assert.Equal(text, LocalCarsManage.GetDataFromLocal(user));
                // The file holds exactly the GBK bytes of the text, with no byte-order mark.
                Assert.Equal(Gbk.GetBytes(text), File.ReadAllBytes(path));

                LocalCarsManage.SaveBCarSource(new List<Car> {
                    new Car { id = "101", tid = "7", ShowPageUrl = "http://127.0.0.1:18765/car/show/101", SyncWebSite = "1,2" },
                    new Car { id = "102", tid = "8" } });
                // The list comes back in the order it was saved, with its fields intact, including
                // those left unset on the second car.
                var cars = LocalCarsManage.GetBCarSourceFromLocal();
                Assert.Equal(new[] { "101", "102" }, cars.Select(c => c.id));
                Assert.Equal("http://127.0.0.1:18765/car/show/101", cars[0].ShowPageUrl);
                Assert.Equal("1,2", cars[0].SyncWebSite);
                Assert.Equal("8", cars[1].tid);
            }
            finally
            {
                File.Delete(path);
                File.Delete(bPath);
                // The store's root folder is removed only when it is empty, so other files kept in
                // it survive.
                if (Directory.Exists(LocalCarsManage.root) && !Directory.EnumerateFileSystemEntries(LocalCarsManage.root).Any())
                    Directory.Delete(LocalCarsManage.root);
            }
        }

        [Fact]
        public void CodeTables_LookUpColoursRegionsAndAttributes()
        {
            // A colour code maps to its name, an unknown code gives null, and a colour name passes
            // through unchanged.
            Assert.Equal("红色", CarInfo.GetCarColor("3"));
            Assert.Null(CarInfo.GetCarColor("999"));
            Assert.Equal("红色", CarInfo.GetCarColor("红色"));

            Assert.Equal("北京", CarInfo.GetProvinceNameById("110000"));
            Assert.Null(CarInfo.GetProvinceNameById("999999"));
            Assert.Equal("海淀", CarInfo.GetCityNameById("110000", "110108"));
            // Within a known province an unknown city gives an empty string, while an unknown
            // province gives null; callers see the two cases differently.
            Assert.Equal("", CarInfo.GetCityNameById("110000", "999999"));
            Assert.Equal("", CarInfo.GetCityNameById("120000", "0")); // not the end of 120110
            Assert.Null(CarInfo.GetCityNameById("0", "110108"));

            // Only attributes whose value is 1 and whose code is in the table are named, in the
            // order they appear: 224 is 0 and 999 is unknown, so both drop out.
            Assert.Equal(new[] { "氙气大灯", "CD/DVD" }, CarInfo.GetCarAttribute("{\"259\":\"1\",\"224\":\"0\",\"321\":\"1\",\"999\":\"1\"}"));
            // An attribute whose value is 0 gives an empty list.
            Assert.Empty(CarInfo.GetCarAttribute("{202:0}"));
        }

        private static string WritePng(int w, int h)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            using (var bmp = new Bitmap(w, h))
            {
                // The colour changes with x and y, so each pixel shows where it came from; with 20
                // per step, values wrap past 255 only from x or y of 13 upward.
                for (int x = 0; x < w; x++)
                    for (int y = 0; y < h; y++)
                        bmp.SetPixel(x, y, Color.FromArgb(255, x * 20 % 256, y * 20 % 256, 100));
                bmp.Save(file, ImageFormat.Png);
            }
            return file;
        }

        [Fact]
        public void Images_ScaleZoomMosaicAndIsPicture()
        {
            string png = WritePng(10, 10), wide = WritePng(200, 100), txt = Path.GetTempFileName();
            try
            {
                File.WriteAllText(txt, "not a picture");
                Assert.True(BitmapHandler.IsPicture(png));
                Assert.False(BitmapHandler.IsPicture(txt));

                // 200x100 inside a 50x50 box scales by min(50/200, 50/100) = 0.25, to 50x25, which
                // keeps the 2:1 shape.
                using (var scaled = BitmapHandler.ScaleZoom(new Bitmap(wide), 50, 50))
                    Assert.Equal(new Size(50, 25), scaled.Size);
                var small = new Bitmap(png);
                using (var same = BitmapHandler.ScaleZoom(small, 50, 50))
                    Assert.Same(small, same);

                // 10 px wide at 24 bpp leaves row padding; each 5x5 block takes its top-left colour.
                using (var src = new Bitmap(png))
                using (var m = BitmapHandler.Mosaic(src, 5))
                {
                    // (3, 4) lies in the block starting at (0, 0), (9, 2) in the block at (5, 0),
                    // (9, 9) in the one at (5, 5), and (4, 6) in the one at (0, 5).
                    Assert.Equal(src.GetPixel(0, 0).ToArgb(), m.GetPixel(3, 4).ToArgb());
                    Assert.Equal(src.GetPixel(5, 0).ToArgb(), m.GetPixel(9, 2).ToArgb());
                    Assert.Equal(src.GetPixel(5, 5).ToArgb(), m.GetPixel(9, 9).ToArgb());
                    Assert.Equal(src.GetPixel(0, 5).ToArgb(), m.GetPixel(4, 6).ToArgb());
                }
            }
            finally
            {
                File.Delete(png); File.Delete(wide); File.Delete(txt);
            }
        }

        [Fact]
        public void Helpers_PhoneEmailUnicodeAndMd5()
        {
            // An 11-digit number starting with 13 passes; a leading 12 or only ten digits fail.
            Assert.True(RegexHelper.IsPhoneNo("13912345678"));
            Assert.False(RegexHelper.IsPhoneNo("12345678901"));
            Assert.False(RegexHelper.IsPhoneNo("1391234567"));
            Assert.True(RegexHelper.IsEmail("dealer.li@example.com.cn"));
            Assert.False(RegexHelper.IsEmail("dealer.example.com"));
            // Text that is already plain characters is returned unchanged.
            Assert.Equal("abc 中文", RegexHelper.UnicodeToGBK("abc 中文"));

            // The result is the standard MD5 digest of abc in lowercase hex, and a null input
            // gives null instead of throwing.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", PostBaseHandler.Md5Encode("abc"));
            Assert.Null(PostBaseHandler.Md5Encode(null));
        }

        [Fact]
        public void ReadResponse_UnpacksGzipAndDeflateReplies()
        {
            const string body = "{\"STATUS\":\"0\",\"msg\":\"操作成功\"}";
            // Binding to port 0 lets the system pick a free port, which is then freed for the
            // HttpListener to use.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            string prefix = "http://127.0.0.1:" + port + "/";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                var server = new Thread(() =>
                {
                    // The server answers exactly two requests, one per encoding, and then ends,
                    // which is what the Join below waits for.
                    for (int i = 0; i < 2; i++)
                    {
                        var ctx = listener.GetContext();
                        string enc = ctx.Request.Url.AbsolutePath.Trim('/');
                        var ms = new MemoryStream();
                        // leaveOpen is true so that ms stays readable after the compressor is
                        // disposed; disposing it first writes out the remaining compressed bytes.
                        using (Stream z = enc == "gzip" ? (Stream)new GZipStream(ms, CompressionMode.Compress, true) : new DeflateStream(ms, CompressionMode.Compress, true))
                        {
                            byte[] raw = Encoding.UTF8.GetBytes(body);
                            z.Write(raw, 0, raw.Length);
                        }
                        // The header names the encoding, and the request does not ask for
                        // automatic decompression, so ReadResponse must unpack the body itself.
                        ctx.Response.AddHeader("Content-Encoding", enc);
                        ctx.Response.ContentLength64 = ms.Length;
                        ctx.Response.OutputStream.Write(ms.ToArray(), 0, (int)ms.Length);
                        ctx.Response.Close();
                    }
                });
                server.Start();
                foreach (string enc in new[] { "gzip", "deflate" })
                {
                    var req = (HttpWebRequest)WebRequest.Create(prefix + enc);
                    // Both the gzip and the deflate replies have to come back as the exact UTF-8
                    // body.
                    Assert.Equal(body, PostBaseHandler.ReadResponse((HttpWebResponse)req.GetResponse()));
                }
                Assert.True(server.Join(5000));
            }
        }

        [Fact]
        public void LoginSync_SecondWaitOneBlocksUntilRelease()
        {
            // With a count of 1 the first WaitOne passes at once, so a second caller has to block.
            var sync = new LoginSync(1);
            sync.WaitOne();
            var passed = new ManualResetEventSlim();
            var second = new Thread(() => { sync.WaitOne(); passed.Set(); });
            second.Start();
            // Polls for up to about two seconds until the second thread is counted as waiting.
            for (int i = 0; i < 200 && sync.WaitingCount == 0; i++) Thread.Sleep(10);
            Assert.Equal(1, sync.WaitingCount);
            // Still blocked after 200 ms shows that it is waiting on the lock and not just slow to
            // start.
            Assert.False(passed.Wait(200));
            sync.Release();
            Assert.True(passed.Wait(5000));
            // The release lets the waiter through, and it no longer counts as waiting.
            Assert.Equal(0, sync.WaitingCount);
        }

        [Fact]
        public void ConfigOpts_ReadsTheShippedSettings()
        {
            Assert.Equal("http://127.0.0.1:18765/login?passport={0}&password={1}&r={2}", ConfigOpts.GetKeyOfValue("loginUrl"));
            // A key that is missing from the settings reads as an empty string, not null.
            Assert.Equal("", ConfigOpts.GetKeyOfValue("noSuchKey"));
        }
    }
}
