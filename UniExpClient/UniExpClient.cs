using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace UniExpClient
{
    public partial class UniExpClient : Form
    {
        public UniExpCommon.UniExpNetwork netw = new UniExpCommon.UniExpNetwork(); //network connection component
        public UniExpEventProcessing.UniExpEventProcessing event_p = new UniExpEventProcessing.UniExpEventProcessing();  //event processing component
        public UniExpTools.UniExpTools MyTools = new UniExpTools.UniExpTools(); //self-defined tools component
        public static UniExpClient sUniExpClient; //Instance of the UniExpClient class
        public NPP_Process_Data ProcessData; //Data to be interested
        public Dictionary<string, string> GlobalVariables = new Dictionary<string, string>(); //Global Varialbes

        /// <summary>
        /// Six fractional-second digits, set off by a colon rather than a dot.
        /// </summary>
        public string DateTimeFormat = "yyyy-MM-dd HH:mm:ss:ffffff";
        public string ClientName = "Client_1"; //Please name this online client, it can be used to set the communication type in EventProcessing
        /// <summary>
        /// Also forms the "[NPP_PROCESS_DATA]" tag that ContentProcessing looks for.
        /// </summary>
        public string InterestedData = "NPP_PROCESS_DATA"; //Declare interested data to the server, server will regularly push this data to this client

        public delegate void ContentProcessingDel(string ContentTxt);
        public delegate void DisplayMsgDel(string MsgTxt);
        public delegate void SendMessageDel(string MsgTxt);

        public UniExpClient()
        {
            InitializeComponent();
            MyTools.SetLanguage(this, typeof(UniExpClient));
        }

        //External request: Display MsgTxt in MessageBox
        public void DisplayMsg(string MsgTxt)
        {
            if (this.InvokeRequired)//如果调用控件的线程和创建创建控件的线程不是同一个则为True
            {
                DisplayMsgDel MyDelegate = new DisplayMsgDel(DisplayMsg);
                this.Invoke(MyDelegate, new object[] { MsgTxt });
            }
            else
            {
                // Modal; when reached through Invoke, the calling thread waits until the box is
                // dismissed.
                MessageBox.Show(MsgTxt, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        //External request: Send message to UniExp buildin server
        public void SendMessage(string MsgTxt)
        {
            if (this.InvokeRequired)//如果调用控件的线程和创建创建控件的线程不是同一个则为True
            {
                SendMessageDel MyDelegate = new SendMessageDel(SendMessage);
                this.Invoke(MyDelegate, new object[] { MsgTxt });
            }
            else
            {
                // Null or empty text is dropped without sending.
                if (netw != null && !string.IsNullOrEmpty(MsgTxt))
                {
                    netw.SendMessage(MsgTxt);
                }
            }
        }

        //External request: ContentProcessing
        public void ContentProcessing(string ContentTxt)
        {
            // Called off the UI thread, it re-enters itself through Invoke, which blocks the
            // caller until the controls are updated.
            if (this.InvokeRequired)//如果调用控件的线程和创建创建控件的线程不是同一个则为True
            {
                ContentProcessingDel MyDelegate = new ContentProcessingDel(ContentProcessing);
                this.Invoke(MyDelegate, new object[] { ContentTxt });
            }
            else
            {
                RecentMsg.Text = ContentTxt;

                event_p.CommandEventProcessing(ContentTxt);//Check whether contains any predefined commands and process the command if contained.

                // Only messages tagged with the subscribed name, such as "[NPP_PROCESS_DATA]",
                // change process data; others are only shown and checked for commands.
                if (ContentTxt.Contains("[" + InterestedData + "]"))
                {
                    Dictionary<string, string> MsgDic = new Dictionary<string, string>();
                    MyTools.GetVariables(MsgDic, ContentTxt);

                    // Numbers come with a '.' decimal point, whatever this machine's regional
                    // settings are.
                    if (MsgDic.ContainsKey("Pressure"))
                    {
                        ProcessData.Pressure = Convert.ToDouble(MsgDic["Pressure"], CultureInfo.InvariantCulture);
                    }

                    if (MsgDic.ContainsKey("Temperature"))
                    {
                        ProcessData.Temperature = Convert.ToDouble(MsgDic["Temperature"], CultureInfo.InvariantCulture);
                    }

                    if (MsgDic.ContainsKey("Switch"))
                    {
                        // Accepts only "True" or "False", in any case; other text throws
                        // FormatException.
                        ProcessData.Switch = Convert.ToBoolean(MsgDic["Switch"]);
                    }

                    //Display process data in GUI
                    UniExpClient.sUniExpClient.txtPressure.Text = ProcessData.Pressure.ToString();
                    UniExpClient.sUniExpClient.txtTemperature.Text = ProcessData.Temperature.ToString();
                    
                    if (ProcessData.Switch)
                    {
                        UniExpClient.sUniExpClient.checkboxSwitch.Checked = true;
                    }
                    else
                    {
                        UniExpClient.sUniExpClient.checkboxSwitch.Checked = false;
                    }

                }
            } 
        }

        private void UniExpClient_Load(object sender, EventArgs e)
        {
            //Start network connection service
            //Using embedded server of UniExp
            netw.LocalClientName = ClientName;
            // Callbacks and the shared GlobalVariables dictionary are set before Start so they are
            // in place when the network component starts running.
            netw.LocalPort = netw.Config.ClientPort;
            netw.DisplayMsg = new UniExpCommon.UniExpNetwork.ExternalMsgDisplay(DisplayMsg);
            netw.ContentProcessing = new UniExpCommon.UniExpNetwork.ExternalContentProcessing(ContentProcessing);
            event_p.netw = netw;
            event_p.GlobalVariables = GlobalVariables;
            netw.Start();

            // ContentProcessing writes to controls through this static instance, so it must point
            // at the running form.
            sUniExpClient = this;//Global Instance of the UniExpClient class

            // With the defaults: "NewClient#Type:Participant;Name:Client_1;IP:<local
            // IP>;Port:<client port>;InterestedData:NPP_PROCESS_DATA".
            string ConnectMsg = "NewClient#Type:Participant;Name:" + ClientName + ";IP:" + netw.LocalIP.ToString() + ";Port:" + netw.Config.ClientPort.ToString() + ";InterestedData:" + InterestedData; //Message to connect to server
            SendMessage(ConnectMsg);
        }

        private void ExitBtn_Click(object sender, EventArgs e)
        {
            //Disconnect from UniExp public server, and quit
            string DisconnectMsg = "RemoveClient#Name:" + ClientName + ";InterestedData:" + InterestedData; //Message to disconnect from server
            // The sign-off goes out before Stop, while the connection still runs. FormClosing
            // sends the same text.
            SendMessage(DisconnectMsg);
            netw.Stop();

            this.Dispose();
            // Ends the process even if other threads are still running.
            Environment.Exit(0);
        }

        private void UniExpClient_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Disconnect from UniExp public server, and quit
            string DisconnectMsg = "RemoveClient#Name:" + ClientName + ";InterestedData:" + InterestedData; //Message to disconnect from server
            SendMessage(DisconnectMsg);
            netw.Stop();

            this.Dispose();
        }

        private void UniExpClient_FormClosed(object sender, FormClosedEventArgs e)
        {
            Environment.Exit(0);
        }
    }
}
