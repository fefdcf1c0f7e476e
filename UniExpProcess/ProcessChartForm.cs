/*
 * Runs the master side of an experiment: on load it reads the experiment file, builds the
 * procedure tree, registers this client on the network and wires callbacks between the network,
 * the process engine (proc) and this form. Incoming network text reaches ContentProcessing, which
 * either edits the shared GlobalVariables dictionary or routes status and log text to ShowStatus
 * and WriteLog. ShowStatus appends to the status list and parses "started" lines to select the
 * matching session or action node in the tree. The Start/Pause, session and Stop buttons drive
 * proc through sessions and broadcast control messages. Each public entry point re-invokes itself
 * on the UI thread when called from another thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using System.IO;

using UniExpCommon;
using UniExpTools;

namespace UniExpProcess
{
    public partial class ProcessChartForm : Form
    {

        /// <summary>
        /// Load gives proc this same instance, sets its client name and port, and hooks its message
        /// display and content callbacks to this form.
        /// </summary>
        public UniExpNetwork netw = new UniExpNetwork();
        /// <summary>
        /// Load gives proc the same Experiment and GlobalVariables objects as this form, so changes
        /// made by either side are visible to both.
        /// </summary>
        public UniExpProcess proc = new UniExpProcess();
        public UniExpTools.UniExpTools MyTools = new UniExpTools.UniExpTools();

        public UniExpExperiment Experiment = new UniExpExperiment();
        /// <summary>
        /// Filled from SetVariable/RemoveVariable/ResetVariable messages and from the chosen
        /// participant's settings, and shown in dataGridView_Vars.
        /// </summary>
        public Dictionary<string, string> GlobalVariables = new Dictionary<string, string>();
        /// <summary>
        /// Accumulates entries because every update merges into it rather than replacing it; it
        /// feeds dataGridView_ExpCond.
        /// </summary>
        public Dictionary<string, string> ConditionSettings = new Dictionary<string, string>();
        /// <summary>
        /// Replaced by the chosen participant's between-subjects settings and sent with the
        /// participant ID when the experiment starts.
        /// </summary>
        Dictionary<string, string> BetweenSubjectsSettings = new Dictionary<string, string>();

        public string ClientName = "Master_1";
        /// <summary>
        /// Sent when registering and unregistering; ContentProcessing acts on non-variable messages
        /// only when they contain this tag.
        /// </summary>
        public string InterestedData = "FOR_MASTER";
        /// <summary>
        /// Six fractional-second digits follow a colon rather than a dot; used for every timestamp
        /// written to the status list and log.
        /// </summary>
        public string DateTimeFormat = "yyyy-MM-dd HH:mm:ss:ffffff";
        /// <summary>
        /// The first Load starts the network and registers the client; any later Load only resumes
        /// the network.
        /// </summary>
        public Boolean IfToInit = true;

        /// <summary>
        /// ExpName is the experiment file path without ".exp.xml" and is the base name for the main
        /// log and every sub-log.
        /// </summary>
        public String ExpFileName, ExpFilePath, ExpName;
        public string LogFileName;
        public string LogTxt = "";
        /// <summary>
        /// Gates the elapsed-time timer: Start/Pause and Stop only touch timer_Exp while it is
        /// true, and each tick returns at once while it is false.
        /// </summary>
        Boolean IfToSendTime = false;

        /// <summary>
        /// Selects which branch the Start/Pause button runs.
        /// </summary>
        public Boolean IfStarted;
        public Boolean IfWithTransceiver = false;


        public ProcessChartForm()
        {
            InitializeComponent();
            // Keeps the highlighted node visible after the tree loses focus, which matters because
            // highlights are set from code while other controls have focus.
            treeview_ExpProcedure.HideSelection = false;
        }

        public delegate void DisplayMsgDel(string MsgTxt);
        public void DisplayMsg(string MsgTxt)
        {
            // Invoke blocks the calling thread until the message box is dismissed, because
            // MessageBox.Show is modal.
            if (this.InvokeRequired)
            {
                this.Invoke(new DisplayMsgDel(this.DisplayMsg), MsgTxt);
            }
            else
            {
                MessageBox.Show(MsgTxt);
            }
        }

        public delegate void ContentProcessingDel(string ContentTxt);
        public void ContentProcessing(string ContentTxt)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ContentProcessingDel(this.ContentProcessing), ContentTxt);
            }
            else
            {
                // The three variable commands are matched anywhere in the text and before
                // InterestedData, so a message carrying both a variable command and the tag is
                // treated only as a variable command.
                if (ContentTxt.Contains("SetVariable"))
                {
                    MyTools.GetVariables(GlobalVariables, ContentTxt);
                    ShowGlobalVariables();
                }
                else if (ContentTxt.Contains("RemoveVariable"))
                {
                    MyTools.RemoveVariables(GlobalVariables, ContentTxt);
                    ShowGlobalVariables();
                }
                else if (ContentTxt.Contains("ResetVariable"))
                {
                    MyTools.ResetVariables(GlobalVariables, ContentTxt);
                    ShowGlobalVariables();
                }
                else if (ContentTxt.Contains(InterestedData))
                {
                    String Key = "ActionID:";
                    // Example: "...finished...ActionID:12;ActionName:Beep" gives "12"; the ID must
                    // be followed by ';'.
                    if (ContentTxt.Contains("finished") && ContentTxt.Contains(Key))
                    {
                        string ID = ContentTxt.Substring(ContentTxt.IndexOf(Key) + Key.Length);
                        ID = ID.Substring(0, ID.IndexOf(";"));
                        proc.SetActionFinished(ID);
                    }
                    
                    // This key is tested first because it contains "WriteLog#", so testing
                    // "WriteLog#" first would log the text without showing it.
                    Key = "ShowStatusAndWriteLog#";
                    if (ContentTxt.Contains(Key))
                    {
                        ShowStatus(ContentTxt.Substring(ContentTxt.IndexOf(Key) + Key.Length));
                        WriteLog(ContentTxt.Substring(ContentTxt.IndexOf(Key) + Key.Length));
                    }
                    else
                    {
                        Key = "ShowStatus#";
                        if (ContentTxt.Contains(Key))
                        {
                            ShowStatus(ContentTxt.Substring(ContentTxt.IndexOf(Key) + Key.Length));
                        }
                        else
                        {
                            Key = "WriteLog#";
                            if (ContentTxt.Contains(Key))
                            {
                                WriteLog(ContentTxt.Substring(ContentTxt.IndexOf(Key) + Key.Length));
                            }
                        }
                    }
                }
            }
        }

        public delegate void WriteLogDel(string LogTxt);
        public void WriteLog(string LogTxt)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new WriteLogDel(this.WriteLog), LogTxt);
            }
            else
            {
                // Each call opens, appends to and closes the main log, so no file handle is held
                // between calls.
                StreamWriter myLogStream = new StreamWriter(LogFileName, true, Encoding.UTF8);
                myLogStream.WriteLine(LogTxt);
                myLogStream.Flush();
                myLogStream.Close();

                // A line of the form "<Name>text" is also copied to a sub-log named
                // ExpName.Name.txt, beside the main log.
                if (LogTxt.Contains("<") && LogTxt.IndexOf("<") == 0)
                {
                    // Example: "<TrialTime>Init:DateTime\t..." gives the sub-log name "TrialTime".
                    string SubLogName = LogTxt.Substring(1, LogTxt.IndexOf(">") - 1);
                    // Names containing invalid file name characters, such as path separators, are
                    // refused, so the sub-log name cannot point into another folder; the main log
                    // line is already written.
                    if (!IsPlainFileNamePart(SubLogName))
                    {
                        return;
                    }
                    string SubLogFileName = this.ExpName + "." + SubLogName + ".txt";
                    string SubLogTxt = (LogTxt.Substring(LogTxt.IndexOf(">") + 1));

                    // An "Init:" line is a header: it is written, without the prefix, only when
                    // the sub-log does not exist yet, so repeated loads add the header once per
                    // file.
                    if (SubLogTxt.Contains("Init:") && SubLogTxt.IndexOf("Init:") == 0)
                    {
                        if (File.Exists(SubLogFileName))
                        {
                            return;
                        }
                        else
                        {
                            SubLogTxt = SubLogTxt.Substring(SubLogTxt.IndexOf("Init:") + "Init:".Length);
                        }
                    }
                    myLogStream = new StreamWriter(SubLogFileName, true, Encoding.UTF8);
                    myLogStream.WriteLine(SubLogTxt);
                    myLogStream.Flush();
                    myLogStream.Close();
                }
            }
        }

        private static bool IsPlainFileNamePart(string name)
        {
            return name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        public delegate void ShowStatusDel(string StatusTxt);
        public void ShowStatus(string StatusTxt)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ShowStatusDel(this.ShowStatus), StatusTxt);
            }
            else
            {
                listBox_Status.Items.Add(StatusTxt);


                //RefreshTreeView
                String key = "started";
                // Parses the session line written by btn_StartSession_Click and the action lines
                // sent by clients, turning each into the text of the tree node to select.
                if (StatusTxt.Contains(key))
                {
                    if (StatusTxt.Contains("Session ") && !StatusTxt.Contains(" Action "))
                    {
                        // Example: "...Session 2(Practice) is started..." gives tmpTxt "Session
                        // 2(Practice) is ", SessionID "2", SessionName "Practice" and node
                        // "Session_2_Practice".
                        String tmpTxt = StatusTxt.Substring(StatusTxt.IndexOf("Session "), StatusTxt.IndexOf(key) - StatusTxt.IndexOf("Session "));
                        string SessionID = tmpTxt.Substring(("Session ").Length, tmpTxt.IndexOf("(") - ("Session ").Length);
                        string SessionName = tmpTxt.Substring(tmpTxt.IndexOf("(") + 1, tmpTxt.IndexOf(")") - tmpTxt.IndexOf("(") - 1);
                        RefreshTreeView("Session" + "_" + SessionID + "_" + SessionName);
                    }
                    if (StatusTxt.Contains("ActionID:") && StatusTxt.Contains("ActionName:"))
                    {
                        // The pairs after "started action: " are parsed by MyTools.GetPairs; with
                        // ActionID 5, ActionName Beep and no location the node is "Action_5_Beep".
                        string tmpPairsTxt = StatusTxt.Substring(StatusTxt.IndexOf("started action: ") + "started action: ".Length);
                        Dictionary<string, string> ActionSettings = new Dictionary<string, string>();
                        MyTools.GetPairs(ActionSettings, tmpPairsTxt);

                        if (ActionSettings.ContainsKey("ActionID") && ActionSettings.ContainsKey("ActionName"))
                        {
                            // A location other than "Self" replaces the "Action" prefix of the
                            // node text with the location value.
                            if (ActionSettings.ContainsKey("ActionLocation") && ActionSettings["ActionLocation"] != "Self")
                            {
                                RefreshTreeView(proc.CurrentTrial, ActionSettings["ActionLocation"] + "_" + ActionSettings["ActionID"] + "_" + ActionSettings["ActionName"]);
                            }
                            else
                            {
                                RefreshTreeView(proc.CurrentTrial, "Action" + "_" + ActionSettings["ActionID"] + "_" + ActionSettings["ActionName"]);
                            }
                        }
                    }
                }
            }
        }

        public delegate void UpdateConditionDel();
        public void UpdateCondition()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new UpdateConditionDel(this.UpdateCondition));
            }
            else
            {
                if (proc.CurrentCondition != null)
                {
                    groupBox_ExpCond.Text = "实验条件：" + proc.CurrentCondition.ID;
                    // ToList gives the grid a snapshot list, so the grid is rebound after every
                    // merge to show the change.
                    MyTools.MergeDictionary(ConditionSettings, proc.CurrentCondition.Settings);
                    dataGridView_ExpCond.DataSource = ConditionSettings.ToList();
                }
            }
        }

        public delegate void SendMessageDel(string MsgTxt);
        public void SendMessage(string MsgTxt)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new SendMessageDel(this.SendMessage), MsgTxt);
            }
            else
            {
                // Invoke above keeps every network send on the UI thread.
                if (netw != null)
                {
                    netw.SendMessage(MsgTxt);
                }
            }
        }
        //------------------------------------------------------------------------

        private void navigation_treeview_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        private void btn_Start_Pause_Click(object sender, EventArgs e)
        {
            if (IfStarted == false)
            {
                IfStarted = true;

                // Start and resume run the same sequence: start the network, broadcast Start, drop
                // variables set from condition settings, then send the experiment settings and the
                // participant's values.
                netw.Start();
                SendMessage("[MASTER_EVENT][]Start");
                
                SendMessage("[MASTER_EVENT][]RemoveVariable#FROM:ExpConditionSetting");
                if (!String.IsNullOrEmpty(Experiment.SettingText))
                {
                    String tmpSettingText = Experiment.SettingText;
                    // Substitution runs on a copy, so Experiment.SettingText keeps its
                    // placeholders for a later resume.
                    proc.SubstituteVar(ref tmpSettingText);
                    SendMessage("[MASTER_EVENT][]SetVariable#" + tmpSettingText);
                }
                SendMessage("[MASTER_EVENT][]SetVariable#ParticipantID:" + Experiment.ParticipantID + ";" + MyTools.DictionaryToPairText(BetweenSubjectsSettings));

                Experiment.ExpDateTime = DateTime.Now;
                // After a pause the button shows the resume caption set in the pause branch; any
                // other caption means a first start.
                if (btn_Start_Pause.Text != "继续实验")
                {
                    LogTxt = Experiment.ExpDateTime.ToString(DateTimeFormat) + " at "
                        + ClientName + "\tExperiment " + Experiment.Name + " is started for Participant #"
                        + comboBox_ParticipantID.Text + ":" + txt_ParticipantName.Text;
                    // Only a start moves to the first session; a resume stays in the current one.
                    ShowNextSession();
                }
                else
                {
                    LogTxt = Experiment.ExpDateTime.ToString(DateTimeFormat) + " at "
                        + ClientName + "\tExperiment " + Experiment.Name + " is resumed for Participant #"
                        + comboBox_ParticipantID.Text + ":" + txt_ParticipantName.Text;
                }
                ShowStatus(LogTxt);
                WriteLog(LogTxt);
                btn_Start_Pause.Text = "暂停实验";
                // The tick adds 10 seconds each time, because Interval is 10000 ms and the handler
                // divides by 1000.
                if (IfToSendTime)
                {
                    timer_Exp.Enabled = true;
                    timer_Exp.Start();
                }

                // Reset on resume as well as on start, so the elapsed-time counter restarts from
                // zero after every pause.
                proc.Experiment.ExpElapsedTime = 0;
                // The session buttons come back only while a session is left to run: none is
                // when the script has no session or the last one has ended.
                btn_StartSession.Enabled = proc.CurrentSession != null && !proc.CurrentSession.Ended;
                btn_EndSession.Enabled = btn_StartSession.Enabled;
            }
            else
            {
                // Pausing disables both session buttons so no session can start or end while the
                // network is paused.
                IfStarted = false;
                netw.Pause();
                SendMessage("[MASTER_EVENT][]Pause");

                Experiment.ExpDateTime = DateTime.Now;
                LogTxt = Experiment.ExpDateTime.ToString(DateTimeFormat) + " at "
                    + ClientName + "\tExperiment " + Experiment.Name + " is paused for Participant #"
                    + comboBox_ParticipantID.Text + ":" + txt_ParticipantName.Text;
                ShowStatus(LogTxt);
                WriteLog(LogTxt);
                btn_Start_Pause.Text = "继续实验";

                btn_StartSession.Enabled = false;
                btn_EndSession.Enabled = false;
            }
        }

        private void btn_Stop_Click(object sender, EventArgs e)
        {
            // The variable reset, Stop broadcast and unregistration are sent before netw.Stop so
            // that they still go out.
            GlobalVariables.Clear();
            SendMessage("[MASTER_EVENT][]ResetVariable#ALL");

            SendMessage("[MASTER_EVENT][]Stop");
            string xmlString = "RemoveClient#Name:" + ClientName + ";InterestedData:" + InterestedData;
            SendMessage(xmlString);

            IfStarted = false;
            netw.Stop();
            if (IfToSendTime)
            {
                timer_Exp.Stop();
                timer_Exp.Enabled = false;
            }
            btn_StartSession.Enabled = false;
            btn_EndSession.Enabled = false;

            // Disposing closes the form; no member may be used after this call.
            this.Dispose();
        }

        private void btn_StartSession_Click(object sender, EventArgs e)
        {
            // Relies on the session buttons being enabled only while proc.CurrentSession is set
            // and not ended.
            proc.CurrentSession.StartTime = DateTime.Now;
            // A negative Mark means no instrument marker; otherwise the same mark is sent at
            // session start and end.
            if (proc.CurrentSession.Mark >= 0)
            {
                SendMessage("[MASTER_EVENT][Instrument]SetMark#Mark:" + proc.CurrentSession.Mark);
            }
            LogTxt = proc.CurrentSession.StartTime.ToString(DateTimeFormat) + " at "
                + ClientName + "\tSession " + proc.CurrentSession.ID + "(" + proc.CurrentSession.Name + ") " + "is started for Participant #" + Experiment.ParticipantID;
            ShowStatus(LogTxt);
            WriteLog(LogTxt);
            proc.CurrentSession.Started = true;
            proc.CurrentSession.Ended = false;
            // Control passes to proc, whose status lines come back through ShowStatus and select
            // tree nodes.
            proc.ProcessSession(0);
        }

        private void btn_EndSession_Click(object sender, EventArgs e)
        {
            proc.CurrentSession.EndTime = DateTime.Now;
            if (proc.CurrentSession.Mark >= 0)
            {
                SendMessage("[MASTER_EVENT][Instrument]SetMark#Mark:" + proc.CurrentSession.Mark);
            }
            LogTxt = proc.CurrentSession.EndTime.ToString(DateTimeFormat) + " at "
                + ClientName + "\tSession " + proc.CurrentSession.ID + "(" + proc.CurrentSession.Name + ") " + "is finished for Participant #" + Experiment.ParticipantID;
            ShowStatus(LogTxt);
            WriteLog(LogTxt);
            // Ended must be set before ShowNextSession so the start handler sees it when the last
            // session has finished.
            proc.CurrentSession.Ended = true;
            proc.CurrentSession.Started = false;
            ShowNextSession();
        }

        private void ProcessChartForm_Load(object sender, EventArgs e)
        {
            netw.LocalClientName = ClientName;
            netw.LocalPort = netw.Config.MasterPort;
            // The callbacks are set before netw.Start so the first incoming messages already reach
            // this form.
            netw.DisplayMsg = new UniExpNetwork.ExternalMsgDisplay(DisplayMsg);
            netw.ContentProcessing = new UniExpNetwork.ExternalContentProcessing(ContentProcessing);
            
            if (IfToInit == true)
            {
                IfToInit = false;
                netw.Start();

                // Registers this master with its IP, port and data tag; Stop later sends the
                // matching RemoveClient text.
                string xmlString = "NewClient#Type:Master;Name:" + ClientName + ";IP:" + (netw.LocalIP.ToString()) + ";Port:" + netw.Config.MasterPort + ";InterestedData:" + InterestedData;
                SendMessage(xmlString);
            }
            else
            {
                netw.Resume();
            }

            // Shares the form's objects and callbacks with proc before any session runs.
            proc.Experiment = Experiment;
            proc.GlobalVariables = GlobalVariables;
            proc.ShowStatus = new UniExpProcess.ExternalShowStatus(ShowStatus);
            proc.WriteLog = new UniExpProcess.ExternalWriteLog(WriteLog);
            proc.UpdateCondition = new UniExpProcess.ExternalUpdateCondition(UpdateCondition);
            proc.netw = netw;

            if (!String.IsNullOrEmpty(ExpFileName))
            {
                // A failed read leaves the tree empty, but the paths below are still derived from
                // the file name.
                if (Experiment.ReadExperiment(ExpFileName))
                {
                    this.Text = Experiment.Name + ": " + ExpFileName;
                    label_ExpDescription.Text = Experiment.Description;
                    
                    this.SuspendLayout();
                    Experiment.GenerateTreeViewWithTrials(treeview_ExpProcedure);
                    this.ResumeLayout();
                    
                    treeview_ExpProcedure.ExpandAll();
                }

                ExpFilePath = ExpFileName;
                // Example: "Exps\\Demo.exp.xml" gives ExpFilePath "Exps\\", ExpName "Exps\\Demo"
                // and LogFileName "Exps\\Demo.log"; the name must contain ".exp.xml".
                ExpFilePath = ExpFilePath.Substring(0, ExpFilePath.LastIndexOf('\\') + 1);
                ExpName = ExpFileName;
                ExpName = ExpName.Substring(0, ExpName.IndexOf(".exp.xml"));
                LogFileName = ExpName + ".log";
            }
            else
            {
                // Nothing to run: the form and its network, started above, go, and nothing below
                // may touch them.
                netw.Stop();
                this.Dispose();
                return;
            }


            // Text is cleared after binding so no participant counts as chosen until the user
            // picks one and the combo box validates.
            comboBox_ParticipantID.DataSource = Experiment.Participants.IDs;
            comboBox_ParticipantID.Text = "";
            // These lines create the timing sub-logs with their column headers; they are skipped
            // when the files already exist.
            WriteLog("<ActionTime>Init:DateTime\tParticipantID\tSessionID\tConditionID\tTrialID\tActionID\tStartTime\tEndTime\tSpentTime");
            WriteLog("<TrialTime>Init:DateTime\tParticipantID\tSessionID\tConditionID\tTrialID\tStartTime\tEndTime\tSpentTime");
        }

        /// <summary>
        /// show the next Session
        /// </summary>
        public void ShowNextSession()
        {
            /////////////////////////PROCESS////////////////////////
            if (proc.MoveToNextSession())
            {
                // Labels change only when proc has another session; otherwise both session buttons
                // are disabled.
                label_SessionID.Text = proc.CurrentSession.ID.ToString();
                label_SessionName.Text = proc.CurrentSession.Name;
            }
            else
            {
                btn_StartSession.Enabled = false;
                btn_EndSession.Enabled = false;
            }
        }

        public void GetAndShowExpConditions()
        {
            // With at most one entry in ParticipantTextList no participant settings are applied.
            if (Experiment.Participants.ParticipantTextList.Count <= 1)
            {
                return;
            }

            // The first participant whose ID equals the combo box text wins; with no match nothing
            // changes and BetweenSubjectsSettings keeps its earlier value.
            for (int i = 0; i < Experiment.Participants.ParticipantList.Count; i++)
            {
                if (comboBox_ParticipantID.Text == Experiment.Participants.ParticipantList[i].ParticipantID)
                {
                    //get and show ExpConditions
                    MyTools.MergeDictionary(GlobalVariables, Experiment.Participants.ParticipantList[i].WithinSubjectsSettings);
                    // Between-subjects values are merged after within-subjects values, so they are
                    // applied last for shared keys.
                    BetweenSubjectsSettings = Experiment.Participants.ParticipantList[i].BetweenSubjectsSettings;
                    MyTools.MergeDictionary(GlobalVariables, BetweenSubjectsSettings);

                    GlobalVariables["ExpConditionSetting"] = "";
                    
                    MyTools.MergeDictionary(ConditionSettings, BetweenSubjectsSettings);
                    dataGridView_ExpCond.DataSource = ConditionSettings.ToList();

                    //get experiment sequence
                    if (!String.IsNullOrEmpty(Experiment.Participants.ParticipantList[i].ExpSequence))
                    {
                        // Example: "2,1,3" becomes {"2","1","3"}; an empty sequence leaves the
                        // previous one in place.
                        Experiment.ParticipantExpSequence = Experiment.Participants.ParticipantList[i].ExpSequence.Split(',');
                    }
                    break;
                }
            }
        }

        public void ShowGlobalVariables()
        {
            // An empty dictionary leaves the grid with its last rows instead of clearing it.
            if (GlobalVariables.Count != 0)
            {
                //refresh
                dataGridView_Vars.DataSource = GlobalVariables.ToList();
            }
        }

        /// <summary>
        ///  Refresh the treeView, highlight the tree node with the Name
        /// </summary>
        /// <param name="NodeNametoHighlight"></param>
        public void RefreshTreeView(string NodeNametoHighlight)
        {
            // Searches the tree depth-first for a node whose text equals the name and selects the
            // first match.
            for (int i = 0; i < this.treeview_ExpProcedure.Nodes.Count; i++)
            {
                if (RefreshTreeNode(treeview_ExpProcedure.Nodes[0], NodeNametoHighlight) != null)
                {
                    break;
                }
            }
        }
        /// <summary>
        ///  Refresh the treeView, highlight the tree node with the NodeNameStructure in trial TrialNum
        /// </summary>
        /// <param name="TrialNum"></param>
        /// <param name="NodeNametoHighlight"></param>
        public void RefreshTreeView(int TrialNum, string NodeNametoHighlight)
        {
            // Narrows the search step by step, Session_ID_Name, then Condition_ID_Name_Trials:N,
            // then Trial_ConditionID_CurrentTrial, so an action name repeated in other trials is
            // not selected.
            char _ = '_';
            if (treeview_ExpProcedure.Nodes.Count > 0)
            {
                string SessionNodeName = "Session" + _ + proc.CurrentSession.ID.ToString() + _ + proc.CurrentSession.Name;
                TreeNode findNode = RefreshTreeNode(treeview_ExpProcedure.Nodes[0], SessionNodeName);

                if (findNode != null)
                {
                    if (proc.CurrentCondition != null)
                    {
                        // Example: condition 1 named Easy with 10 trials gives
                        // "Condition_1_Easy_Trials:10"; trial 3 of it gives "Trial_1_3".
                        string ConditionNodeName = "Condition" + _ + proc.CurrentCondition.ID.ToString() + _ + proc.CurrentCondition.Name + _ + "Trials:" + proc.CurrentCondition.TrialNum.ToString();
                        findNode = RefreshTreeNode(findNode, ConditionNodeName);

                        if (findNode != null)
                        {
                            string TrialNodeName = "Trial" + _ + proc.CurrentCondition.ID.ToString() + _ + proc.CurrentTrial.ToString();
                            findNode = RefreshTreeNode(findNode, TrialNodeName);

                            if (findNode != null)
                            {
                                findNode = RefreshTreeNode(findNode, NodeNametoHighlight);
                            }
                        }
                    }
                    else
                    {
                        // Without a current condition the action node is searched directly under
                        // the session node.
                        RefreshTreeNode(findNode, NodeNametoHighlight);
                    }
                }
            }
        }

        /// <summary>
        /// Pre-order search: the node itself is tested before its children, the first match is
        /// selected and returned, and null means no match below Node.
        /// </summary>
        public TreeNode RefreshTreeNode(TreeNode Node, string NodeNametoHighlight)
        {
            if (Node.Text == NodeNametoHighlight)
            {
                treeview_ExpProcedure.SelectedNode = Node;
                return Node;
            }
            else
            {
                for (int i = 0; i < Node.Nodes.Count; i++)
                {

                    TreeNode tmpNode = RefreshTreeNode(Node.Nodes[i], NodeNametoHighlight);

                    if (tmpNode != null)
                    {
                        return tmpNode;
                    }
                }
                return null;
            }
        }

        private void treeview_ExpProcedure_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // The tree uses OwnerDrawText. Selected nodes, focused or not, are painted dark blue
            // with white text, and all others use default drawing.
            if ((e.State & TreeNodeStates.Selected) != 0)
            {//custom draw
                e.Graphics.FillRectangle(System.Drawing.Brushes.DarkBlue, e.Node.Bounds);
                // Text is shifted one pixel right inside the filled node bounds.
                TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.TreeView.Font, new System.Drawing.Rectangle(e.Node.Bounds.Left + 1, e.Node.Bounds.Top, e.Node.Bounds.Width, e.Node.Bounds.Height), Color.White);
            }
            else
            {//default draw
                e.DrawDefault = true;
            }
            //draw a dotted focus rectangle around the focused node
            if ((e.State & TreeNodeStates.Focused) != 0)
            {
                using (Pen focusPen = new Pen(Color.Black))
                {
                    focusPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    Rectangle focusBounds = e.Node.Bounds;
                    // Shrinking by one pixel keeps the outline inside the node bounds, because
                    // DrawRectangle draws one pixel past the given width and height.
                    focusBounds.Size = new Size(focusBounds.Width - 1, focusBounds.Height - 1);
                    e.Graphics.DrawRectangle(focusPen, focusBounds);
                }
            }
        }
        
        private void listBox_Status_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The tooltip shows the full selected status line, which the list box may cut off.
            if(listBox_Status.SelectedIndices.Count > 0)
            {
                toolTip_Status.Active = true;
                toolTip_Status.SetToolTip(this.listBox_Status, listBox_Status.Items[listBox_Status.SelectedIndex].ToString());
            }
            else
            {
                toolTip_Status.Active = false;
            }
        }

        private void ProcessChartForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing stops the timer and network but, unlike btn_Stop_Click, sends no unregister
            // or reset messages.
            timer_Exp.Enabled = false;
            netw.Stop();
        }

        private void timer_Exp_Tick(object sender, EventArgs e)
        {
            if(IfToSendTime == false)
            {
                return;
            }

            // Integer division: each 10000 ms tick adds 10 seconds.
            proc.Experiment.ExpElapsedTime += (timer_Exp.Interval) / 1000;
            SendMessage("[FOR_ALL][]SetVariable#ExpElapsedTime:"+proc.Experiment.ExpElapsedTime.ToString());

            // Session time grows only while the current session has not ended; this and the next
            // step require proc.CurrentSession to be set.
            if(proc.CurrentSession.Ended == false)
            {
                proc.CurrentSession.SessionElapsedTime += timer_Exp.Interval / 1000;
                SendMessage("[FOR_ALL][]SetVariable#SessionElapsedTime:" + proc.CurrentSession.SessionElapsedTime.ToString());
            }

            // Trial time grows whenever the current session has any condition.
            if (proc.CurrentSession.Conditions.Count != 0)
            {
                proc.CurrentSession.TrialElapsedTime += timer_Exp.Interval / 1000;
                SendMessage("[FOR_ALL][]SetVariable#TrialElapsedTime:" + proc.CurrentSession.TrialElapsedTime.ToString());
            }
        }

        private void comboBox_ParticipantID_Validated(object sender, EventArgs e)
        {
            // Validated fires after the combo box loses focus, so the participant ID and settings
            // update only then.
            Experiment.ParticipantID = comboBox_ParticipantID.Text;
            GetAndShowExpConditions();
        }
    }
}
