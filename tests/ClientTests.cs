/*
 * Drives a real UniExpClient form end to end. Messages sent from a Listener on port 9120 reach the
 * client through the transceiver, and their effects are polled on the form or in GlobalVariables
 * with UI.WaitUntil. Each test gets a fresh client that is shown in the constructor, registers on
 * Load, and is unregistered, stopped and hidden in Dispose. EventProcessingTests instead calls
 * UniExpEventProcessing directly, with a network whose only job is to collect displayed messages.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using UniExpCommon;
using UniExpProcess;
using Xunit;

namespace UniExp.Tests
{
    /// <summary>
    /// The participant client, reached through the transceiver stand-in.
    /// </summary>
    [Collection("Transceiver")]
    public class ClientTests : IDisposable
    {
        private global::UniExpClient.UniExpClient Client = new global::UniExpClient.UniExpClient();
        private Listener Sender = new Listener(9120);

        public ClientTests()
        {
            Client.Show();
            // The client registers on Load; give the transceiver time to take it in.
            UI.WaitUntil(() => false, 300);
        }

        public void Dispose()
        {
            // Closing the client form ends the process, so it is only stopped and hidden.
            Client.SendMessage("RemoveClient#Name:" + Client.ClientName + ";InterestedData:" + Client.InterestedData);
            Client.netw.Stop();
            Client.Hide();
            Sender.netw.Stop();
        }

        private string Shown(string Name)
        {
            return Client.Controls.Find(Name, true)[0].Text;
        }

        [Fact]
        public void ProcessDataMessageUpdatesTheForm()
        {
            // Process data comes as "[NPP_PROCESS_DATA]SetVariable#name:value;...".
            Sender.netw.SendMessage("[NPP_PROCESS_DATA]SetVariable#Pressure:15.2;Temperature:290;Switch:True");
            // The expected text is formatted in the test thread's culture.
            Assert.True(UI.WaitUntil(() => Shown("txtPressure") == (15.2).ToString()));
            Assert.Equal("290", Shown("txtTemperature"));
            Assert.True(((CheckBox)Client.Controls.Find("checkboxSwitch", true)[0]).Checked);
            Assert.Equal("[NPP_PROCESS_DATA]SetVariable#Pressure:15.2;Temperature:290;Switch:True", Shown("RecentMsg"));

            // Only Switch is sent, so Temperature must keep its earlier 290.
            Sender.netw.SendMessage("[NPP_PROCESS_DATA]SetVariable#Switch:False");
            Assert.True(UI.WaitUntil(() => !((CheckBox)Client.Controls.Find("checkboxSwitch", true)[0]).Checked));
            Assert.Equal("290", Shown("txtTemperature"));

            // The numbers keep their decimal point where the client's regional settings use a
            // comma, here for the threads its network starts.
            CultureInfo Before = CultureInfo.CurrentCulture;
            // Stop followed by Start makes the network start new threads while de-DE is current;
            // the culture is restored right after Start.
            Client.netw.Stop();
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Client.netw.Start();
            CultureInfo.CurrentCulture = Before;
            Sender.netw.SendMessage("[NPP_PROCESS_DATA]SetVariable#Pressure:15.5;Temperature:290.5");
            // Read with a comma culture, "290.5" would become 2905. Showing "290,5" means the dot
            // was read as a decimal point and the number was then displayed in German format.
            Assert.True(UI.WaitUntil(() => Shown("txtTemperature") == "290,5"));
            Assert.Equal("15,5", Shown("txtPressure"));
        }

        [Fact]
        public void VariableMessagesChangeTheClientsVariables()
        {
            Sender.netw.SendMessage("[FOR_ALL][]SetVariable#a:1;b:2;c:3");
            Assert.True(UI.WaitUntil(() => Client.GlobalVariables.ContainsKey("c")));
            Assert.Equal("2", Client.GlobalVariables["b"]);

            // MASTER_EVENT with an empty performer also reaches every registered client.
            Sender.netw.SendMessage("[MASTER_EVENT][]RemoveVariable#b");
            Assert.True(UI.WaitUntil(() => !Client.GlobalVariables.ContainsKey("b")));

            // Resetting from c empties c's value but leaves a untouched.
            Sender.netw.SendMessage("[MASTER_EVENT][]ResetVariable#FROM:c");
            Assert.True(UI.WaitUntil(() => Client.GlobalVariables["c"] == ""));
            Assert.Equal("1", Client.GlobalVariables["a"]);
        }

        [Fact]
        public void MastersRunIsPerformedByTheClientToTheEnd()
        {
            string ExpFileName = RunTests.CopyScript("client.exp.xml");
            ProcessChartForm Run = RunTests.StartRun(ExpFileName);
            try
            {
                // A whole run can take long, hence the 20-second wait for two TrialTime rows in
                // the script's log.
                Assert.True(UI.WaitUntil(() => RunTests.LogRows(ExpFileName, "TrialTime") == 2, 20000));
                Assert.True(UI.WaitUntil(() => RunTests.LogRows(ExpFileName, "ActionTime") == 2));
                Assert.Equal("2", Client.GlobalVariables["TrialID"]);
                Assert.Contains("finished action [Result#OutOfTime]", System.IO.File.ReadAllText(ExpFileName.Replace(".exp.xml", ".log")));
            }
            finally
            {
                Run.netw.Stop();
                Run.Dispose();
            }
        }
    }

    public class EventProcessingTests
    {
        [Fact]
        public void FaultyActionIsShownAndTheClientGoesOn()
        {
            BlockingCollection<string> Shown = new BlockingCollection<string>();
            UniExpEventProcessing.UniExpEventProcessing Events = new UniExpEventProcessing.UniExpEventProcessing();
            Events.netw = new UniExpNetwork();
            Events.netw.DisplayMsg = Msg => Shown.Add(Msg);
            Events.GlobalVariables = new Dictionary<string, string>();

            // A Duration that is not a number fails inside the action's own thread.
            Events.CommandEventProcessing("[MASTER_EVENT][Participant]PerformAction#SessionID:9;ActionID:9.1;ActionMark:-1;ActionName:Bad;ActionCommand:Delay#Duration:abc;WaitForExit:No");
            string Error;
            // The error is raised on the action's own thread, so the test waits up to ten seconds
            // for the displayed message instead of catching an exception.
            Assert.True(Shown.TryTake(out Error, 10000));
            Assert.Contains("ActionName:Bad", Error);
        }
    }
}
