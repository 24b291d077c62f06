using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CPRogPluginFramework;
using Xunit;

// The plug-in's window and its PLC client threads are shared state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PluginMatroxCamera.Tests
{
    /// <summary>
    /// Starts PluginBeckhoffTwinCat as a host does (ShowGUI, then Initialize), with a settings
    /// file in a folder of the test's own; Dispose calls Shutdown and closes the window.
    /// </summary>
    sealed class HostedPlugin : IDisposable
    {
        public readonly string Dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        public readonly ICPRogPluginCmd Plugin = new PluginBeckhoffTwinCat();
        public readonly FormBeckhoffTwinCat Form;

        public string SettingsFile { get { return Dir + "ConfigBeckhoffTwinCat.xml"; } }

        public HostedPlugin(int port, double maxWaitTime = 30, bool initialize = true)
        {
            Directory.CreateDirectory(Dir);
            File.WriteAllText(SettingsFile,
                "<Configuration >\n" +
                "   <General ComDebug = \"False\" />\n" +
                "   <Connection Active=\"true\" IP=\"127.0.0.1\" Port=\"" + port + "\" Description=\"test PLC\"/>\n" +
                "   <Geometry MaxWaitTime=\"" + maxWaitTime + "\" SimX=\"" + 1.5 + "\" SimY=\"2\" SimZ=\"3\" SimA=\"4\" SimB=\"5\" SimC=\"6\" SimModelClass=\"7\"/>\n" +
                "</Configuration >\n");
            Plugin.SetPluginDirectoryPath(Dir);
            Plugin.ShowGUI();
            Form = Application.OpenForms.OfType<FormBeckhoffTwinCat>().Last();
            if (initialize)
                Plugin.Initialize();
        }

        /// <summary>A loopback port that nothing listens on.</summary>
        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public string ConnectionStatus()
        {
            string con = "", obj = "", global = "";
            Plugin.GetCamStatus(0, ref con, ref obj, ref global);
            return con;
        }

        /// <summary>Runs the window's events until the condition holds; false after 10 s.</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200; i++)
            {
                Application.DoEvents();
                if (condition())
                    return true;
                Thread.Sleep(50);
            }
            return false;
        }

        public void Dispose()
        {
            Plugin.Shutdown();
            Form.Dispose();
            Directory.Delete(Dir, true);
        }
    }
}
