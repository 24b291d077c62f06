/*
 * Tests of the plug-in's TCP link to the PLC, with a TcpListener on a loopback port acting as the
 * PLC. Accept waits for the plug-in to connect and ReadRequest reads its first request, which must
 * be the bytes of T1. A test then writes a reply and checks what the plug-in hands over. Listeners
 * are stopped in finally, so a failed assertion does not leave a port held.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace PluginMatroxCamera.Tests
{
    /// <summary>
    /// The link to the PLC, with the test's own listener on 127.0.0.1 standing in for it.
    /// </summary>
    public class PlcLinkTests
    {
        static readonly byte[] T1 = { (byte)'T', (byte)'1', (byte)'\r', (byte)'\n' };

        static TcpClient Accept(TcpListener plc)
        {
            // The 15 s limit turns a plug-in that never connects into a failed assertion instead
            // of a hung test; the 5 s ReceiveTimeout does the same for reads that get no data.
            Task<TcpClient> accept = plc.AcceptTcpClientAsync();
            Assert.True(accept.Wait(15000), "the plug-in did not connect");
            accept.Result.ReceiveTimeout = 5000;
            return accept.Result;
        }

        static byte[] ReadRequest(TcpClient link)
        {
            byte[] request = new byte[T1.Length];
            // TCP may deliver the request in pieces, so Read is repeated until all four bytes are
            // in; a return of 0 means the plug-in closed the connection.
            for (int n = 0; n < request.Length; )
            {
                int read = link.GetStream().Read(request, n, request.Length - n);
                Assert.True(read > 0, "the plug-in closed the link");
                n += read;
            }
            return request;
        }

        [Fact]
        public void Initialize_Connects_AsksForT1_AndHandsOverTheReply()
        {
            // Port 0 lets the system choose a free port; the listener is started before
            // HostedPlugin, so Initialize finds it listening.
            TcpListener plc = new TcpListener(IPAddress.Loopback, 0);
            plc.Start();
            try
            {
                using (HostedPlugin host = new HostedPlugin(((IPEndPoint)plc.LocalEndpoint).Port))
                using (TcpClient link = Accept(plc))
                {
                    Assert.Equal(T1, ReadRequest(link));
                    // Fields are in tenths: x 2500→250, y 1000→100, z 2000→200, c 900→90 degrees,
                    // then class 3.
                    byte[] reply = Encoding.ASCII.GetBytes("1#2500#1000#2000#0#0#900#3");
                    link.GetStream().Write(reply, 0, reply.Length);

                    int resClass = 0;
                    float[] posCart = new float[3], oriEuler = new float[3];
                    // The reply is handled on the plug-in's client thread, not this one, so
                    // GetTargetPosition is polled, with window events run between calls, until it
                    // returns 1.
                    Assert.True(HostedPlugin.WaitFor(() => host.Plugin.GetTargetPosition(0, ref resClass, ref posCart, ref oriEuler) == 1));
                    Assert.Equal(3, resClass);
                    Assert.Equal(new float[] { 250f, 100f, 200f }, posCart);
                    Assert.Equal(new float[] { 0f, 0f, 90f }, oriEuler);

                    string conStatus = "", objStatus = "", objStatusGlobal = "";
                    host.Plugin.GetCamStatus(0, ref conStatus, ref objStatus, ref objStatusGlobal);
                    Assert.StartsWith("connected", conStatus);
                    // Built with ToString instead of literals because the status text uses the
                    // current culture's decimal separator.
                    Assert.Equal("x: " + 250f.ToString("0.0") + "   y: " + 100f.ToString("0.0") + "   z: " + 200f.ToString("0.0") +
                        Environment.NewLine + "a: " + 90f.ToString("0.0"), objStatusGlobal);
                    // The window's status line shows the same.
                    Assert.True(HostedPlugin.WaitFor(() => host.Form.labelStatusObjectGlobal.Text == objStatusGlobal));
                }
            }
            finally
            {
                plc.Stop();
            }
        }

        [Fact]
        public void PlcStartedAfterInitialize_IsReachedByReconnecting()
        {
            // Nothing listens on this port yet, so the first attempt fails and the status becomes
            // "not connected". The listener is opened on the same port only afterwards, and the
            // plug-in must reach it by trying again within Accept's 15 s.
            int port = HostedPlugin.FreePort();
            using (HostedPlugin host = new HostedPlugin(port))
            {
                Assert.True(HostedPlugin.WaitFor(() => host.ConnectionStatus() == "not connected"));
                TcpListener plc = new TcpListener(IPAddress.Loopback, port);
                plc.Start();
                try
                {
                    using (TcpClient link = Accept(plc))
                    {
                        Assert.Equal(T1, ReadRequest(link));
                        Assert.StartsWith("connected", host.ConnectionStatus());
                    }
                }
                finally
                {
                    plc.Stop();
                }
            }
        }

        [Fact]
        public void ConnectAfterDisconnect_LinksAgain()
        {
            TcpListener plc = new TcpListener(IPAddress.Loopback, 0);
            plc.Start();
            // The client class is driven directly, without the window: Connect alone must send T1,
            // and after Disconnect a second Connect must open a new connection that the listener
            // accepts.
            PLCClientTCPIP client = new PLCClientTCPIP();
            client.ipAdress = "127.0.0.1";
            client.port = ((IPEndPoint)plc.LocalEndpoint).Port;
            try
            {
                client.Connect();
                using (TcpClient link = Accept(plc))
                    Assert.Equal(T1, ReadRequest(link));
                client.Disconnect();
                Assert.False(client.GetConnectionStatus());

                client.Connect();
                using (TcpClient link = Accept(plc))
                    Assert.Equal(T1, ReadRequest(link));
            }
            finally
            {
                client.Disconnect();
                plc.Stop();
            }
        }

        [Fact]
        public void ParseString_ReadsTenths_NothingRecognized_AndParseErrors()
        {
            PLCClientTCPIP client = new PLCClientTCPIP();

            client.ParseString("1#1234#-5#0#10#20#-900#2");
            Assert.True(client.flagValidResult);
            Assert.Equal(new float[] { 123.4f, -0.5f, 0f }, client.resultPos.ToFloatArray());
            Assert.Equal(new float[] { 1f, 2f, -90f }, client.resultOri.ToFloatArray());
            Assert.Equal(2, client.modelClass);

            // Status 0 means nothing was recognized: the result is marked invalid, the class
            // becomes −1 and every coordinate becomes −9999.9.
            client.ParseString("0");
            Assert.False(client.flagValidResult);
            Assert.Equal(-1, client.modelClass);
            Assert.Equal(new float[] { -9999.9f, -9999.9f, -9999.9f }, client.resultPos.ToFloatArray());
            Assert.Equal(new float[] { -9999.9f, -9999.9f, -9999.9f }, client.resultOri.ToFloatArray());

            // A valid reply comes first, then one with a decimal point and too few fields. The
            // parse error is logged and the result is marked invalid, while the position from the
            // valid reply, (250,100,200), stays in resultPos.
            client.ParseString("1#2500#1000#2000#0#0#900#3");
            client.ParseString("1#25.0#1000");
            Assert.False(client.flagValidResult);
            Assert.Contains("Parse Error", client.logMsg);
            Assert.Equal(new float[] { 250f, 100f, 200f }, client.resultPos.ToFloatArray());
        }
    }
}
