/*
 * Runs an experiment session as a step machine that can pause and resume. ProcessSession(int)
 * calls ProcessSession() again while it returns 1. Those calls run the session's own actions
 * first. Then, for each condition slot and each trial, they run the before, main and after actions
 * and write a trial log line. ProcessActions sends each action as text through netw, after
 * SubstituteVar fills "{name}" from GlobalVariables and "(name)" from Experiment.RelatedPairs.
 * Actions flagged WaitForExit are tracked in ActionStatus: the run stops until SetActionFinished
 * has seen every tracked ID, then it resumes at SectionToPerform.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using UniExpCommon;
using System.Xml.Serialization;
using UniExpTools;

namespace UniExpProcess
{
    /// <summary>
    /// Experiment, GlobalVariables and CurrentSession are not created here and must be assigned
    /// before PerformSettings or ProcessSession runs. With netw left null, the whole sequence still
    /// runs and logs, but no messages are sent.
    /// </summary>
    public class UniExpProcess
    {
        public int ProcessControl = 0;

        // Experimental Setting Information //
        public UniExpExperiment Experiment;
        /// <summary>
        /// Set by StartSession or MoveToNextSession; ProcessSession(int) reads it without a null
        /// check.
        /// </summary>
        public UniExpSession CurrentSession;
        /// <summary>
        /// Null while the session's own actions run, since section 0 sets it so. ProcessActions
        /// then leaves the condition and trial fields out of the action text.
        /// </summary>
        public UniExpCondition CurrentCondition = null;
        /// <summary>
        /// 1-based number of the trial in progress (j + 1). It is sent as TrialID and as the trial
        /// mark, and appears in each action's TrialNum field.
        /// </summary>
        public int CurrentTrial = 0;

        //// Tools ////
        public UniExpTools.UniExpTools MyTools = new UniExpTools.UniExpTools();

        //// Message Exchange ////
        public UniExpCommon.UniExpNetwork netw = null;

        //// TEST ////
        public bool IfTrace = true;
        /// <summary>
        /// Grows while IfTrace is set and is never cleared here. Each re-entry into the condition
        /// loop appends another "Condition:i;Trial:j;" pair, so the same pair appears once for
        /// every step that re-enters the trial.
        /// </summary>
        public string TraceText = "";
        /// <summary>
        /// Next condition slot and trial. Both are kept across ProcessSession calls, so a resume
        /// after waiting restarts both loops where they stopped.
        /// </summary>
        private int iCurrentCondition = 0;
        private int iCurrentTrial = 0;
        /// <summary>
        /// Slot and trial whose IDs were last sent; -1 forces the next one to send them. A resume
        /// that lands on the same slot and trial finds them equal, so it does not resend IDs,
        /// settings or marks.
        /// </summary>
        private int iPreviousCondition = 0;
        private int iPreviousTrial = 0;

        // Controore indication like local variables
        public Dictionary<string, string> GlobalVariables;

        //// Format ////
        public string DateTimeFormat = "yyyy-MM-dd HH:mm:ss:ffffff";

        //// Action Status ////
        public List<UniExpActionStatus> ActionStatus = new List<UniExpActionStatus>();

        //// External Method ////
        public delegate void ExternalShowStatus(string StatusTxt);
        public delegate void ExternalUpdateCondition();
        public delegate void ExternalWriteLog(string LogTxt);

        /// <summary>
        /// Invoked without a null check for every trial log line and every release event, so it
        /// must be assigned before a session runs.
        /// </summary>
        public ExternalWriteLog WriteLog;
        /// <summary>
        /// Called only for release-event actions, also without a null check.
        /// </summary>
        public ExternalShowStatus ShowStatus;
        /// <summary>
        /// Called on every entry into the condition loop, including each re-entry of the same slot
        /// during one trial, so a handler sees repeated calls for one condition.
        /// </summary>
        public ExternalUpdateCondition UpdateCondition;
        //// ////

        public void PerformSettings(ref string SettingText)
        {

            // Null or empty text does nothing. SettingText is passed by ref, so the caller's
            // stored text keeps the substituted form after the first run. The text is then handed
            // to MyTools.GetVariables with GlobalVariables and broadcast.
            if (!string.IsNullOrEmpty(SettingText))
            {
                /// Substitute the variables
                SubstituteVar(ref SettingText);

                // Store variables
                MyTools.GetVariables(GlobalVariables, SettingText);
               
                // Pass correct character #_#
                if (netw != null)
                {
                    // The substituted text follows "SetVariable#" verbatim.
                    netw.SendMessage("[FOR_ALL][]SetVariable#" + SettingText);
                }
            }
        }

        /// <summary>
        /// Index of the next session MoveToNextSession hands out; StartSession neither reads nor
        /// changes it.
        /// </summary>
        private int iSession = 0;
        /// <summary>
        /// Selects a session by zero-based index. An index outside 0..Count-1 returns false and
        /// leaves CurrentSession unchanged. Nothing is processed until ProcessSession(0) is called.
        /// </summary>
        public bool StartSession(int SessionIndex)
        {
            if ((SessionIndex < 0) || (SessionIndex >= Experiment.Sessions.Count))
                return false;
            CurrentSession = Experiment.Sessions[SessionIndex];
           
            return true;
        }

        /// <summary>
        /// Walks Experiment.Sessions in order. With three sessions, the first three calls set
        /// sessions 0, 1 and 2 and return true, and every later call returns false, since nothing
        /// here resets iSession.
        /// </summary>
        public bool MoveToNextSession()
        {
            if ((Experiment.Sessions == null) || (Experiment.Sessions.Count <= 0))
                return false;
            if (iSession == Experiment.Sessions.Count)
            {
                return false;
            }
            else
            {
                CurrentSession = Experiment.Sessions[iSession];
                iSession++;
            }
            
            return true;
        }              
       
        /// <summary>
        /// TargetSection 0 starts a session; SetActionFinished passes SectionToPerform to resume.
        /// ActionStatus is cleared first so the wait check in ProcessSession() passes. The loop
        /// repeats while a step returns 1 (it just sent actions) and stops on 0 (waiting, or the
        /// session is over). SessionElapsedTime is zeroed on every call, resumes included.
        /// </summary>
        public int ProcessSession(int TargetSection)
        {
            CurrentSession.SessionElapsedTime = 0;
            SectionToPerform = TargetSection;
            ActionStatus.Clear();
            do
            {
            } while (ProcessSession() == 1);
            // Always 1, whether the run paused or ended.
            return 1;
        }
        
        /// <summary>
        /// Step state: 0 session start, 1 trial start and before actions, 2 main condition actions,
        /// 3 after actions, 4 trial log and advance. Each step sets the next value before sending
        /// anything, so a resume goes on with the following step.
        /// </summary>
        private int SectionToPerform = 0;
        /// <summary>
        /// Set by SetActionFinished once every tracked action has reported; cleared whenever a new
        /// batch of actions is sent.
        /// </summary>
        public bool IfActionsFinished = false;

        /// <summary>
        /// Performs one step and returns 1 right after sending actions. When a step has nothing to
        /// send, it recurses straight into the next step. Returns 0 while tracked actions are
        /// pending and once all slots are done.
        /// </summary>
        public int ProcessSession()
        {
            // Check
            if (IfActionsFinished == false && ActionStatus.Count != 0)
            {
                // Some WaitForExit action from the last batch has not yet been reported through
                // SetActionFinished.
                return 0;
            }
          
            if (SectionToPerform == 0)    /// Session
            {
                // Record Trace
                if (IfTrace)
                {
                    TraceText += "Session;";
                }

                // The condition loop restarts at slot 0, trial 0; the -1 values force the first
                // slot and trial to send their IDs.
                SectionToPerform = 1;
                CurrentCondition = null;
                iCurrentCondition = 0;
                iCurrentTrial = 0;
                iPreviousCondition = -1;
                iPreviousTrial = -1;

                // Reset and Set SessionID
                if (netw != null)
                {
                    netw.SendMessage("[MASTER_EVENT][]ResetVariable#FROM:SessionID");
                }
                if (netw != null)
                {
                    netw.SendMessage("[MASTER_EVENT][]SetVariable#SessionID:" + CurrentSession.ID);
                }
                GlobalVariables["SessionID"] = CurrentSession.ID;
                
                // Set up Settings
                PerformSettings(ref CurrentSession.SettingText);

                // Perform Session actions
                if (CurrentSession.Actions.Count != 0)
                {
                    IfActionsFinished = false;
                    ActionStatus.Clear();
                    // ProcessActions returns 1, so the driver loop calls again and either waits or
                    // moves on to section 1.
                    return ProcessActions(CurrentSession.Actions, "Self");
                }
                else
                {
                    // No session actions: go straight into the condition loop in this same call.
                    return ProcessSession();
                }
            }
            else   //// Condition
            {
                /// Condition sequence
                for (int i = iCurrentCondition; i < CurrentSession.Conditions.Count;i++ )
                {
                    if (IfTrace)
                    {
                        TraceText += "Condition:" + i.ToString() + ";";
                    }

                    // ParticipantExpSequence holds 1-based condition numbers per slot, split from
                    // the participant's ExpSequence: "3,1,2" runs condition 3 first. Only the upper
                    // bound is checked, so a 0 gives a bad index.
                    if (Experiment.ParticipantExpSequence != null && Experiment.ParticipantExpSequence.Length > i && Convert.ToInt32(Experiment.ParticipantExpSequence[i]) <= CurrentSession.Conditions.Count)
                    {
                        // With entries "3", "1", "2", slot 0 uses Conditions[2]. A slot past the
                        // array's length, or an entry above the condition count, falls back to
                        // Conditions[i].
                        CurrentCondition = CurrentSession.Conditions[Convert.ToInt32(Experiment.ParticipantExpSequence[i]) - 1];
                    }
                    else
                    {
                        CurrentCondition = CurrentSession.Conditions[i];
                    }

                    // New GUI
                    UpdateCondition();

                    //// Reset and Set ConditionID - Condition ////
                    if (iCurrentCondition != iPreviousCondition)
                    {
                        // Runs only when a slot is first entered, not on resumes within it. The
                        // ConditionID reset, the settings and the condition mark therefore go out
                        // once per slot.
                        if (netw != null)
                        {
                            netw.SendMessage("[MASTER_EVENT][]ResetVariable#FROM:ConditionID");
                        }
                        if (netw != null)
                        {
                            netw.SendMessage("[MASTER_EVENT][]SetVariable#ConditionID:" + CurrentCondition.ID);
                        }
                        GlobalVariables["ConditionID"] = CurrentCondition.ID;

                        // Set up settings
                        PerformSettings(ref CurrentCondition.SettingText);

                        // 1st Mark Setting - Condition
                        if (CurrentCondition.Mark >= 0)
                        {
                            // The default Mark of -1 sends no condition mark.
                            if (netw != null)
                            {
                                netw.SendMessage("[MASTER_EVENT][Instrument]SetMark#Mark:" + CurrentCondition.Mark.ToString());
                            }
                        }
                    }
                    // Recording the slot here makes later re-entries of it skip the block above.
                    iPreviousCondition = iCurrentCondition;

                    //// Trial Sequence ////
                    for (int j = iCurrentTrial; j < CurrentCondition.TrialNum; j++)
                    {
                        // TrialNum of 0 or less runs no trials, though the condition's ID and
                        // settings were still sent above.
                        if (IfTrace)
                        {
                            TraceText += "Trial:" + j.ToString() + ";";
                        }

                        CurrentTrial = j + 1;

                        //// Reset TrialID ////
                        if (iCurrentTrial != iPreviousTrial)
                        {
                            // Sent once per trial; the trial number doubles as the instrument
                            // mark, so trial 3 sends mark 3.
                            GlobalVariables["TrialID"] = CurrentTrial.ToString();
                            if (netw != null)
                            {
                                netw.SendMessage("[MASTER_EVENT][]SetVariable#TrialID:" + CurrentTrial.ToString());
                                netw.SendMessage("[MASTER_EVENT][Instrument]SetMark#Mark:" + CurrentTrial.ToString());
                            }
                        }
                        iPreviousTrial = iCurrentTrial;

                        //// Actions (Before) - Condition ////
                        /// Procedure BeforeAction //
                        if (SectionToPerform == 1)
                        {
                            // A trial starts here, so StartTimes gains exactly one entry per
                            // trial.
                            CurrentSession.TrialElapsedTime = 0;

                            // Record the start time of the condition
                            CurrentCondition.StartTimes.Add(DateTime.Now);
                            
                            // Advanced before sending, so the resume after the before actions goes
                            // to the main actions.
                            SectionToPerform = 2;
                            if (CurrentSession.BeforeActions.Count != 0)
                            {
                                if (IfTrace)
                                {
                                    TraceText += "Before;";
                                }

                                IfActionsFinished = false;
                                ActionStatus.Clear();
                                int OutputInt = ProcessActions(CurrentSession.BeforeActions, "BeforeAction");
                                
                                // The end time is added here only when this is the trial's last
                                // step that sends anything. It is taken right after sending, not
                                // when the actions report back.
                                if (CurrentCondition.Actions.Count == 0 && CurrentSession.AfterActions.Count == 0)
                                {
                                    //// Update the time of the end of the condition - No Actions within Condition ////
                                    CurrentCondition.EndTimes.Add(DateTime.Now);
                                }
                                
                                return OutputInt;
                            }
                            else
                            {
                                // Nothing to send: recurse to run the main-actions step at once.
                                return ProcessSession();
                            }
                        }

                        //// Actions (Main) - Condition ////
                        /// Procedure Self //
                        if (SectionToPerform == 2)
                        {
                            SectionToPerform = 3;
                            if (CurrentCondition.Actions.Count != 0)
                            {
                                if (IfTrace)
                                {
                                    TraceText += "Self;";
                                }

                                IfActionsFinished = false;
                                ActionStatus.Clear();
                                int OutputInt = ProcessActions(CurrentCondition.Actions, "Self");
                                
                                // No after actions follow, so this step takes the trial's end
                                // time.
                                if (CurrentSession.AfterActions.Count == 0)
                                {
                                    //// Update the time of the end of the condition - No Post-Condition Actions ////
                                    CurrentCondition.EndTimes.Add(DateTime.Now);
                                }
                                
                                return OutputInt;
                            }
                            else
                            {
                                // Nothing to send: recurse into the after-actions step.
                                return ProcessSession();
                            }
                        }

                        //// Actions (After) - Condition ////
                        /// Procedure AfterAction //
                        if (SectionToPerform == 3)
                        {
                            SectionToPerform = 4;
                            if (CurrentSession.AfterActions.Count != 0)
                            {
                                if (IfTrace)
                                {
                                    TraceText += "After;";
                                }
                                IfActionsFinished = false;
                                ActionStatus.Clear();
                                int OutputInt = ProcessActions(CurrentSession.AfterActions, "AfterAction");
                                
                                //// Update the time of the end of the condition - Post-Condition Actions Exist ////
                                // Every trial adds one end time: the last step that sends
                                // actions takes it, or the after step when none sends any.
                                CurrentCondition.EndTimes.Add(DateTime.Now);

                                return OutputInt;
                            }
                            else
                            {
                                // With no actions at all in the trial, no step above took its end
                                // time, so it is taken here.
                                if (CurrentSession.BeforeActions.Count == 0 && CurrentCondition.Actions.Count == 0)
                                {
                                    CurrentCondition.EndTimes.Add(DateTime.Now);
                                }
                                // Recurses into the logging step within this same call.
                                return ProcessSession();
                            }
                        }
                        /// Procedure 4 ////

                        if (netw != null)
                        {
                            netw.SendMessage("[MASTER_EVENT][]ResetVariable#FROM:TrialNum");
                        }

                        // Tab-separated line after "<TrialTime>": now, participant, session,
                        // condition, trial number, start, end, and whole milliseconds between
                        // start and end (1.2509 s gives 1250). StartTimes[j] and EndTimes[j] are
                        // read by trial index, so both lists must start empty for this run of the
                        // condition.
                        string trialTxt = "<TrialTime>" + DateTime.Now.ToString() + "\t" + Experiment.ParticipantID + "\t" + CurrentSession.ID + "\t" + CurrentCondition.ID + "\t" + CurrentTrial.ToString() + "\t" + CurrentCondition.StartTimes[j].ToString() + "\t" + CurrentCondition.EndTimes[j].ToString() + "\t" + ((long)(CurrentCondition.EndTimes[j] - CurrentCondition.StartTimes[j]).TotalMilliseconds).ToString();
                        WriteLog(trialTxt);

                        // Back to section 1 so the next trial starts with its before actions; j
                        // and iCurrentTrial advance together.
                        SectionToPerform = 1;
                        iCurrentTrial++;                        
                    }
                    // Slot done: the trial position resets, and the next slot is forced to send
                    // its condition and trial IDs.
                    iCurrentTrial = 0;
                    iPreviousTrial = -1;
                    iPreviousCondition = -1;
                    iCurrentCondition++;

                    ActionStatus.Clear();
                }
            }

            /// Summary ////
            IfActionsFinished = false;
            // All slots done. A further call finds iCurrentCondition at the end and also returns 0
            // without sending anything.
            ActionStatus.Clear();

            return 0;
        }

        /// <summary>
        /// Sends each action in list order without waiting for any of them. Indication becomes the
        /// ActionLocation field. The only return is 1, which callers take to mean actions were
        /// sent.
        /// </summary>
        public int ProcessActions(List<UniExpAction> Actions, string Indication)
        {         
            for (int i = 0; i < Actions.Count; i++)
            {
                UniExpAction TempAction = Actions[i];

                #region Release Condition
                ///// Release ////
                if (TempAction.Command.Contains("ReleaseEvent#"))
                {
                    #region Release Event
                    // Parse and then send corresponding message
                    string marker = "Content:";
                    // Release events are never sent as PerformAction and never tracked in
                    // ActionStatus. Everything after the first "Content:" is the whole message, so
                    // a command ending "Content:abc" sends "abc". Without that marker nothing is
                    // sent, but the action is still logged as finished.
                    if (TempAction.Command.IndexOf(marker) >= 0 && netw != null)
                    {
                        netw.SendMessage(TempAction.Command.Substring(TempAction.Command.IndexOf(marker) + marker.Length));
                    }

                    TempAction.EndTime = DateTime.Now;

                    // Without a network the text names no client.
                    string ActionTxt = TempAction.EndTime.ToString(DateTimeFormat) + " at " + (netw != null ? netw.LocalClientName : "") + "\tSession " + CurrentSession.ID + " Action " + TempAction.ID + "(" + TempAction.Name + ") is finished";
                    ShowStatus(ActionTxt);
                    WriteLog(ActionTxt);
                    #endregion
                }
                #endregion

                #region Allocate Settings
                else
                {
                    #region If wait for exit
                    // The entry is added before the message goes out. SetActionFinished only marks
                    // entries already in ActionStatus.
                    if (TempAction.WaitForExit)
                    {
                        UniExpActionStatus TempActionStatus = new UniExpActionStatus();
                        TempActionStatus.ID = TempAction.ID;
                        TempActionStatus.IfFinished = false;
                        ActionStatus.Add(TempActionStatus);
                    }
                    #endregion

                    #region Prepare the command text
                    string TempActionTxt;
                    // Session-level actions (CurrentCondition null) omit ConditionID, TrialNum and
                    // ActionLocation.
                    if (CurrentCondition != null)
                    {
                        TempActionTxt = "SessionID:" + CurrentSession.ID +
                                            ";ConditionID:" + CurrentCondition.ID +
                                            ";TrialNum:" + CurrentTrial.ToString() +
                                            ";ActionLocation:" + Indication +
                                            ";ActionID:" + TempAction.ID +
                                            ";ActionMark:" + TempAction.Mark.ToString() +
                                            ";ActionName:" + TempAction.Name +
                                            ";ActionCommand:" + TempAction.Command;
                    }
                    else
                    {
                        TempActionTxt = "SessionID:" + CurrentSession.ID +
                                            ";ActionID:" + TempAction.ID +
                                            ";ActionMark:" + TempAction.Mark.ToString() +
                                            ";ActionName:" + TempAction.Name +
                                            ";ActionCommand:" + TempAction.Command;
                    }

                    // Optional fields are appended only when non-empty. The fixed fields come
                    // first and the WaitForExit field always last.
                    if (!string.IsNullOrEmpty(TempAction.Description))
                    {
                        TempActionTxt = TempActionTxt +
                                        ";Description:" + TempAction.Description;
                    }
                    if (!string.IsNullOrEmpty(TempAction.StartCondition))
                    {
                        TempActionTxt = TempActionTxt +
                                      ";StartCondition:" + TempAction.StartCondition;
                    }
                    if (!string.IsNullOrEmpty(TempAction.EndCondition))
                    {
                        TempActionTxt = TempActionTxt +
                                      ";EndCondition:" + TempAction.EndCondition;
                    }
                    if (!string.IsNullOrEmpty(TempAction.StartSettingText))
                    {
                        TempActionTxt = TempActionTxt +
                                      ";StartSetting:" + TempAction.StartSettingText;
                    }
                    if (!string.IsNullOrEmpty(TempAction.EndSettingText))
                    {
                        TempActionTxt = TempActionTxt +
                                       ";EndSetting:" + TempAction.EndSettingText;
                    }
                    if (!string.IsNullOrEmpty(TempAction.ResponseType))
                    {
                        TempActionTxt = TempActionTxt +
                                        ";ResponseType:" + TempAction.ResponseType;
                    }
                    if (!string.IsNullOrEmpty(TempAction.ResponseTips))
                    {
                        TempActionTxt = TempActionTxt +
                                       ";ResponseTips:" + TempAction.ResponseTips;
                    }

                    if (TempAction.WaitForExit)
                    {
                        TempActionTxt = TempActionTxt +
                                        ";WaitForExit:Yes";
                    }
                    else
                    {
                        TempActionTxt = TempActionTxt +
                                       ";WaitForExit:No";
                    }

                    // Runs on the finished text, so placeholders in any field, the command
                    // included, are replaced. The text holds ';', so each key:value field is
                    // substituted on its own, and each field that held a placeholder also goes to
                    // MyTools.GetVariables.
                    SubstituteVar(ref TempActionTxt);
                    #endregion

                    #region Perform the action
                    if (netw != null)
                    {
                        // The second bracket carries the action's Performer.
                        netw.SendMessage("[MASTER_EVENT][" + TempAction.Performer + "]PerformAction#" + TempActionTxt);
                    }
                    #endregion                   
                }
                #endregion
            }
            return 1;
        }

        /// <summary>
        /// Resolves placeholders in place by recursion, one pair per pass, rightmost first. A name
        /// missing from its dictionary becomes the text "Unknown", so any parenthesised text
        /// without a matching RelatedPairs key is replaced too. Every '^' left at the end is
        /// removed.
        /// </summary>
        public void SubstituteVar(ref string Content)
        {
            #region If multiple actions
            // Only pieces containing '{' or '(' are substituted, left to right, and each is then
            // passed to MyTools.GetVariables. Other pieces, '^' included, stay as they are before
            // the pieces are rejoined with ';'.
            if (Content.Contains(";"))
            {
                string[] v = Content.Split(';');
                int i;
                for (i = 0; i < v.Length; i++)
                {
                    if (v[i].Contains("{") || v[i].Contains("("))
                    {
                        SubstituteVar(ref v[i]);
                        MyTools.GetVariables(GlobalVariables, v[i]);
                    }
                }
                Content = v[0];
                for (i = 1; i < v.Length; i++)
                {
                    Content = Content + ";" + v[i];
                }
                return;
            }
            #endregion

            #region Substitute "{...}"
            // Runs when the last '{' lies after the last '(' or there is no '('. A nested
            // "{Cond^{N}}" with N = "2" first becomes "{Cond^2}"; the next pass then looks up
            // "Cond2".
            if (Content.Contains("{"))
            {
                // find the last "{"
                if (!Content.Contains("(") || (Content.Contains("(") && Content.LastIndexOf("{") > Content.LastIndexOf("(")))
                {
                    int i = Content.LastIndexOf("{");
                    string VarContent = Content.Substring(i + 1);
                    if (VarContent.Contains("}") == false)
                    {
                        // An unmatched last '{' ends the whole method here, so no "(...)" or '^'
                        // handling happens for this text.
                        return;
                    }
                    int j = Content.IndexOf("}", i + 1);
                    string Var = Content.Substring(i + 1, j - i - 1);
                    if (Var.Contains("^"))
                    {
                        CombineVar(ref Var);
                    }

                    // Find the number behind "{"
                    if (GlobalVariables.ContainsKey(Var))
                    {
                        string Value = GlobalVariables[Var];
                        float NumVar = 1;
                        string NumF = "";

                        if (i != 0)
                        {
                            // A float right after the last ':' before the placeholder is a
                            // multiplier. With Size = "10", "Width:2{Size}" gives NumVar 2, i
                            // moves back to the '2', and the result is "Width:20". Once the prefix
                            // parses, it is consumed even if the value is not numeric.
                            NumF = Content.Substring(0, i);
                            // find the ":" before the number
                            if (NumF.Contains(":") && NumF.LastIndexOf(":") != (NumF.Length - 1))
                            {
                                NumF = NumF.Substring(NumF.LastIndexOf(":") + 1);
                                float tempValue = 0;
                                if (float.TryParse(NumF, out tempValue))
                                {
                                    NumVar = tempValue;
                                    // Modify Content
                                    i = Content.IndexOf(NumF + "{" + Var + "}");
                                }
                            }
                        }

                        // Deal with the unit
                        // If Value is a number - start
                        if (NumVar != 1 && (Value.Contains("{")) == false)
                        {
                            float tempValue = 0;
                            if (float.TryParse(Value, out tempValue))
                            {
                                // Formatting and parsing use the current culture.
                                Value = (NumVar * tempValue).ToString();
                            }
                        }
                        // If Value is a number - end

                        if (j != (Content.Length - 1))
                        {
                            // Replaces from i (the '{' or the multiplier start) through j; the
                            // else branch covers a placeholder that ends the text.
                            Content = Content.Substring(0, i) +
                                                        Value +
                                                        Content.Substring(j + 1);
                        }
                        else
                        {
                            Content = Content.Substring(0, i) +
                                                        Value;
                        }
                    }
                    else
                    {
                        // i was not moved for an unknown name, so a multiplier prefix is kept:
                        // "Width:2{Nope}" becomes "Width:2Unknown".
                        if (j != (Content.Length - 1))
                        {
                            Content = Content.Substring(0, i) +
                                                        "Unknown" +
                                                        Content.Substring(j + 1);
                        }
                        else
                        {
                            Content = Content = Content.Substring(0, i) +
                                                        "Unknown";
                        }
                    }

                    // Resolves remaining placeholders, including any that the inserted value
                    // brought in.
                    SubstituteVar(ref Content);
                }
            }
            #endregion

            #region Substitute "(...)"
            if (Content.Contains("("))
            {
                // Same scheme for the last '(' and its first ')', looked up in
                // Experiment.RelatedPairs, with no multiplier. Braces left to the left of the '('
                // are handled by the recursive call below.
                int i = Content.LastIndexOf("(");
                string VarContent = Content.Substring(i + 1);
                if (VarContent.Contains(")") == false)
                {
                    // An unmatched last '(' ends the method before the '^' step.
                    return;
                }
                int j = Content.IndexOf(")", i + 1);
                string Var = Content.Substring(i + 1, j - i - 1);
                if (Var.Contains("^"))
                {
                    CombineVar(ref Var);
                }
                if (Experiment.RelatedPairs.ContainsKey(Var))
                {
                    string Value = Experiment.RelatedPairs[Var];
                    if (j != (Content.Length - 1))
                    {
                        Content = Content.Substring(0, i) + Value +
                                                    Content.Substring(j + 1);
                    }
                    else
                    {
                        Content = Content.Substring(0, i) + Value;
                    }
                }
                else
                {
                    if (j != (Content.Length - 1))
                    {
                        Content = Content.Substring(0, i) +
                                                    "Unknown" +
                                                    Content.Substring(j + 1);
                    }
                    else
                    {
                        Content = Content = Content.Substring(0, i) +
                                                    "Unknown";
                    }
                }

                SubstituteVar(ref Content);
            }
            #endregion

            #region Combine variables
            // With A = "x" and B = "y", "{A}^{B}" becomes "x^y" and then "xy".
            if (Content.Contains("^"))
            {
                CombineVar(ref Content);
            }
            #endregion
        }


        /// <summary>
        /// Deletes each '^' from the right, keeping the text on both sides: "a^b^c" becomes "abc".
        /// </summary>
        public void CombineVar(ref string Content)
        {
            while (Content.Contains("^"))
            {
                int i = Content.LastIndexOf("^");
                string VarValue = Content.Substring(i + 1);
                Content = Content.Substring(0, i) + VarValue;
            }
        }

        /// <summary>
        /// Ignored when nothing is tracked or the batch already finished. Every entry with this ID
        /// is marked, so duplicate IDs finish together; an ID not in the list marks nothing.
        /// </summary>
        public void SetActionFinished(string FinishedID)
        {
            if (ActionStatus.Count == 0 || IfActionsFinished == true)
            {
                return;
            }
            int i = 0;
            for (i = 0; i < ActionStatus.Count; i++)
            {
                if (ActionStatus[i].ID == FinishedID)
                {
                    ActionStatus[i].IfFinished = true;
                }
            }
            // Breaks at the first unfinished entry, so i reaches Count only when all are finished.
            for (i = 0; i < ActionStatus.Count; i++)
            {
                if (ActionStatus[i].IfFinished == false)
                {
                    break;
                }
            }
            if (i == ActionStatus.Count)
            {
                if (IfTrace)
                {
                    TraceText += "Finish:" + FinishedID + ";";
                }
                IfActionsFinished = true;
                // Resumes the run inside this call, which returns only at the next wait or the end
                // of the session.
                ProcessSession(SectionToPerform);
            }
            else
            {
                IfActionsFinished = false;
            }
        }
    }

    /// <summary>
    /// One tracked WaitForExit action of the current batch; ID is compared to SetActionFinished's
    /// argument by string equality.
    /// </summary>
    public class UniExpActionStatus
    {
        public string ID = "";
        public bool IfFinished = false;
    }

    /// <summary>
    /// Actions run once at session start; BeforeActions and AfterActions run around every trial of
    /// every condition, and Conditions run in slot order unless reordered.
    /// </summary>
    public class UniExpSession
    {
        #region Session Information
        public string ID = "";
        public string Name = "";
        public int Mark = -1;
        public string Description = "";
        public string Performer = "";
        public int TimeLimit = 0;
        public double SessionElapsedTime = 0;
        public double TrialElapsedTime = 0;
        public bool Started = false;
        public bool Ended = false;
        public DateTime StartTime = new DateTime();
        public DateTime EndTime = new DateTime();

        /// <summary>
        /// PerformSettings overwrites this with its substituted form at session start.
        /// </summary>
        public string SettingText = "";
        public Dictionary<string, string> Settings = new Dictionary<string, string>();

        public List<UniExpAction> Actions = new List<UniExpAction>();
        public List<UniExpAction> BeforeActions = new List<UniExpAction>();
        public List<UniExpAction> AfterActions = new List<UniExpAction>();
        public List<UniExpCondition> Conditions = new List<UniExpCondition>();
        #endregion
    }

    public class UniExpCondition
    {
        #region Condition Information
        public string ID = "";
        public string Name = "";
        /// <summary>
        /// -1 means no mark is sent when the condition starts.
        /// </summary>
        public int Mark = -1;
        public string Description = "";
        public int TrialNum = 1;
        public int TimeLimitPerTrial = 0;

        public string SettingText = "";
        public Dictionary<string, string> Settings = new Dictionary<string, string>();

        public List<UniExpAction> Actions = new List<UniExpAction>();

        /// <summary>
        /// One entry each per trial; the trial log reads them by trial index.
        /// </summary>
        public List<DateTime> StartTimes = new List<DateTime>();
        public List<DateTime> EndTimes = new List<DateTime>();
        #endregion
    }

    public class UniExpAction
    {
        #region Action Information
        public string ID = "";
        public string Name = "";
        public int Mark = -1;
        public string Type = "";
        public string Description = "";
        /// <summary>
        /// Text containing "ReleaseEvent#" is handled as a release; any other command is sent in
        /// the ActionCommand field.
        /// </summary>
        public string Command = "";
        public string Performer = "";
        public string StartCondition = "";
        public string EndCondition = "";
        public string StartSettingText = "";
        public string EndSettingText = "";
        public string ResponseType = "";
        public string ResponseTips = "";
        /// <summary>
        /// When true, the run pauses after this action's batch until SetActionFinished reports this
        /// ID.
        /// </summary>
        public bool WaitForExit = false;

        // List of UniExp supported action type
        public List<string> Types = new List<string> { "SetTimePressure",
                                                                    "SetCountdown",
                                                                    "DisplayTextMessage",
                                                                    "DisplayAuditoryMessage",
                                                                    "ShowPicture",
                                                                    "PlayAudio",
                                                                    "PlayVideo",
                                                                    "RunProgram",
                                                                    "LaunchQuestionnaire"};

        public DateTime StartTime = new DateTime();
        public DateTime EndTime = new DateTime();
        #endregion
        /// <summary>
        /// The text before the first '#' becomes the type if it is listed in Types: "PlayAudio#x"
        /// gives "PlayAudio", while "Beep" or "Foo#x" gives "SimpleCommand". The result is also
        /// stored in Type.
        /// </summary>
        public string GetActionType()
        {
            if (Command.Contains("#"))
            {
                Type = Command.Substring(0, Command.IndexOf("#"));
                if (!Types.Contains(Type))
                {
                    Type = "SimpleCommand";
                }
            }
            else
            {
                Type = "SimpleCommand";
            }
            return Type;
        }
    }
}
