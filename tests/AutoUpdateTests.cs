using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.CSharp;
using Xunit;

namespace Tests
{
    public class AutoUpdateTests
    {
        // The update job as a user starts it: autoUpdate.exe run from a copy of the POS folder downloads
        // [upload] down_url, copies the zip's files over the folder, removes the zip, the leftovers and
        // autoupload, and starts the new pos.exe.
        [Fact]
        public void UpdateReplacesFilesAndStartsPos()
        {
            string root = Path.Combine(Path.GetTempPath(), "autoupdate-" + Guid.NewGuid().ToString("N"));
            string posDir = Path.Combine(root, "pos"), tmp = Path.Combine(root, "tmp"), src = Path.Combine(root, "src"), files = Path.Combine(root, "files");
            foreach (string d in new[] { posDir, tmp, src, files }) Directory.CreateDirectory(d);
            string bin = Path.Combine(PosFixture.Bin, "pos");
            foreach (string f in Directory.GetFiles(bin))
                if (f.EndsWith(".dll") || f.EndsWith(".so") || Path.GetFileName(f).StartsWith("autoUpdate.exe"))
                    File.Copy(f, Path.Combine(posDir, Path.GetFileName(f)));

            int port = PosFixture.FreePort(), sqlPort = PosFixture.FreePort();
            File.WriteAllText(Path.Combine(posDir, "system.ini"),
                File.ReadAllText(Path.Combine(bin, "system.ini")).Replace("127.0.0.1:18080", "127.0.0.1:" + port));
            File.WriteAllText(Path.Combine(posDir, "data.txt"), "old");
            File.WriteAllText(Path.Combine(posDir, "pos_update.zip"), "leftover");
            Directory.CreateDirectory(Path.Combine(posDir, "autoupload"));
            File.WriteAllText(Path.Combine(posDir, "autoupload", "stale.txt"), "stale");

            // The zip: a changed file and a stand-in pos.exe that leaves a mark in its working folder.
            File.WriteAllText(Path.Combine(src, "data.txt"), "new");
            var options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(src, "pos.exe") };
            CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "class P { static void Main() { System.IO.File.WriteAllText(\"started.txt\", \"pos\"); } }");
            Assert.Empty(built.Errors);
            new FastZip().CreateZip(Path.Combine(files, "pos_update.zip"), src, false, null);

            // The stand-in store server serves the zip from its files folder.
            string store = Path.Combine(PosFixture.Bin, "StoreServer");
            var ssi = new ProcessStartInfo("mono", string.Format("StoreServer.exe {0} {1} data.json \"{2}\"", port, sqlPort, files))
                { WorkingDirectory = store, UseShellExecute = false, RedirectStandardOutput = true };
            Process server = Process.Start(ssi);
            try
            {
                Assert.Equal("ready", server.StandardOutput.ReadLine());
                var psi = new ProcessStartInfo("mono", "autoUpdate.exe") { WorkingDirectory = posDir, UseShellExecute = false };
                psi.EnvironmentVariables["MONO_IOMAP"] = "all";
                psi.EnvironmentVariables["TMPDIR"] = tmp;
                using (Process p = Process.Start(psi))
                    Assert.True(p.WaitForExit(60000), "autoUpdate.exe did not exit");
                string mark = Path.Combine(posDir, "started.txt");
                for (int i = 0; i < 100 && !File.Exists(mark); i++) Thread.Sleep(100);

                Assert.Equal("new", File.ReadAllText(Path.Combine(posDir, "data.txt")));
                Assert.True(File.Exists(mark), "pos.exe was not started");
                Assert.False(File.Exists(Path.Combine(tmp, "pos_update.zip")));
                Assert.False(File.Exists(Path.Combine(posDir, "pos_update.zip")));
                Assert.False(File.Exists(Path.Combine(posDir, "stale.txt")));
                Assert.False(Directory.Exists(Path.Combine(posDir, "autoupload")));
            }
            finally
            {
                server.Kill();
                server.Dispose();
                Directory.Delete(root, true);
            }
        }
    }
}
