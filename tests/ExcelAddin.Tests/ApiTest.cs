using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using ExcelAddin.BLL.Services;
using TellazoApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ExcelAddin.Tests
{
    /// <summary>
    /// Hosts the API stand-in in-process on loopback for all tests, with TELLAZO_API_ROOT set
    /// before SettingsService is first read; each test starts signed out, with nothing granted.
    /// </summary>
    public abstract class ApiTest
    {
        protected const string Ann = "ann@example.com";
        protected const string Bob = "bob@example.com";
        protected static readonly StringWriter ServerLog = new StringWriter();
        protected static readonly ApiServer Server = StartServer();

        protected ApiTest()
        {
            Server.Grant(Ann, 0);
            Server.Grant(Bob, 0);
            DataService.DataDictionaryModel = null;
            RegistryService.Clear();
        }

        protected static DateTime Tomorrow => DateTime.UtcNow.AddDays(1);

        /// <summary>Waits for work on other threads, keeping this thread's message loop going.</summary>
        protected static void Until(Func<bool> condition)
        {
            var end = DateTime.UtcNow.AddSeconds(20);
            while (!condition())
            {
                if (DateTime.UtcNow > end) throw new TimeoutException();
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Runs action on the first open form of type T (and title), once a dialog has shown it.</summary>
        protected static void OnDialog<T>(Action<T> action, string title = null) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, args) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => title == null || f.Text == title);
                if (form == null) return;
                timer.Stop();
                action(form);
            };
            timer.Start();
        }

        private static ApiServer StartServer()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Environment.SetEnvironmentVariable("TELLAZO_API_ROOT", $"http://127.0.0.1:{port}");
            var server = new ApiServer(port) { Log = ServerLog };
            server.Start();
            return server;
        }
    }
}
