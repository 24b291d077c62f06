using System;
using System.Text;
using log4net;
using System.Reflection;

using System.Net.Sockets;
using System.Threading;
using System.Globalization;

using DataTypes;
using System.Windows.Forms;
using System.Diagnostics;

namespace PluginMatroxCamera
{
    public class PLCClientTCPIP
    {
        /// <summary>
        /// All state below is shared between the UI thread and the two worker threads without
        /// locks. The flags are the only way the threads coordinate.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType); //!< To log events
        public int port = 50010; //!< Port for communications
        TcpClient clientSocket;  //!< TCP/IP socket
        NetworkStream serverStream;

        public string ipAdress; //!< ipadress to use
        public string description; //!< to be displayed in the plugin
        public bool flagConnected; //!< false if not connected
        public bool flagComDebug; //!< additional information
        public Vector3 resultCam = new Vector3();
        Vector3 resultCamLast = new Vector3();
        public Vector3 resultPos = new Vector3();
        public Vector3 resultOri = new Vector3();
        public int modelClass = -1;
        /// <summary>
        /// Each parse clears this flag, and it is set only when all eight fields parse.
        /// </summary>
        public bool flagValidResult = true; //!< in case parsing fails
        public string logMsg = ""; //!< output all messages here (will act as a buffer)

        Thread commThread; //!< reads all messages from the plc
        Thread writeThread; //!< sends status request messages to the plc
        bool flagStopRequest; //!< called be destructor, so thread can exit and static functions
        bool flagThreadWriteRunning;
        bool flagThreadReadRunning;


        public Matrix44 transferMat = new Matrix44();
        
        /*
         * @ brief Creator, add result fields here
         */
        public PLCClientTCPIP()
        {
            CultureInfo culture = new CultureInfo("en-US");
            logMsg = "................PLCClient created..................";
        }

        ~PLCClientTCPIP()
        {
            Disconnect();
        }
        public void SetPosition(Vector3 look, Vector3 up, float zDist, Vector3 origin)
        {
            //create a vector in x perpendicular to sensor surface
            Vector3 x = new Vector3();
            // The argument order does not match the parameter names. up is passed as the "x"
            // argument and look as the "up" argument. As a result up is normalized, look is
            // rebuilt perpendicular to it, and x gets the third axis.
            Vector3.CreateCoordSystem(ref up, ref look, ref x);

            //Rotation of sensor w.r.t. robot
            transferMat.SetColumnVector(0,up);
            transferMat.SetColumnVector(1,x);
            transferMat.SetColumnVector(2,look);
            transferMat.SetColumnVector(3,origin);

            Vector3 bla = new Vector3(10f,0f,10f*10f);

            bla = transferMat * bla;
        }

        public void Disconnect()
        {
            // Both loops check this flag. The first pause gives them time to see it before the
            // busy-wait below.
            flagStopRequest = true;
            Thread.Sleep(500);

            //wait for the thread to stop first
            while(this.flagThreadReadRunning || this.flagThreadWriteRunning)
            {
                Thread.Sleep(50);
            }

            if (this.serverStream != null)
            {
                this.serverStream.Close();
            }
            if (this.clientSocket != null)
            {
                this.clientSocket.Close();
            }
            // Connect can start the link again.
            this.flagConnected = false;
        }

        static void writeLoop(object Context)
        {
            int timeout = 250;
            PLCClientTCPIP rbc = (PLCClientTCPIP)Context;
            rbc.flagThreadWriteRunning = true;
            try
            {
                // This polls every 250 ms. Failed sends are swallowed inside SendCommand, so the
                // loop keeps running while the link is down.
                while (!rbc.flagStopRequest)
                {
                    string message = "T1";
                    rbc.SendCommand(message);
                    System.Threading.Thread.Sleep(timeout);
                }

            }
            catch (Exception)
            {
            }
            rbc.flagThreadWriteRunning = false;
        }

        static void readLoop(object Context)
        {
            PLCClientTCPIP rbc = (PLCClientTCPIP)Context;
            rbc.flagThreadReadRunning = true;

            //check for exit-program condition
            while (!rbc.flagStopRequest)
            {
                //connect to the controller and read its messages until the connection fails
                try
                {
                    rbc.logMsg = "................PLCClient setting up connection..................";
                    Thread.Sleep(200);

                    //connect
                    if (rbc.clientSocket != null)
                    {
                        rbc.clientSocket.Close();
                    }
                    rbc.clientSocket = new TcpClient();
                    // A new socket is opened on every reconnect attempt, and the previous one is
                    // closed first. The write thread picks up serverStream through the shared field.
                    rbc.clientSocket.Connect(rbc.ipAdress, rbc.port);
                    rbc.serverStream = rbc.clientSocket.GetStream();
                    // A 10 s timeout makes Read throw when the controller goes quiet. The thread
                    // then drops back to reconnect instead of blocking forever.
                    rbc.serverStream.ReadTimeout = 10000;
                    Thread.Sleep(500);


                    byte[] inStream = new byte[100];

                    //we have a connection
                    rbc.flagConnected = true;
                    rbc.logMsg = "................PLCClient read loop started..................";

                    //start communication loop
                    while (!rbc.flagStopRequest)
                    {
                        try
                        {
                            inStream = new byte[100];
                            // A single read can return part of a message or more than one, and the
                            // buffer is parsed as one message. A return of 0 means the peer closed
                            // the connection.
                            int amount = rbc.serverStream.Read(inStream, 0, 100);
                            if (amount == 0)
                            {
                                rbc.flagValidResult = false;
                                rbc.logMsg = "................PLCClient: no data read";
                                break;
                            }
                            // The whole 100-byte buffer is decoded, so the bytes after amount come
                            // through as NUL characters at the end of the string.
                            string resultString = System.Text.Encoding.ASCII.GetString(inStream);
                            rbc.ParseString(resultString);

                            if (rbc.flagComDebug)
                            {
                                rbc.logMsg = "................PLCClient: " + resultString;
                            }
                            Thread.Sleep(50);
                        }
                        catch (Exception exc)
                        {
                            rbc.flagValidResult = false;
                            rbc.logMsg = "................PLCClient Read Exception: " + exc.Message;
                            Thread.Sleep(100);
                            break;
                        }

                    }//while loop
                }
                catch (Exception e)
                {
                    rbc.logMsg = "................PLCClient: could not connect to robot controller: " + e.Message;
                    Thread.Sleep(200);
                    rbc.flagConnected = false;
                    rbc.flagThreadReadRunning = false;
                    rbc.logMsg = "................PLCClient: closing read loop";
                }
                //try again later
                Thread.Sleep(5000);
            }
            rbc.flagThreadReadRunning = false;
        }


