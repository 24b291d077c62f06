// Stand-in for the Beckhoff TwinCAT PLC: a TCP server on 127.0.0.1 that answers each request of
// the plug-in with its current reply. Each line typed on standard input becomes the new reply.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PlcStandIn
{
    class Program
    {
        /// <summary>
        /// status#x#y#z#a#b#c#class, whole numbers in tenths of mm and degrees; status 0 means
        /// nothing was recognized.
        /// </summary>
        static volatile string reply = "0";

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 50010;
            Thread input = new Thread(ReadReplies);
            input.IsBackground = true;
            input.Start();

            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("PLC stand-in listening on 127.0.0.1:" + port + ", reply: " + reply);
            // One connection at a time; the next is served when it closes.
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    Console.WriteLine("connected: " + client.Client.RemoteEndPoint);
                    try
                    {
                        Serve(client.GetStream());
                    }
                    catch (IOException e)
                    {
                        Console.WriteLine(e.Message);
                    }
                    Console.WriteLine("connection closed");
                }
            }
        }

        static void Serve(NetworkStream stream)
        {
            StreamReader requests = new StreamReader(stream, Encoding.ASCII);
            string request;
            while ((request = requests.ReadLine()) != null)
            {
                // Each request ends in a line break; the 0 byte after it comes before the next one.
                request = request.Trim('\0');
                if (request == "")
                    continue;
                Console.WriteLine("request: " + request);
                byte[] answer = Encoding.ASCII.GetBytes(reply);
                stream.Write(answer, 0, answer.Length);
            }
        }

        static void ReadReplies()
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                reply = line.Trim();
                Console.WriteLine("reply: " + reply);
            }
        }
    }
}
