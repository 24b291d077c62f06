/*
 * Tests of the plug-in's window, each with a HostedPlugin on a port nothing listens on, so results
 * can come only from the window's test values or from the end of a wait. Tests set text boxes and
 * the override check box directly, then ask for a target through GetTarget or save through
 * ClickUpdateParameter. They then check the returned values, the settings file or the log.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace PluginMatroxCamera.Tests
{
    /// <summary>
    /// The plug-in's window and its jobs, with no PLC listening.
    /// </summary>
    public class PluginWindowTests
    {
        static int GetTarget(HostedPlugin host, out int resClass, out float[] posCart, out float[] oriEuler)
        {
            // Preset to 99 so a test can tell that the plug-in wrote resClass. The return value is
            // 1 once a result is handed over and 0 while the plug-in is still waiting.
            resClass = 99;
            posCart = new float[3];
            oriEuler = new float[3];
            return host.Plugin.GetTargetPosition(0, ref resClass, ref posCart, ref oriEuler);
        }

        /// <summary>
        /// Searches all nested controls for the button by its name. PerformClick runs the handler
        /// on this thread, so an exception from it reaches the test.
        /// </summary>
        static void ClickUpdateParameter(HostedPlugin host)
        {
            ((Button)host.Form.Controls.Find("button1", true)[0]).PerformClick();
        }

        [Fact]
        public void Initialize_FillsTheWindowFromTheSettingsFile()
        {
            int port = HostedPlugin.FreePort();
            using (HostedPlugin host = new HostedPlugin(port))
            {
                Assert.Equal("127.0.0.1", host.Form.textBoxIPAddress.Text);
                Assert.Equal(port.ToString(), host.Form.textBoxPort.Text);
                Assert.Equal("test PLC", host.Form.textBoxDescription.Text);
                // SimX was written into the file as 1.5 in the current culture, so the box must
                // show that culture's text.
                Assert.Equal(1.5f.ToString(), host.Form.textBoxTestResX.Text);
                Assert.Equal("2", host.Form.textBoxTestResY.Text);
                Assert.Equal("3", host.Form.textBoxTestResZ.Text);
                Assert.Equal("4", host.Form.textBoxTestResA.Text);
                Assert.Equal("5", host.Form.textBoxTestResB.Text);
                Assert.Equal("6", host.Form.textBoxTestResC.Text);
                Assert.Equal("7", host.Form.textBoxModelClass.Text);
            }
        }

        [Fact]
        public void OverridePlc_HandsOverTheTypedTestValues()
        {
            using (HostedPlugin host = new HostedPlugin(HostedPlugin.FreePort()))
            {
                // With the override on, the typed test values are handed over at once, with no
                // PLC. Y, A and B are not typed here and keep 2, 4 and 5 from the settings file.
                host.Form.checkBoxOverrideCam.Checked = true;
                host.Form.textBoxTestResX.Text = "10";
                host.Form.textBoxTestResZ.Text = "-30";
                host.Form.textBoxTestResC.Text = "45";
                host.Form.textBoxModelClass.Text = "4";

                int resClass;
                float[] posCart, oriEuler;
                Assert.Equal(1, GetTarget(host, out resClass, out posCart, out oriEuler));

                Assert.Equal(4, resClass);
                Assert.Equal(new float[] { 10f, 2f, -30f }, posCart);
                Assert.Equal(new float[] { 4f, 5f, 45f }, oriEuler);
            }
        }

        [Fact]
        public void WithoutResult_GetTargetPositionWaitsMaxWaitTime_ThenGivesClassMinusOne()
        {
            // MaxWaitTime is 0.3 s. Calls return 0 until that time has passed, then one call
            // returns 1 with class −1; the 400 ms sleep below goes past the limit.
            using (HostedPlugin host = new HostedPlugin(HostedPlugin.FreePort(), 0.3))
            {
                int resClass;
                float[] posCart, oriEuler;
                Assert.Equal(0, GetTarget(host, out resClass, out posCart, out oriEuler));
                Assert.Equal(0, GetTarget(host, out resClass, out posCart, out oriEuler));
                Thread.Sleep(400);

                Assert.Equal(1, GetTarget(host, out resClass, out posCart, out oriEuler));
                Assert.Equal(-1, resClass);
                // The next call starts a new wait.
                Assert.Equal(0, GetTarget(host, out resClass, out posCart, out oriEuler));
            }
        }

        [Fact]
        public void UpdateParameter_SavesTheEditedValues()
        {
            using (HostedPlugin host = new HostedPlugin(HostedPlugin.FreePort()))
            {
                host.Form.textBoxIPAddress.Text = "127.0.0.2";
                host.Form.textBoxPort.Text = "50020";
                // Angle brackets, an ampersand and quotes must be escaped in the saved file and
                // read back unchanged.
                host.Form.textBoxDescription.Text = "edited <PLC> & \"it's\"";
                host.Form.textBoxTestResY.Text = "-8";
                host.Form.textBoxTestResB.Text = "12";
                host.Form.textBoxModelClass.Text = "9";

                ClickUpdateParameter(host);

                // Well-formed, so reading it back shows no message box.
                new System.Xml.XmlDocument().Load(host.SettingsFile);
                IniFileReader saved = new IniFileReader();
                saved.ReadParameterFile(host.Dir);
                IniFileReader.CameraData data = saved.parameterList[0];
                Assert.Equal("127.0.0.2", data.ipadress);
                Assert.Equal(50020, data.port);
                Assert.Equal("edited <PLC> & \"it's\"", data.descr);
                // MaxWaitTime was not edited and keeps the 30 from the settings file; the
                // untouched X, Z, A and C keep 1.5, 3, 4 and 6.
                Assert.Equal(30f, data.maxWaitTime);
                Assert.Equal(new float[] { 1.5f, -8f, 3f }, data.simPos.ToFloatArray());
                Assert.Equal(new float[] { 4f, 12f, 6f }, data.simOri.ToFloatArray());
                Assert.Equal(9, data.simModelClass);
            }
        }

        [Fact]
        public void UpdateParameter_WithATextBoxHoldingNoNumber_ThrowsAndKeepsTheFile()
        {
            using (HostedPlugin host = new HostedPlugin(HostedPlugin.FreePort()))
            {
                string before = File.ReadAllText(host.SettingsFile);
                host.Form.textBoxDescription.Text = "edited";
                // The description is edited too, yet the file must stay unchanged, so a box
                // holding no number stops the save before anything is written.
                host.Form.textBoxTestResC.Text = "six";

                Assert.Throws<FormatException>(() => ClickUpdateParameter(host));

                Assert.Equal(before, File.ReadAllText(host.SettingsFile));
            }
        }

        [Fact]
        public void LinkDown_StatusSaysNotConnected_AndLogMessageGivesEachTextOnce()
        {
            using (HostedPlugin host = new HostedPlugin(HostedPlugin.FreePort(), initialize: false))
            {
                // Without Initialize only the text from ShowGUI is pending. LogMessage hands each
                // text over once and then returns an empty string.
                Assert.Equal("Show GUI...", host.Plugin.LogMessage());
                Assert.Equal("", host.Plugin.LogMessage());

                host.Plugin.Initialize();
                Control statusLine = host.Form.Controls.Find("labelStatusConnection", true)[0];
                Assert.True(HostedPlugin.WaitFor(() => statusLine.Text == "not connected"));
                Assert.Equal("not connected", host.ConnectionStatus());

                // The pause lets the client thread finish its log after the link fails. The texts
                // since the last call come back joined in one string, from initializing to closing
                // the read loop.
                Thread.Sleep(100);
                string log = host.Plugin.LogMessage();
                Assert.StartsWith("PLC initializing...", log);
                Assert.EndsWith("closing read loop", log);
                Assert.Equal("", host.Plugin.LogMessage());
            }
        }
    }
}
