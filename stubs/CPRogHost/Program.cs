// Stand-in for the robot-programming host program: it loads the plug-in through its plug-in
// interface, starts it as the host does, polls it for targets and prints what it hands over.
using System;
using System.IO;
using System.Windows.Forms;
using CPRogPluginFramework;
using PluginMatroxCamera;

namespace CPRogHost
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            ICPRogPluginCmd plugin = new PluginBeckhoffTwinCat();
            Console.WriteLine("plug-in: " + plugin.PluginName + ", interface version " + plugin.PluginInterfaceVersion);
            string version = "", descriptionShort = "", description = "";
            plugin.GetPluginDescription(ref version, ref descriptionShort, ref description);
            Console.WriteLine("version " + version + ": " + descriptionShort + " " + description);
            string company = "", website = "", supportMail = "";
            plugin.GetPluginManufacturer(ref company, ref website, ref supportMail);
            Console.WriteLine("by " + company + ", " + website + ", " + supportMail);

            // The plug-in joins this path to its settings file name with no separator.
            plugin.SetPluginDirectoryPath(Path.GetDirectoryName(typeof(PluginBeckhoffTwinCat).Assembly.Location) + Path.DirectorySeparatorChar);
            plugin.ShowGUI();
            plugin.Initialize();

            // Like a host, print what a handler of the plug-in's window throws and go on.
            Application.ThreadException += delegate (object sender, System.Threading.ThreadExceptionEventArgs e) { Console.WriteLine(e.Exception.Message); };

            Timer poll = new Timer();
            poll.Interval = 500;
            poll.Tick += delegate
            {
                // Likewise for what a plug-in call throws: print it and go on polling.
                try
                {
                    int resClass = 0;
                    float[] posCart = new float[3];
                    float[] oriEuler = new float[3];
                    if (plugin.GetTargetPosition(0, ref resClass, ref posCart, ref oriEuler) == 1)
                        Console.WriteLine(string.Join(" ", resClass, posCart[0], posCart[1], posCart[2], oriEuler[0], oriEuler[1], oriEuler[2]));
                    string msg = plugin.LogMessage();
                    if (msg != "")
                        Console.WriteLine(msg);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                // The plug-in's window is the only one: once it is closed, the host ends.
                if (Application.OpenForms.Count == 0)
                    Application.ExitThread();
            };
            poll.Start();
            Application.Run();
        }
    }
}
