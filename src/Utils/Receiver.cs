using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ScenarioBuilder.Utils
{
    public class Receiver
    {        
        public string m_receivedmessage = "";
        /// <summary>
        /// Port actually bound; it is -1 until Start succeeds and is set back to -1 if every bind
        /// attempt fails.
        /// </summary>
        public int m_port = -1;
        
        Socket m_listenSocket = null;
        Random m_random = new Random();

        public void ReceiveCallback(IAsyncResult AsyncCall)
        {
            Socket theSocket = (Socket)AsyncCall.AsyncState;

            // Keep accepting further connections asynchronously.
            theSocket.BeginAccept(new System.AsyncCallback(ReceiveCallback), theSocket);  

            System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
            // Default reply, sent for every message except the isplaying query.
            byte[] sendBytes = enc.GetBytes("ok");

            // Blocking for now.
            Socket sendSocket = null;
            try
            {
                List<ArraySegment<byte>> buffers = new List<ArraySegment<byte>>(2);
                byte[] data = new byte[1024];
                buffers.Add(new ArraySegment<byte>(data, 0, 1024));

                sendSocket = theSocket.EndAccept(AsyncCall);
                // Reads at most 1024 bytes in a single call, so longer messages are cut off.
                int recv = sendSocket.Receive(buffers);

                string msg = Encoding.ASCII.GetString(data);
                if (recv > 0)
                {
                    // Keeps recv-1 characters and drops the last received byte; for example, 10
                    // bytes received give a 9-character message.
                    msg = msg.Substring(0, recv - 1);
                }                    

                Console.WriteLine(msg);

                if (msg == "isplaying")
                {
                    sendBytes = enc.GetBytes((Singleton.s_singleton.GetPlayer().IsPlaying()) ? "yes" : "no");
                }
                else 
                {
                    // There's a command to play
                    if ((msg.Length > 0) && Singleton.s_singleton.GetPlayer().IsPlaying())
                    {
                        // We're already playing, pause the player
                        Singleton.s_singleton.GetPlayer().Pause();
                        // The message is stored only when the player was playing; otherwise it is
                        // dropped and "ok" is still sent.
                        m_receivedmessage = msg;                        
                    }
                }

                sendSocket.Send(sendBytes);
                sendSocket.Close();
            }
            catch
            {
                // Any failure in accept, read or send is swallowed and only this connection is
                // closed; the listening socket keeps accepting because it was re-armed first.
                if (sendSocket != null)
                {
                    sendSocket.Close();
                }
            }
        }

        private int RandomNumber(int min, int max)
        {
            return m_random.Next(min, max);
        }

        public void Start()
        {
            // A second call does nothing once a listening socket exists.
            if (m_listenSocket != null) return;

            try
            {
                IPAddress ipAddress = System.Net.IPAddress.Parse("127.0.0.1");
                m_listenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                IPEndPoint localEndPoint = null;
                int retries = 0;
                m_port = 49312;
                bool success = false;
                // Up to 10 bind attempts: the fixed port first, then random ports.
                while (!success && (retries < 10))
                {
                    try
                    {
                        localEndPoint = new IPEndPoint(ipAddress, m_port);

                        // Bind the socket to the local endpoint and listen for incoming connections.
                        m_listenSocket.Bind(localEndPoint);
                        success = true;
                    }
                    catch
                    {
                        retries++;
                        // The upper bound of Next is exclusive, so the next attempt uses a port
                        // from 30000 to 59999.
                        m_port = RandomNumber(30000, 60000);
                    }
                }

                if (!success)
                {
                    m_port = -1;
                    TopMostMessageBox.Show("Could not open a port", "Error!");
                    return;
                }

                // Up to 20 pending connections may queue before they are accepted.
                m_listenSocket.Listen(20);
                m_listenSocket.BeginAccept(new System.AsyncCallback(ReceiveCallback), m_listenSocket);  
            }
            catch(Exception e)
            {
                // Errors from creating the socket, Listen or BeginAccept are shown to the user in
                // a message box.
                TopMostMessageBox.Show(e.Message, "Error");
            }
        }
        
    } //class Receiver
} //namespace ScenarioBuilder.Utils
