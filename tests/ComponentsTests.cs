/*
 * Calls UniExpComponents.PerformAction straight from the test thread and checks its result, the
 * variables it changes and the messages it sends. Setting the network's ServerPort to 9110 sends
 * those messages to the Listener on that port instead of the transceiver, so each one can be
 * awaited with WaitFor. xUnit builds a new instance for every test, so each test has its own
 * listener, variables and components, and Dispose stops the listener. Dialogs are answered by
 * handlers registered with UI.WhenOpen before the action opens them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace UniExp.Tests
{
    /// <summary>
    /// Actions performed by UniExpComponents, sending straight to a listener's port.
    /// </summary>
    public class ComponentsTests : IDisposable
    {
        private Listener Master = new Listener(9110);
        private Dictionary<string, string> GlobalVariables = new Dictionary<string, string>();
        private UniExpComponents.UniExpComponents Components = new UniExpComponents.UniExpComponents();

        public ComponentsTests()
        {
            Components.netw = new UniExpCommon.UniExpNetwork();
            // The name appears in the status messages the tests match, such as "Client_T started
            // action".
            Components.netw.LocalClientName = "Client_T";
            Components.netw.Config.ServerPort = 9110;
            Components.GlobalVariables = GlobalVariables;
        }

        public void Dispose()
        {
            Master.netw.Stop();
        }

        [Fact]
        public void TextMessageWithDurationClosesByItselfAndReportsItsTimes()
        {
            GlobalVariables["SessionID"] = "1";
            string Result = Components.PerformAction("SessionID:1;ActionID:7;ActionName:Hello;ActionCommand:DisplayTextMessage;Text:Hello;Duration:0.5");

            Assert.Equal("OutOfTime", Result);
            Assert.Contains("Client_T started action: SessionID:1;ActionID:7;", Master.WaitFor("ShowStatusAndWriteLog#"));
            Assert.Contains("Client_T finished action [Result#OutOfTime]: SessionID:1;ActionID:7;", Master.WaitFor("ShowStatusAndWriteLog#"));
            // The row has nine tab-separated fields. Of the five after the first, all are empty
            // except the second and fifth, which hold SessionID 1 and ActionID 7.
            string[] Row = Master.WaitFor("[FOR_MASTER][Master]WriteLog#<ActionTime>").Split('\t');
            Assert.Equal(9, Row.Length);
            Assert.Equal(new[] { "", "1", "", "", "7" }, Row.Skip(1).Take(5));
            // The last field must lie between 400 and 5000, as a 0.5 s duration counted in
            // milliseconds would.
            Assert.InRange(Convert.ToInt64(Row[8]), 400, 5000);
        }

        [Fact]
        public void ButtonResponseEndsTheMessageWithTheButton()
        {
            // The handler clicks OK once the modal window opens; the result names the response
            // type and the button.
            UI.WhenOpen("CommonActionForm", f => ((Button)f.Controls.Find("generated_btn_OK", false)[0]).PerformClick());
            string Result = Components.PerformAction("ActionID:8;ActionCommand:DisplayTextMessage;Text:Continue?;ResponseType:Button:OK,Cancel");
            Assert.Equal("Button:OK", Result);
        }

        [Fact]
        public void CountdownEndsAtItsTimeAmountAndSetsTimerEnded()
        {
            DateTime Start = DateTime.Now;
            // A TimeAmount of 1 must take at least 0.9 s and report OutOfTime both as the result
            // and in TimerEnded.
            string Result = Components.PerformAction("ActionID:9;ActionCommand:SetCountdown;TimeAmount:1");
            Assert.Equal("OutOfTime", Result);
            Assert.Equal("OutOfTime", GlobalVariables["TimerEnded"]);
            Assert.InRange((DateTime.Now - Start).TotalSeconds, 0.9, 10);
        }

        [Fact]
        public void DurationsTakeADecimalPointWhateverTheRegionalSettings()
        {
            System.Globalization.CultureInfo Before = System.Globalization.CultureInfo.CurrentCulture;
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                DateTime Start = DateTime.Now;
                // Read in de-DE, "0.5" would mean 5 seconds, so the two actions would last about
                // 10 s and miss the 4 s upper bound; half a second each fits the 0.9 to 4 range.
                Assert.Equal("Delayed by 0.5", Components.PerformAction("ActionID:16;ActionCommand:Delay;Duration:0.5"));
                Assert.Equal("OutOfTime", Components.PerformAction("ActionID:16;ActionCommand:DisplayTextMessage;Text:Hi;Duration:0.5"));
                Assert.InRange((DateTime.Now - Start).TotalSeconds, 0.9, 4);
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = Before;
            }
        }

        [Fact]
        public void DelayWithoutDurationEndsAtOnce()
        {
            // With no Duration the delay returns an empty result at once, yet it still sends its
            // finished message.
            Assert.Equal("", Components.PerformAction("ActionID:15;ActionCommand:Delay"));
            Assert.NotNull(Master.WaitFor("finished action"));
        }

        [Fact]
        public void RunProgramWaitsForTheProgramWithItsArgument()
        {
            // A program whose argument also appears in its own path.
            string Folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "uniexp-" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(Folder);
            string Program = System.IO.Path.Combine(Folder, "tool.exe");
            // The script sleeps a second before writing out.txt, so reading the file right after
            // PerformAction succeeds only if the action waited for the program to exit. The test
            // needs sh and chmod.
            System.IO.File.WriteAllText(Program, "#!/bin/sh\nsleep 1\necho \"$1\" > \"$(dirname \"$0\")/out.txt\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Program).WaitForExit();

            Components.PerformAction("ActionID:17;ActionCommand:RunProgram;WaitForExit:Yes;Source:" + Program + " tool");
            Assert.Equal("tool", System.IO.File.ReadAllText(System.IO.Path.Combine(Folder, "out.txt")).Trim());
        }

        [Fact]
        public void StopAllClosesAnOpenWindow()
        {
            // StopAll is set half a second in, long before the 30 s duration would close the
            // window.
            Thread Stopper = new Thread(() => { Thread.Sleep(500); GlobalVariables["StopAll"] = "Yes"; });
            Stopper.Start();
            Assert.Equal("StoppedByCommand", Components.PerformAction("ActionID:10;ActionCommand:DisplayTextMessage;Text:Wait;Duration:30"));
        }

        [Fact]
        public void MissingSourceStartsNothing()
        {
            bool Warned = false;
            // The warning box is closed at once. WaitFor with an empty pattern matches any
            // message, so null after 500 ms means the action sent nothing, not even a start
            // message.
            UI.WhenOpen("MessageBoxForm", f => { Warned = true; f.Close(); });
            string Result = Components.PerformAction("ActionID:11;ActionCommand:ShowPicture;Source:/no/such/picture.png");

            Assert.Equal("", Result);
            Assert.True(Warned);
            Assert.Null(Master.WaitFor("", 500));
        }

        [Fact]
        public void StartConditionHoldsTheActionBackUntilTheVariableMatches()
        {
            Thread Action = new Thread(() => Components.PerformAction("ActionID:12;ActionCommand:Delay;Duration:0;StartCondition:Go:Yes"));
            Action.Start();
            // With Go unset, the action must not start within 600 ms, and it must still not start
            // after Go is set to No.
            Assert.Null(Master.WaitFor("started action", 600));

            GlobalVariables["Go"] = "No";
            Assert.Null(Master.WaitFor("started action", 400));

            // Only the exact value Yes releases the action; Join then confirms that the
            // zero-length delay finishes.
            GlobalVariables["Go"] = "Yes";
            Assert.NotNull(Master.WaitFor("started action", 5000));
            Assert.True(Action.Join(5000));
        }

        [Fact]
        public void QuestionnaireGivesAnswersResultAndScore()
        {
            GlobalVariables["ParticipantID"] = "P1";
            GlobalVariables["SessionID"] = "1";
            GlobalVariables["ConditionID"] = "2";
            GlobalVariables["TrialID"] = "3";
            // Clicking the accept button at once submits every default answer, and those defaults
            // are what the expected Answer and row contain.
            UI.WhenOpen("QuestionnaireForm", f => ((IButtonControl)f.AcceptButton).PerformClick());
            string Answer = Components.PerformAction("ActionID:13;ActionCommand:LaunchQuestionnaire;Source:" + UI.DataFile("survey.xml"));

            Assert.Equal("Fruits:Apple,Plum;Color:Blue;Mood:4;Name:Li;", Answer);
            // The log is first initialised with a header whose columns match the row's fields,
            // ending in Score.
            Assert.EndsWith("WriteLog#<Survey>Init:DateTime\tParticipantID\tSessionID\tConditionID\tTrialID\tActionID\tFruits\tColor\tMood\tName\tScore", Master.WaitFor("<Survey>Init:"));
            string Row = Master.WaitFor("WriteLog#<Survey>");
            // The row ends with the variables, then the answers in file order, then a score of 5.
            Assert.EndsWith("\tP1\t1\t2\t3\t13\tApple,Plum\tBlue\t4\tLi\t5", Row);
        }

        [Fact]
        public void GetInputSetsTheAnswersAsVariablesForAll()
        {
            UI.WhenOpen("QuestionnaireForm", f =>
            {
                // The questionnaire has only one text question, so Single finds its box among the
                // form's direct controls, where text boxes are added.
                f.Controls.OfType<TextBox>().Single().Text = "Wang";
                ((IButtonControl)f.AcceptButton).PerformClick();
            });
            string FileName = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllLines(FileName, new[] { "<Questionnaire Name=\"Who\">", "<Question SeqNum=\"1\" VariableName=\"Name\">", "<Text>Name?</Text>", "</Question>", "</Questionnaire>" });
            Assert.Equal("Name:Wang;", Components.PerformAction("ActionID:14;ActionCommand:GetInput;Source:" + FileName));
            // GetInput also sends the answers to every client as a FOR_ALL SetVariable message.
            Assert.NotNull(Master.WaitFor("[FOR_ALL][]SetVariable#Name:Wang;"));
        }
    }
}
