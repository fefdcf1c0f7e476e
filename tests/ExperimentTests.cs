/*
 * Checks the experiment model without forms: reading and saving scripts, crossing within-subjects
 * variables into conditions, and reading application and participant files. Describe flattens a
 * whole experiment into text, one line per part, so two experiments can be compared as strings.
 * Files are written to temp names and deleted at the end.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UniExpProcess;
using Xunit;

namespace UniExp.Tests
{
    public class ExperimentTests
    {
        private static string Describe(UniExpExperiment Exp)
        {
            // The first line holds name, description and setting text joined by "|".
            List<string> Lines = new List<string> { Exp.Name + "|" + Exp.Description + "|" + Exp.SettingText };
            // Fields are joined by "|"; WaitForExit is a bool and prints as "True" or "False".
            System.Func<UniExpAction, string> Action = a => a.ID + "|" + a.Name + "|" + a.Command + "|" + a.Type + "|" + a.Description + "|" + a.Performer + "|" + a.StartCondition + "|" + a.WaitForExit;
            foreach (UniExpSession s in Exp.Sessions)
            {
                Lines.Add("Session " + s.ID + "|" + s.Name + "|" + s.Mark);
                // Within a session, actions are listed first, then before actions, then after
                // actions, then each condition followed by its own actions.
                Lines.AddRange(s.Actions.Select(a => "Action " + Action(a)));
                Lines.AddRange(s.BeforeActions.Select(a => "Before " + Action(a)));
                Lines.AddRange(s.AfterActions.Select(a => "After " + Action(a)));
                foreach (UniExpCondition c in s.Conditions)
                {
                    // Condition settings print as "Key=Value" pairs joined by commas, e.g.
                    // "Level=1".
                    Lines.Add("Condition " + c.ID + "|" + c.Name + "|" + c.TrialNum + "|" + c.Description + "|" + c.TimeLimitPerTrial + "|" + string.Join(",", c.Settings.Select(p => p.Key + "=" + p.Value)));
                    Lines.AddRange(c.Actions.Select(a => "Condition action " + Action(a)));
                }
            }
            return string.Join("\n", Lines);
        }

        [Fact]
        public void ScriptReadSavedAndReadAgainKeepsSessionsConditionsAndActions()
        {
            UniExpExperiment Exp = new UniExpExperiment();
            Assert.True(Exp.ReadExperiment(UI.DataFile("demo.exp.xml")));
            string First = Describe(Exp);
            // The first line ends with a newline because the session lines follow.
            Assert.StartsWith("Demo|Demo experiment, see http://lab.example/demo|Speed:2\n", First);
            Assert.Contains("Before 1.2|Ready|SetCountdown#TimeAmount:1|SetCountdown|Read this first|Participant||False", First);
            Assert.Contains("After 1.3|Rest|Delay#Duration:1|SimpleCommand||Participant|Go:Yes|False", First);
            Assert.Contains("Condition 1|Easy|2|Warm up|30|Level=1", First);
            // The second session copies the first, with Level renamed in its condition's settings.
            Assert.Contains("Session 2|Again|-1\nAction 1.1|Welcome|", First);
            Assert.Contains("Condition 1|Easy|2|Warm up|30|Load=1", First);
            Assert.Contains("Condition action 1.1.1|Hello|DisplayTextMessage#Text:Hello;Duration:0.5|DisplayTextMessage||Participant||True", First);

            string Saved = Path.GetTempFileName();
            Assert.True(Exp.SaveExperiment(Saved));
            UniExpExperiment Again = new UniExpExperiment();
            Assert.True(Again.ReadExperiment(Saved));
            // The saved file must read back to exactly the same text.
            Assert.Equal(First, Describe(Again));
            // Read again into the same object, nothing is added twice.
            Assert.True(Exp.ReadExperiment(Saved));
            Assert.Equal(First, Describe(Exp));
            File.Delete(Saved);
        }

        private static UniExpIVSetting IV(string Name, bool Between, params string[] Levels)
        {
            return new UniExpIVSetting { IV_Name = Name, IfBetweenSubjects = Between, IV_Levels = Levels };
        }

        [Fact]
        public void WithinFactorsAreCrossedIntoConditions()
        {
            UniExpExperiment Exp = new UniExpExperiment();
            // Each crossed condition takes this trial number.
            Exp.TrialNumPerCondition = 3;
            Exp.IVSettings.Add(IV("A", false, "a1", "a2"));
            Exp.IVSettings.Add(IV("B", false, "b1", "b2", "b3"));
            UniExpSession Session = new UniExpSession();
            Exp.GenerateExpConditions(Session, 0, "");

            // A with 2 levels × B with 3 levels gives 6 conditions, numbered from 1.
            Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, Session.Conditions.Select(c => c.ID));
            Assert.Equal("A:a1;B:b1", Session.Conditions[0].Name);
            // B varies fastest: condition 1 is a1,b1, condition 2 is a1,b2, and condition 6 is
            // a2,b3.
            Assert.Equal("A:a2;B:b3", Session.Conditions[5].Name);
            Assert.Equal("b2", Session.Conditions[1].Settings["B"]);
            Assert.All(Session.Conditions, c => Assert.Equal(3, c.TrialNum));
        }

        [Fact]
        public void BetweenFactorsAddNoConditions()
        {
            UniExpExperiment Exp = new UniExpExperiment();
            Exp.IVSettings.Add(IV("G", true, "g1", "g2"));
            Exp.IVSettings.Add(IV("A", false, "a1", "a2"));
            Exp.IVSettings.Add(IV("H", true, "h1", "h2", "h3"));
            UniExpSession Session = new UniExpSession();
            Exp.GenerateExpConditions(Session, 0, "");

            // G and H are between-subjects and add nothing, so only A's two levels become
            // conditions.
            Assert.Equal(new[] { "A:a1", "A:a2" }, Session.Conditions.Select(c => c.Name));
            Assert.Equal("a2", Session.Conditions[1].Settings["A"]);
        }

        [Fact]
        public void ApplicationFileSavedReadsBackTheSame()
        {
            UniExpApplication App = new UniExpApplication();
            App.Name = "Lab";
            App.Description = "Simulator";
            App.IVs.Add("Load", "Low,High");
            App.IVs.Add("Group", "A,B,C");
            string FileName = Path.GetTempFileName();
            Assert.True(App.SaveApplication(FileName));

            UniExpApplication Again = new UniExpApplication();
            Assert.True(Again.ReadApplication(FileName));
            Assert.Equal("Lab", Again.Name);
            Assert.Equal("Simulator", Again.Description);
            // The whole IV dictionary must match, names and level strings alike.
            Assert.Equal(App.IVs, Again.IVs);
            File.Delete(FileName);
        }

        [Fact]
        public void ParticipantFileSortsColumnsIntoSettings()
        {
            string FileName = Path.GetTempFileName();
            // The "//" line is skipped, and the header line names the columns. " A" must be read
            // as "A", and the trailing ";" on P03's row must not change its sequence.
            File.WriteAllLines(FileName, new[] { "// participants", "ParticipantID;Group;WithinLoad;ExpSequence", "P01; A;Low;2,1", "P02;B;High;1,2", "P03;C;Low;1,2;" });
            UniExpParticipants Participants = new UniExpParticipants();
            Assert.True(Participants.ReadParticipants(FileName));
            Assert.Equal(new[] { "P01", "P02", "P03" }, Participants.IDs);
            Assert.Equal("A", Participants.ParticipantList[0].BetweenSubjectsSettings["Group"]);
            // Group lands in the between-subjects settings, and WithinLoad lands in the
            // within-subjects settings.
            Assert.Equal("High", Participants.ParticipantList[1].WithinSubjectsSettings["WithinLoad"]);
            Assert.Equal("2,1", Participants.ParticipantList[0].ExpSequence);
            Assert.Equal("1,2", Participants.ParticipantList[2].ExpSequence);

            File.WriteAllLines(FileName, new[] { "ParticipantID;Group" });
            // A file with a header and no participant rows is not read.
            Assert.False(Participants.ReadParticipants(FileName));
            File.Delete(FileName);
        }
    }
}