        public void Connect()
        {
            if (this.flagComDebug)
            {
                this.logMsg = "Starting to connect - debug communication is on";
                Thread.Sleep(50);
            }
            // A thread is started when there is none yet or the last one has stopped, so Connect
            // after Disconnect starts the link again.
            if (!this.flagConnected)
            {
                //connect to the robot server, prepare for this by stopping all threads (just in case)
                this.flagStopRequest = false;
                this.flagConnected = true;
                this.flagValidResult = false;

                //start new  read loop
                if (this.commThread == null || !this.commThread.IsAlive)
                {
                    this.commThread = new Thread(readLoop);
                    this.commThread.Priority = ThreadPriority.Normal;
                    this.commThread.Name = "ReadLoop";
                    CultureInfo culture = new CultureInfo("en-US");
                    this.commThread.CurrentCulture = culture;
                    this.commThread.Start(this);
                }

                //start status write loop
                if (this.writeThread == null || !this.writeThread.IsAlive)
                {
                    this.writeThread = new Thread(writeLoop);
                    this.writeThread.Priority = ThreadPriority.Normal;
                    this.writeThread.Name = "WriteLoop";
                    CultureInfo culture = new CultureInfo("en-US");
                    this.writeThread.CurrentCulture = culture;
                    this.writeThread.Start(this);
                }
            }
        }

        /// <summary>
        /// cmd is ignored, and the fixed bytes below are always sent instead.
        /// </summary>
        public void SendCommand(string cmd)
        {
            if (!this.flagConnected)
                return;

            byte[] sendString = new byte[5];
            sendString[0] = (byte)'T';
            sendString[1] = (byte)'1';
            sendString[2] = (byte)'\r';
            sendString[3] = (byte)'\n';
            // Index 4 ends the request with 0, so the bytes on the wire are 'T', '1', '\r',
            // '\n', 0.
            sendString[4] = 0;

            try
            {
                this.serverStream.Write(sendString, 0, sendString.Length);
                this.serverStream.Flush();
            }
            catch (Exception)
            {
            }
        }

        public void ParseString(string msg)
        {
            float posx = -9999.9f;
            float posy = -9999.9f;
            float posz = -9999.9f;
            float orix = -9999.9f;
            float oriy = -9999.9f;
            float oriz = -9999.9f;
            this.flagValidResult = false;
            try
            {
                // The expected format is a status field, then posx, posy, posz, orix, oriy, oriz,
                // and class, all separated by '#'. A status of 0 means nothing was recognized.
                string[] splitString = msg.Split('#');

                //was there anything that we recognize?
                if (Int32.Parse(splitString[0]) == 0)
                {
                    this.modelClass = -1;
                }
                else
                {
                    // Values arrive as integers in tenths. For example, "1234" becomes 123.4. A
                    // non-integer field throws, and control goes to the parse-error path.
                    posx = 0.1f * Int32.Parse(splitString[1]);
                    posy = 0.1f * Int32.Parse(splitString[2]);
                    posz = 0.1f * Int32.Parse(splitString[3]);
                    orix = 0.1f * Int32.Parse(splitString[4]);
                    oriy = 0.1f * Int32.Parse(splitString[5]);
                    oriz = 0.1f * Int32.Parse(splitString[6]);
                    this.modelClass = Int32.Parse(splitString[7]);
                    this.flagValidResult = true;
                }
                // On a "nothing recognized" reply, position and orientation get the -9999.9
                // sentinel values. On a parse error they keep their previous values.
                this.resultPos =new Vector3(posx,posy,posz);
                this.resultOri = new Vector3(orix, oriy, oriz);
            }
            catch (Exception)
            {
                this.logMsg = "................PLCClient: Parse Error!";
                this.flagValidResult = false;
                Thread.Sleep(100);
            }
        }


        public bool GetConnectionStatus()
        {
            return this.flagConnected;
        }

        /// <summary>
        /// This is a busy-wait that keeps a core fully busy for ms milliseconds. Stopwatch is used
        /// because it is monotonic, unlike DateTime.
        /// </summary>
        public void wait(int ms)
        {
            DateTime start = DateTime.Now;
            Stopwatch watch = new Stopwatch();
            watch.Reset();
            watch.Start();
            TimeSpan timeDiff;
            do
            {
                timeDiff = watch.Elapsed;
            } while (timeDiff.TotalMilliseconds < ms);
            watch.Stop();
        }
    }
}
