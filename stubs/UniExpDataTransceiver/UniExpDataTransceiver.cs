// STAND-IN: a small replacement for the UniExp data transceiver server, which is not part of this
// repository. It keeps the clients that register and routes each message by its first tag, over
// UDP on the address and port in UniExpNetwork.ini. It does nothing else.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

using UniExpCommon;

namespace UniExpDataTransceiver
{
    public class RegisteredClient
    {
        public string Name = "";
        public string Type = "";
        public string IP = "";
        public int Port;
        public string InterestedData = "";
    }

    public static class Program
    {
        static List<RegisteredClient> Clients = new List<RegisteredClient>();
        static UniExpTools.UniExpTools MyTools = new UniExpTools.UniExpTools();

        public static int Main()
        {
            UniExpNetworkConfig Config = new UniExpNetworkConfig();
            UdpClient Server;
            try
            {
                Server = UniExpNetwork.Listen(Config.ServerEndPoint);
            }
            catch (SocketException e)
            {
                Console.WriteLine("UniExpDataTransceiver: cannot listen on " + Config.ServerEndPoint + " (" + e.Message + "); is another transceiver running?");
                return 1;
            }
            Console.WriteLine("UniExpDataTransceiver: listening on " + Config.ServerEndPoint);

            IPEndPoint Remote = new IPEndPoint(IPAddress.Any, 0);
            while (true)
            {
                string Msg = Encoding.UTF8.GetString(Server.Receive(ref Remote));
                List<RegisteredClient> Targets;
                try
                {
                    Targets = Route(Msg);
                }
                catch (Exception e)
                {
                    Console.WriteLine("ignored (" + e.Message + "): " + Msg);
                    continue;
                }
                byte[] Data = Encoding.UTF8.GetBytes(Msg);
                List<string> Names = new List<string>();
                foreach (RegisteredClient c in Targets)
                {
                    Server.Send(Data, Data.Length, new IPEndPoint(IPAddress.Parse(c.IP), c.Port));
                    Names.Add(c.Name);
                }
                Console.WriteLine("[" + string.Join(",", Names) + "] <- " + Msg);
            }
        }

        /// <summary>
        /// Applies a registration message, or gives the clients a routed message goes to.
        /// </summary>
        public static List<RegisteredClient> Route(string Msg)
        {
            List<RegisteredClient> Targets = new List<RegisteredClient>();
            Dictionary<string, string> Pairs;
            if (Msg.StartsWith("NewClient#"))
            {
                Pairs = MyTools.PairTextToDictionary(Msg.Substring("NewClient#".Length));
                RegisteredClient c = new RegisteredClient();
                c.Name = Pairs["Name"];
                c.Type = Pairs["Type"];
                c.IP = Pairs["IP"];
                c.Port = Convert.ToInt32(Pairs["Port"]);
                c.InterestedData = Pairs.ContainsKey("InterestedData") ? Pairs["InterestedData"] : "";
                Clients.RemoveAll(x => x.Name == c.Name);
                Clients.Add(c);
                return Targets;
            }
            if (Msg.StartsWith("RemoveClient#"))
            {
                Pairs = MyTools.PairTextToDictionary(Msg.Substring("RemoveClient#".Length));
                Clients.RemoveAll(x => x.Name == Pairs["Name"]);
                return Targets;
            }
            if (!Msg.StartsWith("[") || !Msg.Contains("]"))
                return Targets;

            string Tag = Msg.Substring(1, Msg.IndexOf("]") - 1);
            string Rest = Msg.Substring(Msg.IndexOf("]") + 1);
            string Performer = "";
            if (Rest.StartsWith("[") && Rest.Contains("]"))
                Performer = Rest.Substring(1, Rest.IndexOf("]") - 1);

            foreach (RegisteredClient c in Clients)
            {
                if (Tag == "FOR_ALL" ||
                    (Tag == "MASTER_EVENT" && (Performer == "" || c.Type == Performer || c.Name == Performer)) ||
                    (Tag != "MASTER_EVENT" && c.InterestedData == Tag))
                {
                    Targets.Add(c);
                }
            }
            return Targets;
        }
    }
}
