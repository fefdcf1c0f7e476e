using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UniExpCommon
{
    /// <summary>
    /// Addresses and ports of the data transceiver and its clients, read from UniExpNetwork.ini
    /// beside the programs ("Name=Value" lines; '#' starts a note).
    /// </summary>
    public class UniExpNetworkConfig
    {
        public string ServerIP = "127.0.0.1";
        public int ServerPort = 9000;
        public int MasterPort = 9001;
        public int ClientPort = 9002;

        public UniExpNetworkConfig()
        {
            string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UniExpNetwork.ini");
            if (!File.Exists(FileName))
                return;

            foreach (string Line in File.ReadAllLines(FileName))
            {
                if (!Line.Contains("=") || Line.TrimStart().StartsWith("#"))
                    continue;
                string Name = Line.Substring(0, Line.IndexOf("=")).Trim();
                string Value = Line.Substring(Line.IndexOf("=") + 1).Trim();
                switch (Name)
                {
                    case "ServerIP": ServerIP = Value; break;
                    case "ServerPort": ServerPort = Convert.ToInt32(Value); break;
                    case "MasterPort": MasterPort = Convert.ToInt32(Value); break;
                    case "ClientPort": ClientPort = Convert.ToInt32(Value); break;
                }
            }
        }

        public IPEndPoint ServerEndPoint
        {
            get { return new IPEndPoint(IPAddress.Parse(ServerIP), ServerPort); }
        }
    }

    /// <summary>
    /// Message exchange with the data transceiver over UDP. Every message is one datagram of
    /// UTF-8 text. Received messages are handed to ContentProcessing from a background thread, in
    /// the order they came; those that come while paused wait for Resume or Start.
    /// </summary>
    public class UniExpNetwork
    {
        public delegate void ExternalMsgDisplay(string MsgTxt);
        public delegate void ExternalContentProcessing(string ContentTxt);

        public ExternalMsgDisplay DisplayMsg;
        public ExternalContentProcessing ContentProcessing;

        public UniExpNetworkConfig Config = new UniExpNetworkConfig();
        public string LocalClientName = "";
        public int LocalPort;

        private UdpClient Receiver;
        private UdpClient Sender;
        private volatile bool IfPaused = false;
        private readonly Queue<string> Held = new Queue<string>();
        private bool Delivering = false;

        /// <summary>
        /// The local address used to reach the server.
        /// </summary>
        public IPAddress LocalIP
        {
            get
            {
                using (Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    s.Connect(Config.ServerEndPoint);
                    return ((IPEndPoint)s.LocalEndPoint).Address;
                }
            }
        }

        /// <summary>
        /// Starts listening on LocalPort. Calling it again while running only resumes delivery.
        /// </summary>
        public void Start()
        {
            Resume();
            if (Receiver != null)
                return;

            try
            {
                Receiver = Listen(new IPEndPoint(LocalIP, LocalPort));
            }
            catch (SocketException e)
            {
                ShowError("Cannot listen on port " + LocalPort + ": " + e.Message);
                return;
            }

            UdpClient ThisReceiver = Receiver;
            Thread ReceiveThread = new Thread(() => ReceiveLoop(ThisReceiver));
            ReceiveThread.IsBackground = true;
            ReceiveThread.Start();
        }

        /// <summary>
        /// Binds a UDP socket that no other socket may share, so a second listener on the same
        /// port fails instead of taking the messages over.
        /// </summary>
        public static UdpClient Listen(IPEndPoint LocalEndPoint)
        {
            UdpClient Listener = new UdpClient(AddressFamily.InterNetwork);
            Listener.ExclusiveAddressUse = true;
            try
            {
                Listener.Client.Bind(LocalEndPoint);
            }
            catch (SocketException)
            {
                Listener.Close();
                throw;
            }
            return Listener;
        }

        private void ReceiveLoop(UdpClient ThisReceiver)
        {
            IPEndPoint Remote = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                string ContentTxt;
                try
                {
                    ContentTxt = Encoding.UTF8.GetString(ThisReceiver.Receive(ref Remote));
                }
                catch (Exception)
                {
                    return; // closed by Stop
                }

                if (ContentProcessing == null)
                    continue;
                lock (Held)
                    Held.Enqueue(ContentTxt);
                Deliver();
            }
        }

        /// <summary>
        /// Hands the held messages to ContentProcessing until none is left or the network is paused.
        /// Only one thread delivers at a time, so the order is kept.
        /// </summary>
        private void Deliver()
        {
            lock (Held)
            {
                if (Delivering)
                    return;
                Delivering = true;
            }
            while (true)
            {
                string ContentTxt;
                lock (Held)
                {
                    if (IfPaused || Held.Count == 0)
                    {
                        Delivering = false;
                        return;
                    }
                    ContentTxt = Held.Dequeue();
                }
                try
                {
                    ContentProcessing(ContentTxt);
                }
                catch (Exception e)
                {
                    ShowError("Error when processing \"" + ContentTxt + "\": " + e.Message);
                }
            }
        }

        public void Pause()
        {
            IfPaused = true;
        }

        public void Resume()
        {
            IfPaused = false;
            ThreadPool.QueueUserWorkItem(State => Deliver());
        }

        public void Stop()
        {
            if (Receiver != null)
            {
                Receiver.Close();
                Receiver = null;
            }
        }

        public void SendMessage(string MsgTxt)
        {
            try
            {
                if (Sender == null)
                    Sender = new UdpClient(AddressFamily.InterNetwork);
                byte[] Data = Encoding.UTF8.GetBytes(MsgTxt);
                Sender.Send(Data, Data.Length, Config.ServerEndPoint);
            }
            catch (Exception e)
            {
                ShowError("Cannot send \"" + MsgTxt + "\": " + e.Message);
            }
        }

        private void ShowError(string MsgTxt)
        {
            if (DisplayMsg != null)
                DisplayMsg(MsgTxt);
        }
    }
}
