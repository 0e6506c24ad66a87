using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    [CollectionDefinition("pos")]
    public class PosCollection : ICollectionFixture<PosFixture> { }

    /// <summary>
    /// A POS folder in the temp folder (system.ini, print_set.ini) that the current directory points
    /// at, with the store server stand-in started on free ports from a fresh copy of its data.
    /// </summary>
    public class PosFixture : IDisposable
    {
        public static readonly string Bin = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(PosFixture).Assembly.Location), ".."));
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "pos-test-" + Guid.NewGuid().ToString("N"));
        public int HttpPort, SqlPort;
        private Process server;

        public PosFixture()
        {
            Directory.CreateDirectory(Path.Combine(Dir, "files"));
            Restart();
        }

        /// <summary>Starts the stand-in again with its data as shipped and the settings as shipped.</summary>
        public void Restart()
        {
            Stop();
            HttpPort = FreePort();
            SqlPort = FreePort();
            File.WriteAllText(Path.Combine(Dir, "system.ini"), File.ReadAllText(Path.Combine(Bin, "pos", "system.ini"))
                .Replace(":18080", ":" + HttpPort).Replace(",14330", "," + SqlPort));
            File.Copy(Path.Combine(Bin, "pos", "print_set.ini"), Path.Combine(Dir, "print_set.ini"), true);
            File.Copy(Path.Combine(Bin, "StoreServer", "data.json"), Path.Combine(Dir, "data.json"), true);
            server = Process.Start(new ProcessStartInfo("mono", string.Join(" ", "\"" + Path.Combine(Bin, "StoreServer", "StoreServer.exe") + "\"",
                HttpPort, SqlPort, "\"" + Path.Combine(Dir, "data.json") + "\"", "\"" + Path.Combine(Dir, "files") + "\""))
            { UseShellExecute = false, RedirectStandardOutput = true });
            string line;
            while ((line = server.StandardOutput.ReadLine()) != null && line != "ready") { }
            Directory.SetCurrentDirectory(Dir);
        }

        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private void Stop()
        {
            if (server != null && !server.HasExited) server.Kill();
        }

        public void Dispose()
        {
            Stop();
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(Dir, true);
        }
    }

    /// <summary>
    /// Answers the modal forms a job opens on this thread: a WinForms timer ticks inside their
    /// message loops, closes each message box (its text goes to Messages) and hands every other new
    /// form to the action registered for its type.
    /// </summary>
    public class Driver : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        private readonly Dictionary<Type, Action<Form>> handlers = new Dictionary<Type, Action<Form>>();
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly Timer timer = new Timer { Interval = 30 };

        public Driver()
        {
            timer.Tick += Tick;
            timer.Start();
        }

        public Driver On<T>(Action<T> action) where T : Form
        {
            handlers[typeof(T)] = f => action((T)f);
            return this;
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || !seen.Add(f)) continue;
                if (f.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                    f.Close();
                }
                else if (handlers.ContainsKey(f.GetType()))
                {
                    // Run from the form's message loop, not inside this tick: a timer does not
                    // tick again while its handler runs, and the action may open another dialog.
                    Form form = f;
                    form.BeginInvoke(new Action(() => handlers[form.GetType()](form)));
                }
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            seen.Clear();
        }

        /// <summary>Calls a form's own key handler, as the key press would.</summary>
        public static void Key(Form form, string handler, Keys key)
        {
            try
            {
                form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                    .Invoke(form, new object[] { form, new KeyEventArgs(key) });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>A control or field of a form by its name.</summary>
        public static T Get<T>(Form form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }
    }
}
