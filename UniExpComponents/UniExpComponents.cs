/*
 * Runs one experiment action given as a text command. PerformAction parses the command into
 * ActionParams, waits for an optional start condition, reports the start to the master through
 * netw and sends an optional event mark. It then dispatches on ActionCommand to a delay, a
 * questionnaire, a modal form or an external program, or to ExternalProcessing for unknown
 * commands. Afterwards it resends the mark, waits for an optional end condition, broadcasts an
 * optional end setting and logs a status line and a tab-separated summary. The forms and condition
 * waits all read the same GlobalVariables dictionary, and most steps block the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Globalization;

using UniExpTools;
using UniExpCommon;
using UniExpQuestionnaire;

namespace UniExpComponents
{
    public class UniExpComponents
    {
        public UniExpTools.UniExpTools MyTools = new UniExpTools.UniExpTools();
        /// <summary>
        /// One dictionary serves every call: GetPairs fills it from each command, and the same
        /// instance is handed to the forms, so they see the current action's parameters.
        /// </summary>
        private Dictionary<string, string> ActionParams = new Dictionary<string, string>();

        /// <summary>
        /// Must be set before PerformAction, which otherwise shows an error and returns an empty
        /// string; all log lines, settings and marks go through it.
        /// </summary>
        public UniExpNetwork netw;
        /// <summary>
        /// Reset at the start of each PerformAction and filled by the chosen action.
        /// </summary>
        public string Result = ""; //could be for passing output value from one action to the next
        /// <summary>
        /// "ffffff" writes six fractional-second digits, i.e. microseconds, in the start and finish
        /// status lines.
        /// </summary>
        public string DateTimeFormat = "yyyy-MM-dd HH:mm:ss:ffffff"; //The time format written to log
        public CommonActionForm EventActionForm;
        public AuditoryForm EventAuditoryForm;

        /// <summary>
        /// Shared with the forms and read by the condition waits; it must be non-null, since
        /// SetCountdown and the summary log use it directly.
        /// </summary>
        public Dictionary<string, string> GlobalVariables;
        public delegate void ExternalProcessingDel(string ActionContent);
        /// <summary>
        /// Receives the raw command text for any ActionCommand the switch does not handle.
        /// </summary>
        public ExternalProcessingDel ExternalProcessing;
        public long ActionElapsedTime;
        public long ElapsedTimeAfterPreviousAction;

        /// <summary>
        /// Returns an empty string without acting when netw is missing, the command has no
        /// ActionCommand, or a named Source file does not exist; otherwise it blocks until the
        /// action and any end condition finish.
        /// </summary>
        public string PerformAction(string ActionContent)
        {
            if (netw == null) 
            {
                MessageBox.Show("netw is not set for UniExpComponents.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                return "";
            }

            Result = "";
            // -1 means no mark; only non-negative ActionMark values are sent.
            int ActionMark = -1;

            MyTools.GetPairs(ActionParams, ActionContent); //Fill the ActionParams with pairs (Parameter:Value) of source command

            if (!ActionParams.ContainsKey("ActionCommand"))
            {
                return "";
            }

            ////Do not start the action if the specified source not found, so that reproducibility could be better ensured.
            if (ActionParams.ContainsKey("Source") && !File.Exists(ActionParams["Source"]) && ActionParams["ActionCommand"] != "RunProgram")
            {//exclude application cases because it may require a program (in that case, the source is set as the program name, which requires further improvement)
                MessageBox.Show("Action not started because the specified source file " + ActionParams["Source"] + " is not found","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                return "";
            }

            //The initial condition could be for checking the prerequiste of the action
            if (ActionParams.ContainsKey("StartCondition"))
            {
                // Runs before the start time is taken, so the wait is not counted in the logged
                // duration.
                WaitForCondition(ActionParams["StartCondition"]);
            }

            DateTime ActionStartTime = DateTime.Now;
            string LogString = ActionStartTime.ToString(DateTimeFormat) + " " + netw.LocalClientName + " started action: " + ActionContent;
            netw.SendMessage("[FOR_MASTER][Master]ShowStatusAndWriteLog#" + LogString);

            if (ActionParams.ContainsKey("StartSetting"))
            {
                // StartSetting is passed unchanged as the payload of a SetVariable message to all
                // clients.
                netw.SendMessage("[FOR_ALL][]SetVariable#" + ActionParams["StartSetting"]);
            }

            if (ActionParams.ContainsKey("ActionMark"))
            {
                // Convert.ToInt32 throws on a non-integer such as "2.5".
                ActionMark = Convert.ToInt32(ActionParams["ActionMark"]);
            }

            if (ActionMark >= 0 && netw != null)
            {
                // The same mark is sent again after the action, so the two marks bracket it.
                netw.SendMessage("[MASTER_EVENT][Instrument]SetMark#Mark:"+ActionMark.ToString());
            }

            //Perform the action by recognizing the action command
            switch (ActionParams["ActionCommand"])
            {		   
                case "Delay":
                    if (ActionParams.ContainsKey("Duration"))
                    {
                        // "1.5" sleeps 1500 ms; without Duration nothing happens and Result stays
                        // empty.
                        Thread.Sleep((int)(Convert.ToDouble(ActionParams["Duration"], CultureInfo.InvariantCulture) * 1000));
                        Result = "Delayed by " + ActionParams["Duration"];
                    }
                    break;
                case "LaunchQuestionnaire":
                    if (!ActionParams.ContainsKey("Source"))
                    {
                        MessageBox.Show("Source should be specified for LaunchQuestionnaire command", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
                    }
                    Result=LaunchQuestionnaire(ActionParams["Source"]);
                    break;
                case "GetInput":
                    if (!ActionParams.ContainsKey("Source"))
                    {
                        MessageBox.Show("Source should be specified for GetInput command", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    Result=GetInput(ActionParams["Source"]);
                    break;
                case "DisplayAuditoryMessage":
                    if (!ActionParams.ContainsKey("Source"))
                    {
                        MessageBox.Show("Source should be specified for DisplayAuditoryMessage command", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
                    }
                    // A new form per call; ShowDialog blocks until it closes, and its closing
                    // reasons become this action's Result.
                    EventAuditoryForm = new AuditoryForm();
                    EventAuditoryForm.GlobalVariables = GlobalVariables;
                    EventAuditoryForm.ActionParams = ActionParams;
                    EventAuditoryForm.ShowDialog();
                    Result = EventAuditoryForm.Result;
                    break;
                case "SetCountdown":
                case "SetTimePressure":
                    // Cleared before the form opens and set to its Result afterwards, so a later
                    // StartCondition or EndCondition can wait on TimerEnded.
                    GlobalVariables["TimerEnded"] = "";
                    EventActionForm = new CommonActionForm();
                    EventActionForm.GlobalVariables=GlobalVariables;
                    EventActionForm.ActionParams = ActionParams;
                    EventActionForm.ShowDialog();
                    Result = EventActionForm.Result;
                    GlobalVariables["TimerEnded"] = Result;
                    break;
                case "DisplayTextMessage":
                    // Needs no Source, unlike the picture, audio and video commands below.
                    PerformCommonAction();
                    break;
                case "ShowPicture":
                    if (!ActionParams.ContainsKey("Source"))
                    {
                        MessageBox.Show("Source should be specified for ShowPicture command", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
                    }
                    PerformCommonAction();
                    break;
                case "PlayAudio":
                    if (!ActionParams.ContainsKey("Source"))
                    {
                        MessageBox.Show("Source should be specified for PlayAudio command", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
                    }
                    PerformCommonAction();
                    break;
                case "PlayVideo":
                    if (!ActionParams.ContainsKey("Source"))
                    {
                        MessageBox.Show("Source should be specified for PlayVideo command", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
                    }
                    PerformCommonAction();
                    break;
                case "RunProgram":
                    if (!ActionParams.ContainsKey("Source"))
                    {
                        MessageBox.Show("Source should be specified for RunProgram command", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
						break;
                    }
                    // Only this branch splits Source into a program name and arguments; the other
                    // passes the whole string as the file name.
                    if (ActionParams.ContainsKey("WaitForExit") && ActionParams["WaitForExit"] == "Yes")
                    {
                        try
                        {
                            string ExeName = ActionParams["Source"];
                            // Collapsing spaces lets the first "exe " split name from arguments.
                            // For example, "tool.exe   -a b" gives ExeName "tool.exe" and
                            // Arguments "-a b"; the name is everything up to that "exe", even when
                            // the arguments' text also occurs in the path. The match is
                            // case-sensitive, so ".EXE " is not split.
                            while (ExeName.Contains("  ")) { ExeName = ExeName.Replace("  ", " "); } //Replace multiple spaces with single space
                            string Arguments = "";
                            if (ExeName.Contains("exe "))
                            {
                                Arguments = ExeName.Substring(ExeName.IndexOf("exe ") + "exe ".Length);
                                ExeName = ExeName.Substring(0, ExeName.IndexOf("exe ") + "exe".Length);
                            }
                            ExeName = ExeName.Trim();

                            Process ExeProcess = null;
                            try
                            {
                                if (Arguments == "")
                                { ExeProcess = Process.Start(ExeName); }
                                else
                                { ExeProcess = Process.Start(ExeName, Arguments); }
                            }
                            catch (System.ComponentModel.Win32Exception e)
                            {
                                MessageBox.Show(e.Message + ": " + ActionParams["Source"],"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                            }

                            // Process.Start can return null when no new process is started, and
                            // then there is nothing to wait for.
                            if (ExeProcess != null)
                            {                               
                                // Blocks the action until the program exits, so the end condition
                                // and finish log follow its exit.
                                ExeProcess.WaitForExit();
                                ExeProcess.Dispose();
                            }
                        }
                        catch (ArgumentException e)
                        {
                            MessageBox.Show(e.Message,"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);	
                        }
                    }
                    else
                    {
                        try
                        {
                            // The action finishes right after the start; disposing the handle
                            // releases it but does not stop the program.
                            Process ExeProcess = Process.Start(ActionParams["Source"]);
                            if (ExeProcess != null)
                                ExeProcess.Dispose();
                        }
                        catch (System.ComponentModel.Win32Exception e)
                        {
                            MessageBox.Show(e.Message + ": " + ActionParams["Source"],"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);	
                        }
                    }
                    break;
                default://for external command processing, mainly for compability
                    if (ExternalProcessing != null) 
                    {
                        // Result is not set here, so it stays empty unless the handler sets it.
                        ExternalProcessing(ActionContent); 		
                    }
                    break;
            }

            if (ActionMark >= 0 && netw != null)
            {
                netw.SendMessage("[MASTER_EVENT][Instrument]SetMark#Mark:" + ActionMark.ToString());
            }

            if (ActionParams["ActionCommand"] != "SetCountdown" && ActionParams["ActionCommand"] != "SetTimePressure")
            {//exclude countdown and time pressure can be used together with EndCondition
                //The Optional ending condition could be for preventing accidental skipping
                if (ActionParams.ContainsKey("EndCondition"))
                {
                    WaitForCondition(ActionParams["EndCondition"]);
                }
            }

            if (ActionParams.ContainsKey("EndSetting") && netw!=null)
            {
                // Sent only after the end condition is met, so it follows the action's full end.
                netw.SendMessage("[FOR_ALL][]SetVariable#" + ActionParams["EndSetting"]);
            }

            DateTime ActionEndTime = DateTime.Now;
            // Result is included in the finish status line, so the master sees what the action
            // produced.
            LogString = ActionEndTime.ToString(DateTimeFormat) + " " + netw.LocalClientName + " finished action [Result#" + Result + "]: " + ActionContent;
            netw.SendMessage("[FOR_MASTER][Master]ShowStatusAndWriteLog#" + LogString);

            //The currently general log requirement: ActionTime<tab>ParticipantID<tab>SessionID<tab>ConditionID<tab>TrialID<tab>ActionID<tab>ActionStartTime<tab>ActionEndTime<tab>ActionDuration
            string ActionLogInfo = "<ActionTime>" + DateTime.Now.ToString() + "\t";
            // The summary always has nine tab-separated fields; a missing ID leaves its field
            // empty but keeps its tab. Its times use DateTime.ToString() with the current culture,
            // not DateTimeFormat.
            if (GlobalVariables.ContainsKey("ParticipantID"))
            { ActionLogInfo = ActionLogInfo + GlobalVariables["ParticipantID"]; }
            ActionLogInfo = ActionLogInfo + "\t";
            if (GlobalVariables.ContainsKey("SessionID"))
            { ActionLogInfo = ActionLogInfo + GlobalVariables["SessionID"]; }
            ActionLogInfo = ActionLogInfo + "\t";
            if (GlobalVariables.ContainsKey("ConditionID"))
            { ActionLogInfo = ActionLogInfo + GlobalVariables["ConditionID"]; }
            ActionLogInfo = ActionLogInfo + "\t";
            if (GlobalVariables.ContainsKey("TrialID"))
            { ActionLogInfo = ActionLogInfo + GlobalVariables["TrialID"]; }
            ActionLogInfo = ActionLogInfo + "\t";
            if (ActionParams.ContainsKey("ActionID"))
            { ActionLogInfo = ActionLogInfo + ActionParams["ActionID"]; }
            // The duration is truncated to whole milliseconds: 1234.9 ms is logged as 1234.
            ActionLogInfo = ActionLogInfo + "\t" + ActionStartTime.ToString() + "\t" + ActionEndTime.ToString()
                                                 + "\t" + ((long)(ActionEndTime - ActionStartTime).TotalMilliseconds).ToString();
            netw.SendMessage("[FOR_MASTER][Master]WriteLog#" + ActionLogInfo);

            return Result;
        }

        /// <summary>
        /// Shows CommonActionForm modally with the shared dictionaries and keeps its Result; used
        /// for the text, picture, audio and video commands.
        /// </summary>
        public void PerformCommonAction()
        {
            EventActionForm = new CommonActionForm();
            EventActionForm.GlobalVariables = GlobalVariables;
            EventActionForm.ActionParams = ActionParams;
            EventActionForm.ShowDialog();
            Result = EventActionForm.Result;            
        }

        /// <summary>
        /// Blocks until each pair in ConditionContent holds, checking pairs one after another, so
        /// an earlier pair is not rechecked while a later one is awaited. WaitForTime sleeps the
        /// given seconds; any other key is compared with GlobalVariables, polling every 100 ms.
        /// </summary>
        public void WaitForCondition(string ConditionContent)
        {
            // Text without ':' holds no pair, so there is nothing to wait for.
            if (!ConditionContent.Contains(":"))
            {
                return;
            }

            Dictionary<string, string> ConditionParams = new Dictionary<string, string>();
            MyTools.GetPairs(ConditionParams, ConditionContent); // In the content, pairs of (Parameter:Value) are separated by , or ;

            foreach (string key in ConditionParams.Keys)
            {
                if (key == "WaitForTime")
                {
                    Thread.Sleep((int)(Convert.ToDouble(ConditionParams[key], CultureInfo.InvariantCulture) * 1000));
                    continue;
                }

                // Only this wait, for the key to appear, returns early on StopAll.
                while (!GlobalVariables.ContainsKey(key)) //note that the GlobalVariables should be made so that it will always contain the variable since the first start of the client
                {
                    Thread.Sleep(100);
                    if (GlobalVariables.ContainsKey("StopAll") && GlobalVariables["StopAll"] == "Yes")
                    {
                        return;
                    }
                }

                string cmpValue = ConditionParams[key];
                // An empty value makes Substring throw, so each condition value needs at least one
                // character.
                string flag = ConditionParams[key].Substring(0, 1);

                switch (flag)
                {
                    case "<":
                        cmpValue = cmpValue.Substring(1);
                        // "<5" waits until the variable parses below 5; both sides use the
                        // invariant culture, and a non-number throws FormatException.
                        while (Convert.ToDouble(GlobalVariables[key], CultureInfo.InvariantCulture) >= Convert.ToDouble(cmpValue, CultureInfo.InvariantCulture)) // the ">" "<" can be used only for a number
                        { Thread.Sleep(100); }
                        break;
                    case ">":
                        cmpValue = cmpValue.Substring(1);
                        while (Convert.ToDouble(GlobalVariables[key], CultureInfo.InvariantCulture) <= Convert.ToDouble(cmpValue, CultureInfo.InvariantCulture)) // the ">" "<" can be used only for a number
                        { Thread.Sleep(100); }
                        break;
                    default://must add "=" or don't add at all
                        // A leading '=' is optional: "=Yes" and "Yes" both wait for the exact,
                        // case-sensitive text Yes.
                        if (ConditionParams[key].IndexOf("=") == 0)
                        {
                            cmpValue = ConditionParams[key].Substring(1);
                        }
                        while (GlobalVariables[key] != cmpValue) // not a number
                        { Thread.Sleep(100); }
                        break;
                }
            }
        }

        /// <summary>
        /// Reads the questionnaire file, logs a header line for its results, then runs it through
        /// the overload below.
        /// </summary>
        public string LaunchQuestionnaire(string QuestionnaireFileName)
        {        
            UniExpQuestionnaire.UniExpQuestionnaire NewQuestionnaire = new UniExpQuestionnaire.UniExpQuestionnaire();
            NewQuestionnaire.ReadQuestionnaire(QuestionnaireFileName);

            string LogHead = "DateTime\tParticipantID\tSessionID\tConditionID\tTrialID\tActionID\t"; //used when instantiating one
            // For VariableNames "Q1,Q2" the header ends with "Q1\tQ2\tScore"; without them it ends
            // with a single Result column.
            if (!string.IsNullOrEmpty(NewQuestionnaire.VariableNames))
            { LogHead = LogHead + NewQuestionnaire.VariableNames.Replace(",", "\t") + "\tScore"; }
            else
            { LogHead += "Result"; }
            netw.SendMessage("[FOR_MASTER][Master]WriteLog#<" + NewQuestionnaire.Name + ">Init:" + LogHead);

            return LaunchQuestionnaire(NewQuestionnaire);
        }

        /// <summary>
        /// Logs the form's Result under the questionnaire's name with a timestamp, but returns its
        /// Answer.
        /// </summary>
        public string LaunchQuestionnaire(UniExpQuestionnaire.UniExpQuestionnaire q)
        {          
            QuestionnaireForm qf = new QuestionnaireForm(q);
            RunQuestionnaire(qf);
            netw.SendMessage("[FOR_MASTER][Master]WriteLog#<" + q.Name + ">" + DateTime.Now.ToString(DateTimeFormat) + "\t" + qf.Result);

            return qf.Answer;
        }

        /// <summary>
        /// Unlike LaunchQuestionnaire, it writes no header and broadcasts the answer text unchanged
        /// as the payload of a SetVariable message to all clients.
        /// </summary>
        public string GetInput(string QuestionnaireFileName)
        {
            UniExpQuestionnaire.UniExpQuestionnaire NewQuestionnaire = new UniExpQuestionnaire.UniExpQuestionnaire();
            NewQuestionnaire.ReadQuestionnaire(QuestionnaireFileName);

            QuestionnaireForm qf = new QuestionnaireForm(NewQuestionnaire);
            RunQuestionnaire(qf);

            netw.SendMessage("[FOR_MASTER][Master]WriteLog#GetInput(" + NewQuestionnaire.Name + "):" + qf.Answer);
            netw.SendMessage("[FOR_ALL][]SetVariable#" + qf.Answer);

            return qf.Answer;
        }

        /// <summary>
        /// Shares the current dictionaries with the form, copies optional layout values from
        /// ActionParams, then shows it modally; the integer values go through Convert.ToInt32 and
        /// throw on text such as "1.5".
        /// </summary>
        public void RunQuestionnaire(QuestionnaireForm qf)
        {
            qf.GlobalVariables = GlobalVariables;
            qf.ActionParams = ActionParams;

            //set the default properties of questionnaire form, could be overwritten by the specification of the questionnaire file
            if (ActionParams.ContainsKey("FontName"))
            { qf.FontName = ActionParams["FontName"]; }
            if (ActionParams.ContainsKey("FontSize"))
            { qf.FontSize = Convert.ToInt32(ActionParams["FontSize"]); }
            if (ActionParams.ContainsKey("LayoutWidth"))
            { qf.LayoutWidth = Convert.ToInt32(ActionParams["LayoutWidth"]); }
            if (ActionParams.ContainsKey("LeftMargin"))
            { qf.LeftMargin = Convert.ToInt32(ActionParams["LeftMargin"]); }
            if (ActionParams.ContainsKey("RightMargin"))
            { qf.RightMargin = Convert.ToInt32(ActionParams["RightMargin"]); }
            if (ActionParams.ContainsKey("LineSpacing"))
            { qf.LineSpacing = Convert.ToInt32(ActionParams["LineSpacing"]); }

            qf.ShowDialog();
        }
    }   
}
