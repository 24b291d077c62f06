/*
 * Status window for the plugin. A 200 ms timer asks the owning plugin for connection and target
 * text for client 0. The button saves the edited values and passes them on through the plugin.
 * Closing the window shuts the plugin's connections down. Every handler goes through parent, which
 * must be set before the first tick.
 */
using System;
using System.Windows.Forms;

namespace PluginMatroxCamera
{
    public partial class FormBeckhoffTwinCat : Form
    {
        public PluginBeckhoffTwinCat parent;

        public FormBeckhoffTwinCat()
        {
            InitializeComponent();

            timer1.Interval = 200; // 5 Hz
            timer1.Enabled = true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            string conStatus = "";
            string objStatus = "";
            string objStatusGlobal = "";
            parent.GetCamStatus(0, ref conStatus, ref objStatus, ref objStatusGlobal);

            labelStatusConnection.Text = conStatus;
            labelStatusObject.Text = objStatus;
            labelStatusObjectGlobal.Text = objStatusGlobal;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            parent.ReadParameterFromGUI();
            parent.SetParameterToCamera();
        }

        private void FormMatroxCamera_FormClosing(object sender, FormClosingEventArgs e)
        {
            parent.Shutdown();
        }



    }
}
