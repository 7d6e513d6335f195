using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>The updater: the real AutoUpdate.exe, run under Mono in a copy of its program folder, against the stand-in site.</summary>
    [Collection("site")]
    public class AutoUpdateTests
    {
        static readonly string Here = AppDomain.CurrentDomain.BaseDirectory;

        [Fact]
        public void FirstRunCopiesTheNewerVersionOverTheProgramSecondRunChangesNothing()
        {
            string build = Here.Replace(Path.Combine("tests", "bin"), Path.Combine("001_AutoUpdate", "bin"));
            string dir = Path.Combine(Path.GetTempPath(), "autoupdate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (var f in Directory.GetFiles(build))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            string site = Path.Combine(Here, "update");

            Run(dir);
            Assert.Equal(File.ReadAllBytes(Path.Combine(site, "UpdateList.xml")), File.ReadAllBytes(Path.Combine(dir, "UpdateList.xml")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(site, "1.0.1", "DAL.dll")), File.ReadAllBytes(Path.Combine(dir, "DAL.dll")));
            Assert.True(File.Exists(Path.Combine(dir, "doc", "ReadMe.txt")));
            Assert.True(File.Exists(Path.Combine(dir, "车商助手.exe.config"))); // Main.exe.config under the entry point's name
            Assert.False(File.Exists(Path.Combine(dir, "Main.exe.config")));
            Assert.False(Directory.Exists(Path.Combine(dir, "updateFiles", "update_CarDealerClient")));

            var dal = File.GetLastWriteTimeUtc(Path.Combine(dir, "DAL.dll"));
            // A local 1.1 is newer than the site's 1.0.1, though it has fewer parts.
            string local = Path.Combine(dir, "UpdateList.xml"), latin = "ISO-8859-1";
            File.WriteAllText(local, File.ReadAllText(local, System.Text.Encoding.GetEncoding(latin)).Replace("1.0.1", "1.1"), System.Text.Encoding.GetEncoding(latin));
            Run(dir);
            Assert.Equal(dal, File.GetLastWriteTimeUtc(Path.Combine(dir, "DAL.dll")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(site, "UpdateList.xml")), File.ReadAllBytes(Path.Combine(dir, "UpdateList.xml")));
            Directory.Delete(dir, true);
        }

        /// <summary>Runs the updater as its user does (MONO_IOMAP=all, the xcopy stand-in first on PATH); it must exit by itself without an error.</summary>
        static void Run(string dir)
        {
            var psi = new ProcessStartInfo("mono", "AutoUpdate.exe") { WorkingDirectory = dir, UseShellExecute = false };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            psi.EnvironmentVariables["PATH"] = Path.GetFullPath(Path.Combine(Here, "../../../../stubs/xcopy")) + ":" + Environment.GetEnvironmentVariable("PATH");
            using (var p = Process.Start(psi))
            {
                if (!p.WaitForExit(60000))
                    p.Kill(); // an error message box waits for OK
                string error = Path.Combine(dir, "error.txt");
                Assert.True(p.HasExited && p.ExitCode == 0, File.Exists(error) ? File.ReadAllText(error) : "AutoUpdate.exe did not exit by itself");
                Assert.False(File.Exists(error));
            }
        }
    }
}
