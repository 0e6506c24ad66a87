using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.CSharp;
using Xunit;

namespace Tests
{
    public class AutoUpdateTests
    {
        // The update job as a user starts it: autoUpdate.exe run from a copy of the POS folder closes the
        // running pos, downloads [upload] down_url, copies the zip's files over the folder, removes the zip,
        // the leftovers and autoupload, and starts the new pos.exe.
        [Fact]
        public void UpdateReplacesFilesAndStartsPos()
        {
            Update((zip, tmp) => { }, (posDir, tmp, updater, pos) =>
            {
                Assert.True(updater.WaitForExit(60000), "autoUpdate.exe did not exit");
                string mark = Path.Combine(posDir, "started.txt");
                for (int i = 0; i < 100 && !File.Exists(mark); i++) Thread.Sleep(100);

                Assert.True(pos.WaitForExit(5000), "the running pos was not closed");
                Assert.Equal("new", File.ReadAllText(Path.Combine(posDir, "data.txt")));
                Assert.True(File.Exists(mark), "pos.exe was not started");
                Assert.False(File.Exists(Path.Combine(tmp, "pos_update.zip")));
                Assert.False(File.Exists(Path.Combine(posDir, "pos_update.zip")));
                Assert.False(File.Exists(Path.Combine(posDir, "stale.txt")));
                Assert.False(Directory.Exists(Path.Combine(posDir, "autoupload")));
            });
        }

        // The download fails (the zip is no longer on the server; an earlier download of it is still in
        // the temp folder): nothing is unpacked, the folder's files stay as they were and no pos is started.
        [Fact]
        public void FailedDownloadChangesNothing()
        {
            Update((zip, tmp) => File.Move(zip, Path.Combine(tmp, "pos_update.zip")), (posDir, tmp, updater, pos) =>
            {
                // The updater removes the folder's leftover zip before it downloads.
                for (int i = 0; i < 300 && File.Exists(Path.Combine(posDir, "pos_update.zip")); i++) Thread.Sleep(100);
                string mark = Path.Combine(posDir, "started.txt");
                for (int i = 0; i < 30 && !File.Exists(mark); i++) Thread.Sleep(100);

                Assert.False(File.Exists(mark), "pos.exe was started");
                Assert.Equal("old", File.ReadAllText(Path.Combine(posDir, "data.txt")));
            });
        }

        // The zip on the server is damaged (cut in half): pos is closed before unpacking as always, the
        // error is shown (the updater waits on it) and the folder's files stay as they were.
        [Fact]
        public void DamagedZipShowsError()
        {
            Update((zip, tmp) => { byte[] b = File.ReadAllBytes(zip); File.WriteAllBytes(zip, b.Take(b.Length / 2).ToArray()); }, (posDir, tmp, updater, pos) =>
            {
                Assert.True(pos.WaitForExit(30000), "the running pos was not closed");
                Assert.False(updater.WaitForExit(3000), "autoUpdate.exe ended without showing the error");
                Assert.Equal("old", File.ReadAllText(Path.Combine(posDir, "data.txt")));
            });
        }

        // Runs autoUpdate.exe in a copy of the POS folder against the stand-in, which serves the update zip
        // as serve leaves it in its files folder, while a process named pos stands for the running POS.
        private static void Update(Action<string, string> serve, Action<string, string, Process, Process> check)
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
            serve(Path.Combine(files, "pos_update.zip"), tmp);
            File.Copy("/bin/sleep", Path.Combine(tmp, "pos"));

            // The stand-in store server serves the zip from its files folder.
            string store = Path.Combine(PosFixture.Bin, "StoreServer");
            var ssi = new ProcessStartInfo("mono", string.Format("StoreServer.exe {0} {1} data.json \"{2}\"", port, sqlPort, files))
                { WorkingDirectory = store, UseShellExecute = false, RedirectStandardOutput = true };
            Process server = Process.Start(ssi), pos = null, updater = null;
            try
            {
                Assert.Equal("ready", server.StandardOutput.ReadLine());
                pos = Process.Start(new ProcessStartInfo(Path.Combine(tmp, "pos"), "60") { UseShellExecute = false });
                var psi = new ProcessStartInfo("mono", "autoUpdate.exe") { WorkingDirectory = posDir, UseShellExecute = false };
                psi.EnvironmentVariables["MONO_IOMAP"] = "all";
                psi.EnvironmentVariables["TMPDIR"] = tmp;
                updater = Process.Start(psi);
                check(posDir, tmp, updater, pos);
            }
            finally
            {
                foreach (Process p in new[] { updater, pos, server })
                    if (p != null)
                    {
                        if (!p.HasExited) p.Kill();
                        p.WaitForExit();
                        p.Dispose();
                    }
                Directory.Delete(root, true);
            }
        }
    }
}
