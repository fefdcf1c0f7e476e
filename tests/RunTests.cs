/*
 * Runs the master's run window against a listener registered as the participant and checks the
 * order of its messages. The test expects the session variable first, then one PerformAction at a
 * time, each held until a finished report names that action. CopyScript gives each run its own
 * folder so the logs counted by LogRows start empty. ProcessTests runs the process class directly,
 * with callbacks in place of a window or network.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using UniExpCommon;
using UniExpProcess;
using Xunit;

namespace UniExp.Tests
{
    /// <summary>
    /// The master's run window driving a script through the transceiver stand-in.
    /// </summary>
    [Collection("Transceiver")]
    public class RunTests
    {
        /// <summary>
        /// Copies a script from the test data into a folder of its own, so its logs start empty.
        /// </summary>
        public static string CopyScript(string Name)
        {
            // The "N" format gives 32 hex digits with no hyphens, so the folder name is unique.
            string Dir = Path.Combine(Path.GetTempPath(), "uniexp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            string FileName = Path.Combine(Dir, Name);
            File.Copy(UI.DataFile(Name), FileName);
            return FileName;
        }

        /// <summary>
        /// The first Start/Pause click starts the run, and StartSession then begins session 1; the
        /// method returns without waiting for any messages.
        /// </summary>
        public static ProcessChartForm StartRun(string ExpFileName)
        {
            ProcessChartForm Run = new ProcessChartForm();
            Run.ExpFileName = ExpFileName;
            Run.Show();
            Run.btn_Start_Pause.PerformClick();
            Run.btn_StartSession.PerformClick();
            return Run;
        }

        /// <summary>
        /// For "x/demo.exp.xml" and "TrialTime" this reads "x/demo.TrialTime.txt"; one line is
        /// taken off for the header, and a missing file counts 0.
        /// </summary>
        public static int LogRows(string ExpFileName, string SubLog)
        {
            string FileName = ExpFileName.Replace(".exp.xml", "." + SubLog + ".txt");
            return File.Exists(FileName) ? File.ReadAllLines(FileName).Length - 1 : 0;
        }

        /// <summary>
        /// Copies everything after "PerformAction#" in a received message into a finished report
        /// for the master. E.g. "...PerformAction#SessionID:1;ActionID:1.1;..." gives
        /// "...[Result#OK]: SessionID:1;ActionID:1.1;...".
        /// </summary>
        private static void ReportFinished(Listener Participant, string PerformMsg)
        {
            Participant.netw.SendMessage("[FOR_MASTER][Master]ShowStatusAndWriteLog#now Test finished action [Result#OK]: "
                + PerformMsg.Substring(PerformMsg.IndexOf("PerformAction#") + "PerformAction#".Length));
        }

        [Fact]
        public void SessionWaitsForEachFinishedReportThenGoesOn()
        {
            string ExpFileName = CopyScript("demo.exp.xml");
            using (Listener Participant = new Listener(9102))
            {
                Participant.Register("Participant", "NPP_PROCESS_DATA");
                ProcessChartForm Run = StartRun(ExpFileName);
                try
                {
                    Assert.NotNull(Participant.WaitFor("[MASTER_EVENT][]SetVariable#SessionID:1"));
                    string Welcome = Participant.WaitFor("[MASTER_EVENT][Participant]PerformAction#");
                    Assert.Contains("PerformAction#SessionID:1;ActionID:1.1;ActionMark:-1;ActionName:Welcome;ActionCommand:DisplayTextMessage#Text:Welcome;ResponseType:Button:OK;WaitForExit:Yes", Welcome);

                    // Nothing more is sent until the welcome action is reported finished.
                    Assert.Null(Participant.WaitFor("PerformAction#", 1000));
                    ReportFinished(Participant, Welcome);

                    // The demo's condition has two trials; each sends before action 1.2, then
                    // condition action 1.1.1, then after action 1.3 once 1.1.1 is reported.
                    for (int Trial = 1; Trial <= 2; Trial++)
                    {
                        Assert.NotNull(Participant.WaitFor("SetVariable#TrialID:" + Trial));
                        Assert.Contains("ActionLocation:BeforeAction;ActionID:1.2;", Participant.WaitFor("PerformAction#"));
                        string Hello = Participant.WaitFor("PerformAction#");
                        Assert.Contains("ConditionID:1;TrialNum:" + Trial + ";ActionLocation:Self;ActionID:1.1.1;", Hello);
                        Assert.Null(Participant.WaitFor("PerformAction#", 800));

                        // A report for another action does not end the wait.
                        ReportFinished(Participant, Welcome);
                        Assert.Null(Participant.WaitFor("PerformAction#", 800));

                        ReportFinished(Participant, Hello);
                        Assert.Contains("ActionLocation:AfterAction;ActionID:1.3;", Participant.WaitFor("PerformAction#"));
                    }
                    // One TrialTime row is logged per trial, so two are expected.
                    Assert.True(UI.WaitUntil(() => LogRows(ExpFileName, "TrialTime") == 2));
                }
                finally
                {
                    Run.netw.Stop();
                    Run.Dispose();
                }
            }
        }
    
        [Fact]
        public void RunWindowClosedByItsTitleBarLetsTheNextOneListen()
        {
            string ExpFileName = CopyScript("demo.exp.xml");
            ProcessChartForm First = new ProcessChartForm();
            First.ExpFileName = ExpFileName;
            First.Show();
            // Close takes the same path as the title bar's close button.
            First.Close();
            // Throws while the closed window still holds the master's port.
            UniExpNetwork.Listen(new IPEndPoint(IPAddress.Loopback, First.netw.Config.MasterPort)).Close();

            ProcessChartForm Second = new ProcessChartForm();
            Second.ExpFileName = ExpFileName;
            Second.Show();
            try
            {
                using (Listener Sender = new Listener(9103))
                {
                    Sender.netw.Config.ServerPort = Second.netw.Config.MasterPort;
                    Sender.netw.SendMessage("[FOR_MASTER][]SetVariable#Heard:Yes");
                    // A message for the master reaches the second window, which stores the
                    // variable in GlobalVariables.
                    Assert.True(UI.WaitUntil(() => Second.GlobalVariables.ContainsKey("Heard")));
                }
            }
            finally
            {
                Second.Close();
            }

            // A run window with no script goes at once, and frees the port too.
            ProcessChartForm Empty = new ProcessChartForm();
            Empty.Show();
            // Shown with no script, the window disposes itself at once.
            Assert.True(Empty.IsDisposed);
            UniExpNetwork.Listen(new IPEndPoint(IPAddress.Loopback, Empty.netw.Config.MasterPort)).Close();
        }

        [Fact]
        public void PauseAndResumeStayInTheSession()
        {
            ProcessChartForm Run = new ProcessChartForm();
            Run.ExpFileName = CopyScript("demo.exp.xml");
            Run.Show();
            try
            {
                System.Func<string> Session = () => Run.Controls.Find("label_SessionID", true)[0].Text;
                // The first click starts session 1; the next two pause and resume it, and the
                // session must not change.
                Run.btn_Start_Pause.PerformClick();
                Assert.Equal("1", Session());
                Run.btn_Start_Pause.PerformClick();
                Run.btn_Start_Pause.PerformClick();
                Assert.Equal("1", Session());
                Assert.True(Run.btn_StartSession.Enabled);

                // Once the last session has ended, a resume leaves the session buttons off.
                Run.btn_EndSession.PerformClick();
                Assert.Equal("2", Session());
                // The demo has two sessions, so this click ends the last one.
                Run.btn_EndSession.PerformClick();
                Run.btn_Start_Pause.PerformClick();
                Run.btn_Start_Pause.PerformClick();
                Assert.False(Run.btn_StartSession.Enabled);
                Assert.False(Run.btn_EndSession.Enabled);
            }
            finally
            {
                Run.Close();
            }
        }
}

    public class ProcessTests
    {
        [Fact]
        public void SessionRunsWithoutANetworkAndWithEmptyConditions()
        {
            List<string> Log = new List<string>();
            // The process runs with no network; the callbacks below receive its log, status and
            // condition updates.
            UniExpProcess.UniExpProcess Proc = new UniExpProcess.UniExpProcess();
            Proc.Experiment = new UniExpExperiment();
            Proc.GlobalVariables = new Dictionary<string, string>();
            Proc.WriteLog = Txt => Log.Add(Txt);
            Proc.ShowStatus = Txt => { };
            Proc.UpdateCondition = () => { };
            UniExpSession Session = new UniExpSession { ID = "1" };
            Session.Actions.Add(new UniExpAction { ID = "1.1", Name = "Go", Command = "ReleaseEvent#Content:[FOR_ALL][]SetVariable#Go:Yes" });
            Session.Conditions.Add(new UniExpCondition { ID = "1", TrialNum = 2 });
            Proc.Experiment.Sessions.Add(Session);
            Proc.CurrentSession = Session;

            Proc.ProcessSession(0);

            Assert.Contains(Log, Txt => Txt.Contains("Action 1.1(Go) is finished"));
            // Each of the two trials logs one TrialTime line, even though the condition has no
            // actions.
            Assert.Equal(2, Log.Count(Txt => Txt.StartsWith("<TrialTime>")));
        }
}
}
