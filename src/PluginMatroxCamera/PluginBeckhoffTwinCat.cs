/*
 * Connects the host application to a PLC over TCP/IP and hands it target positions and model
 * classes. Initialize must run first. It reads the settings through IniFileReader, creates one
 * PLCClientTCPIP client, copies the settings into it, opens the status form, fills the form and
 * connects. The host then polls GetTargetPosition, which answers from the form's test fields when
 * Override PLC is checked and otherwise from the client's latest valid result, giving up after the
 * configured wait time. The form drives GetCamStatus, ReadParameterFromGUI followed by
 * SetParameterToCamera, and Shutdown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CPRogPluginFramework;
using DataTypes;
using PluginMatroxCamera;


namespace PluginMatroxCamera
{
    public class PluginBeckhoffTwinCat : ICPRogPluginCmd
    {
        private int cnt;
        private string logMsg = "";
        private string pluginDirPath = "";

        private bool flagPluginInited = false;

        int maxNrOfCameras = 3;
        List<PLCClientTCPIP> camList = new List<PLCClientTCPIP>();
        /// <summary>
        /// True while no request is being timed, so the next GetTargetPosition call records
        /// requestStartTime. Each answer that returns 1 sets it again.
        /// </summary>
        private bool flagFirstRequest = true;
        private bool flagTestMode;

        private IniFileReader iniFile;
        private FormBeckhoffTwinCat camForm;

        /// <summary>
        /// Number of clients added to camList. The connect and disconnect loops and the bound check
        /// in GetTargetPosition count up to it.
        /// </summary>
        private int nrOfCameras;
        private DateTime requestStartTime;

        public PluginBeckhoffTwinCat()
        {
         }

        /// <summary>
        /// Disconnects each client when the object is finalized, on the finalizer thread.
        /// </summary>
        ~PluginBeckhoffTwinCat()
        {
            for (int i = 0; i < nrOfCameras; i++)
            {
                camList[i].Disconnect();
            }
        }

        #region ICPRogPluginCmd Members

        public string PluginName
        {
            get { return "PluginBeckhoffTwinCat"; }
        }


        public bool MotionTypeJoints
        {
            get { return false; }
        }


        public int PluginInterfaceVersion
        {
            get { return (1); }
        }

        public void GetPluginDescription(ref string Version, ref string DescriptionShort, ref string Description)
        {
            Version = "0.0.3";
            DescriptionShort = "Interface to Beckhoff TwinCat PLC";
            Description = "The PLC is connected via TCP/IP and provides target position and model class.";
        }

        public void GetPluginManufacturer(ref string Company, ref string website, ref string supportMail)
        {
            Company = "Example Automation GmbH";
            website = "www.robots.example";
            supportMail = "info@robots.example";
        }

        /// <summary>
        /// Called repeatedly by the host. It returns 1 when it has an answer: a position in
        /// posCart, Euler angles in oriEuler (both need at least three elements) and the class in
        /// resClass, or resClass -1 after a timeout. It returns 0 while nothing is available yet,
        /// leaving the arrays unchanged.
        /// </summary>
        public int GetTargetPosition(int camNr, ref int resClass, ref float[] posCart, ref float[] oriEuler)
        {

            // The first call of a request starts the clock and does not check it. Later calls
            // compare the elapsed time with maxWaitTime in seconds. With MaxWaitTime 2.5 the limit
            // is 2500 ms, so a call made 2600 ms after the first returns 1 with resClass -1, and
            // the next call starts a new request.
            if (flagFirstRequest)
            {
                requestStartTime = DateTime.Now;
                flagFirstRequest = false;
            }
            else
            {
                if ((DateTime.Now - requestStartTime).TotalMilliseconds > (iniFile.parameterList[camNr].maxWaitTime * 1000))
                {
                    resClass = -1;

                    flagFirstRequest = true;
                    return 1;
                }
            }


            // Test mode is read from the form on every call, so toggling the check box takes
            // effect on the next call. Without a form it is off.
            if (camForm != null)
                flagTestMode = camForm.checkBoxOverrideCam.Checked;
            else
                flagTestMode = false;
 
            if (flagTestMode)
            {
                // Test texts are parsed with the current culture; text that does not parse throws
                // a FormatException out of this method.
                posCart[0] = float.Parse(camForm.textBoxTestResX.Text);
                posCart[1] = float.Parse(camForm.textBoxTestResY.Text);
                posCart[2] = float.Parse(camForm.textBoxTestResZ.Text);
                oriEuler[0] = float.Parse(camForm.textBoxTestResA.Text);
                oriEuler[1] = float.Parse(camForm.textBoxTestResB.Text);
                oriEuler[2] = float.Parse(camForm.textBoxTestResC.Text);
                resClass = int.Parse(camForm.textBoxModelClass.Text);

                flagFirstRequest = true;
                return 1;
            }
            // A camNr without a client falls through to return 0, so such a request ends only when
            // the timeout fires.
            if (camNr < nrOfCameras)
            {
                if (camList[camNr].flagValidResult)
                {
                    // provide to CPRog in [mm] and [deg]
                    posCart[0] = camList[camNr].resultPos.x;
                    posCart[1] = camList[camNr].resultPos.y;
                    posCart[2] = camList[camNr].resultPos.z;
                    oriEuler[0] = camList[camNr].resultOri.x;
                    oriEuler[1] = camList[camNr].resultOri.y;
                    oriEuler[2] = camList[camNr].resultOri.z;
                    resClass = camList[camNr].modelClass;

                    flagFirstRequest = true;
                    return 1;
                }
            }
            
            return 0;
        }

        /// <summary>
        /// Leaves all ref arguments unchanged and reports 0.
        /// </summary>
        public int UpdatePosition(robotStatus robState, TimeSpan diffTime, double ovr, ref double[] joints, ref float[] positionMatrix, ref double[] orientationEuler, bool[] digitalIn, ref bool[] digitalOut)
        {
            return 0;
        }

        /// <summary>
        /// Repeated calls return 0 without doing anything. SetPluginDirectoryPath must come first
        /// for the settings file to be found. If the file could not be read, parameterList has no
        /// entry 0 and SetParameterToCamera throws.
        /// </summary>
        public int Initialize()
        {
            if (flagPluginInited)
            {
                logMsg = "PLC already initialized...";
                return 0;
            }
            flagPluginInited = true;

            logMsg = "PLC initializing...";

            // wait for CPRog GUI initialization, otherwise msg-boxes fail
            System.Threading.Thread.Sleep(100);

            iniFile = new IniFileReader();
            iniFile.ReadParameterFile(pluginDirPath);

            // A single client is created, and nrOfCameras becomes 1 here.
            camList.Add(new PLCClientTCPIP());
            nrOfCameras++;

            // Address and port reach the client before Connect is called below.
            SetParameterToCamera();

            // ShowGUI may already have created the form. Otherwise it is created here, with parent
            // set before Show so the timer's first tick has a plugin to call.
            if (camForm == null)
            {
                camForm = new FormBeckhoffTwinCat();
                camForm.parent = this;
                camForm.Show();
            }

            // transfer ini parameter into GUI
            camForm.textBoxIPAddress.Text = iniFile.parameterList[0].ipadress;
            // Numbers are formatted with the current culture, so ReadParameterFromGUI can parse
            // them back.
            camForm.textBoxPort.Text = (iniFile.parameterList[0].port).ToString();
            camForm.textBoxDescription.Text = iniFile.parameterList[0].descr;
            camForm.textBoxTestResX.Text = iniFile.parameterList[0].simPos.x.ToString();
            camForm.textBoxTestResY.Text = iniFile.parameterList[0].simPos.y.ToString();
            camForm.textBoxTestResZ.Text = iniFile.parameterList[0].simPos.z.ToString();
            camForm.textBoxTestResA.Text = iniFile.parameterList[0].simOri.x.ToString();
            camForm.textBoxTestResB.Text = iniFile.parameterList[0].simOri.y.ToString();
            camForm.textBoxTestResC.Text = iniFile.parameterList[0].simOri.z.ToString();
            camForm.textBoxModelClass.Text = (iniFile.parameterList[0].simModelClass).ToString();
            



             // connect to cameras
            for (int i = 0; i < nrOfCameras; i++)
                camList[i].Connect();

            // everything ok
            return 0;
        }

        /// <summary>
        /// Copies entry 0 of the settings into client 0. The form's button calls it right after
        /// ReadParameterFromGUI so that the edited address, port and description reach the client.
        /// </summary>
        public void SetParameterToCamera()
        {
            // set cameras params
            camList[0].flagComDebug = iniFile.flagComDebug;
            camList[0].ipAdress = iniFile.parameterList[0].ipadress;
            camList[0].port = iniFile.parameterList[0].port;
            camList[0].description = iniFile.parameterList[0].descr;
            camList[0].SetPosition(new Vector3(iniFile.parameterList[0].look), new Vector3(iniFile.parameterList[0].up), iniFile.parameterList[0].zDist, new Vector3(iniFile.parameterList[0].origin));
        }

        /// <summary>
        /// Takes the edited values from the form into entry 0 and saves the file. Every text is
        /// parsed before the entry is stored, so a malformed number throws a FormatException and
        /// leaves both the entry and the file unchanged.
        /// </summary>
        public void ReadParameterFromGUI()
        {
            IniFileReader.CameraData tmpData = iniFile.parameterList[0];
            tmpData.ipadress = camForm.textBoxIPAddress.Text;
            tmpData.port = int.Parse(camForm.textBoxPort.Text);
            tmpData.descr = camForm.textBoxDescription.Text;
            tmpData.simPos.x = float.Parse(camForm.textBoxTestResX.Text);
            tmpData.simPos.y = float.Parse(camForm.textBoxTestResY.Text);
            tmpData.simPos.z = float.Parse(camForm.textBoxTestResZ.Text);
            tmpData.simOri.x = float.Parse(camForm.textBoxTestResA.Text);
            tmpData.simOri.y = float.Parse(camForm.textBoxTestResB.Text);
            tmpData.simOri.z = float.Parse(camForm.textBoxTestResC.Text);
            tmpData.simModelClass = int.Parse(camForm.textBoxModelClass.Text);
            iniFile.parameterList[0] = tmpData;
            iniFile.WriteParameterFile(pluginDirPath);
        }

        public void SetPluginDirectoryPath(string path)
        {
            pluginDirPath = path;
        }

        /// <summary>
        /// Can run before Initialize, creating the form early, and Initialize then reuses it.
        /// parent is set on every call, and Show is skipped when the form is already visible.
        /// </summary>
        public void ShowGUI()
        {
           logMsg = "Show GUI...";

            if (camForm == null)
                camForm = new FormBeckhoffTwinCat();
            camForm.parent = this;
            if (!camForm.Visible)
                camForm.Show();
        }

        /// <summary>
        /// Fills three display strings for client camNr, which must exist in camList. Positions
        /// show one decimal, so resultPos (12.34, 6, 100) reads x: 12.3   y: 6.0   z: 100.0. The
        /// second line shows the z component of resultOri as the angle.
        /// </summary>
        public void GetCamStatus(int camNr, ref string conStatus, ref string objStatus, ref string objStatusGlobal)
        {
            string objStatusMatched = "n/a";
            string objStatusMatchedGlobal = "n/a";
            // When not connected, both object strings stay n/a. When connected without a valid
            // result, only the pixel string changes.
            if (camList[camNr].flagConnected)
            {
                conStatus = "connected, ";
                if (camList[camNr].modelClass == 0)
                    conStatus += "parts found";
                else
                    conStatus += "no parts found";

                if (camList[camNr].flagValidResult)
                {
                    // resultCam is shown unformatted with a px suffix.
                    Vector3 rawCoord = camList[camNr].resultCam;
                    objStatusMatched = "x: " + rawCoord[0] + "   y: " + rawCoord[1] + "   a: " + rawCoord[2] + "  [px]";
                    Vector3 vPos = camList[camNr].resultPos;
                    Vector3 vOri = camList[camNr].resultOri;
                    objStatusMatchedGlobal = "x: " + vPos[0].ToString("0.0") + "   y: " + vPos[1].ToString("0.0") + "   z: " + vPos[2].ToString ("0.0") + Environment.NewLine +
                        "a: " + ((vOri.z)).ToString("0.0");
                }
                else
                {
                    objStatusMatched = "no valid match";
                }
            }
            else
            {
                conStatus = "not connected";
            }
            objStatus = objStatusMatched;
            objStatusGlobal = objStatusMatchedGlobal;
        }

  
        /// <summary>
        /// Disconnects each client; the clients stay in camList.
        /// </summary>
        public void Shutdown()
        {
            for (int i = 0; i < nrOfCameras; i++)
            {
                camList[i].Disconnect();
            }

        }

        /// <summary>
        /// Returns the pending messages and clears them, so each message is delivered once. When a
        /// client exists, its logMsg is appended: the plugin's PLC initializing... followed by the
        /// client's text comes back as one string, and both are then empty.
        /// </summary>
        public string LogMessage()
        {
            if (camList.Count == 0)
            {
                string tmpmsg = logMsg;
                logMsg = "";
                return tmpmsg;
            }
            else
            {
                string combMsg = logMsg + camList[0].logMsg;
                logMsg = "";
                camList[0].logMsg = "";
                return combMsg;
            }
        }
        #endregion
    }



}
