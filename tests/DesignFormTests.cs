/*
 * Exercises the experiment design form, the action editor, the application editor and the start
 * window by finding their controls by name and by invoking their private handlers through
 * reflection with Call. Each test builds a form in a using block, fills in experiment data, and
 * drives clicks or handler calls. It then checks the experiment model, the control contents or
 * files written to the temp folder. Tests that change Environment.CurrentDirectory put it back in
 * a finally block, because other tests read data relative to it. UI.WhenOpen arranges the answer
 * to a message box before the call that shows it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UniExpMaster;
using UniExpProcess;
using Xunit;

namespace UniExp.Tests
{
    public class DesignFormTests
    {
        /// <summary>
        /// Finds an instance non-public method by name and invokes it with Args; a method name that
        /// does not exist makes GetMethod return null, so Invoke then throws. Passing null as the
        /// first argument builds Args as { null, EventArgs.Empty }, the sender and event arguments
        /// of a click handler.
        /// </summary>
        private static object Call(object Target, string Method, params object[] Args)
        {
            return Target.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Target, Args);
        }

        [Fact]
        public void BeforeAndAfterActionNodesLeadToTheirActions()
        {
            // The form is disposed at the end of the using block, which also releases the tree
            // view filled below.
            using (ExpDesignForm Design = new ExpDesignForm())
            {
                UniExpSession Session = new UniExpSession { ID = "1", Name = "Main" };
                UniExpAction Before = new UniExpAction { ID = "1.2", Name = "Ready" };
                UniExpAction After = new UniExpAction { ID = "1.3", Name = "Rest" };
                Session.BeforeActions.Add(Before);
                Session.AfterActions.Add(After);
                Design.Experiment.Sessions.Add(Session);

                // Passing true searches nested containers too; indexing [0] throws if no control
                // has that name.
                TreeView Tree = (TreeView)Design.Controls.Find("treeview_ExpProcedure", true)[0];
                Design.Experiment.GenerateTreeView(Tree);
                // Nodes[0] is the tree's root, and its first child is the node of the one session
                // added above.
                TreeNode SessionNode = Tree.Nodes[0].Nodes[0];

                // Before and after action nodes are keyed as location, ID and name joined by
                // underscores, e.g. "BeforeAction_1.2_Ready".
                Assert.Same(Before, Call(Design, "GetActionFromTreeNode", SessionNode.Nodes["BeforeAction_1.2_Ready"]));
                Assert.Same(After, Call(Design, "GetActionFromTreeNode", SessionNode.Nodes["AfterAction_1.3_Rest"]));
                // The session node itself maps to no action, so the lookup gives null.
                Assert.Null(Call(Design, "GetActionFromTreeNode", SessionNode));
            }
        }

        [Fact]
        public void ParticipantNumbersAreMultiplesOfTheBetweenSubjectsLevels()
        {
            // The participant count comes from the between-subjects variables only. Load (2
            // levels) × Group (3 levels) = 6, while Noise is made within-subjects by its combo
            // box.
            using (ExpDesignForm Design = new ExpDesignForm())
            {
                // A name with no file yet opens the form empty, as New does.
                Design.ExpFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".exp.xml");
                Design.Show();
                // Shown again when another platform file is chosen, only the new IVs remain.
                Design.Application.IVs.Add("Old", "x,y");
                // The first call builds check boxes for "Old"; the assert after the second call
                // shows they are removed, not kept.
                Design.ShowAlternativeExpConditions();
                Design.Application.IVs.Clear();
                Design.Application.IVs.Add("Load", "Low,High");
                Design.Application.IVs.Add("Group", "A,B,C");
                Design.Application.IVs.Add("Noise", "On,Off");
                Design.ShowAlternativeExpConditions();
                Assert.Empty(Design.Controls.Find("CheckBox-Old-x", true));
                // Every level of every variable is ticked, so all levels take part in the design.
                foreach (string Box in new[] { "Load-Low", "Load-High", "Group-A", "Group-B", "Group-C", "Noise-On", "Noise-Off" })
                    ((CheckBox)Design.Controls.Find("CheckBox-" + Box, true)[0]).Checked = true;
                ((ComboBox)Design.Controls.Find("ComboBox-Noise-ExpDesign", true)[0]).SelectedIndex = 1;

                // Applied twice, the settings and numbers are the same as after one apply.
                Call(Design, "btn_ApplyExpCond_Click", null, EventArgs.Empty);
                // Settings are rebuilt on each apply rather than appended, so the count stays 3.
                Call(Design, "btn_ApplyExpCond_Click", null, EventArgs.Empty);

                // IVSettings follows the order of the IVs, so index 2 is Noise.
                Assert.Equal(3, Design.Experiment.IVSettings.Count);
                Assert.False(Design.Experiment.IVSettings[2].IfBetweenSubjects);
                Assert.Equal(6, Design.Experiment.ParticipantNum);
                ComboBox Numbers = (ComboBox)Design.Controls.Find("comboBox_ParticipantNum", true)[0];
                // The list holds 60 entries ending at 360, which is 60 × 6.
                Assert.Equal(60, Numbers.Items.Count);
                Assert.Equal(360, Numbers.Items[59]);
            }
        }
    
        /// <summary>
        /// Opens the action editor on Action, as a double-click does, and confirms it.
        /// </summary>
        private static string Edited(UniExpAction Action)
        {
            // Show runs the editor's load code, which fills its controls from Action before OK
            // writes them back into Action.Command.
            using (EditActionForm Editor = new EditActionForm(Action))
            {
                Editor.Show();
                ((Button)Editor.Controls.Find("btn_OK", true)[0]).PerformClick();
            }
            // The command is read after the editor is disposed; OK has already stored it in the
            // action.
            return Action.Command;
        }

        [Fact]
        public void ActionEditorKeepsTheCommandsTextAndDuration()
        {
            UniExpExperiment Exp = new UniExpExperiment();
            // demo.exp.xml is read from the test data; its first session holds the Welcome action
            // and the Hello condition action.
            Assert.True(Exp.ReadExperiment(UI.DataFile("demo.exp.xml")));

            // Commands take the form "Type#key:value;key:value", so the type comes first and each
            // pair follows a semicolon.
            string Hello = Edited(Exp.Sessions[0].Conditions[0].Actions[0]);
            Assert.StartsWith("DisplayTextMessage#", Hello);
            Assert.Contains(";Text:Hello", Hello);
            Assert.Contains(";Duration:0.5", Hello);

            string Welcome = Edited(Exp.Sessions[0].Actions[0]);
            Assert.Contains(";Text:Welcome", Welcome);
            // Welcome's command has no Duration pair, and the editor adds none.
            Assert.DoesNotContain("Duration", Welcome);
            // The response the command held is kept as the action's response.
            Assert.Equal("Button:OK", Exp.Sessions[0].Actions[0].ResponseType);

            // The font box holds the pairs the font button writes, and they are kept.
            UniExpAction Styled = new UniExpAction { Type = "DisplayTextMessage", Command = "DisplayTextMessage#Text:Hi;FontName:Arial;FontSize:12;FontColor:255,255,0,0" };
            // Font pairs follow Text in the same order after the edit, so the font box text is
            // written back as it was read.
            Assert.EndsWith(";Text:Hi;FontName:Arial;FontSize:12;FontColor:255,255,0,0", Edited(Styled));
        }

        [Fact]
        public void GeneratedActionKeepsItsTypeAndCommandThroughTheEditor()
        {
            UniExpExperiment Exp = new UniExpExperiment();
            Exp.IVSettings.Add(new UniExpIVSetting { IV_Name = "Load", IV_Levels = new[] { "Low", "High" } });
            // GenerateExpFromSettings asks through a message box; answering Yes lets it replace
            // the experiment's sessions.
            UI.WhenOpen("MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
            Exp.GenerateExpFromSettings();
            UniExpAction Intro = Exp.Sessions[0].Actions[0];

            // The generated first session action plays the intro video, and the editor must give
            // back its command unchanged.
            Assert.Equal("PlayVideo", Intro.Type);
            Assert.Equal("PlayVideo#Source:ExpIntrod.mp4;Loop:Yes", Edited(Intro));

            // Without any independent variable the sessions are made, with no conditions.
            Exp.IVSettings.Clear();
            // The answer is arranged again before the second generation.
            UI.WhenOpen("MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
            Exp.GenerateExpFromSettings();
            // The sessions are made even with no variables, and the last of the four has no
            // conditions.
            Assert.Equal(4, Exp.Sessions.Count);
            Assert.Empty(Exp.Sessions[3].Conditions);
        }

        [Fact]
        public void NewParticipantFileHeaderNamesTheBetweenSubjectsVariables()
        {
            using (ExpDesignForm Design = new ExpDesignForm())
            {
                // Group is between-subjects, shown by the assert below, while WithinLoad is
                // explicitly within-subjects.
                Design.Experiment.IVSettings.Add(new UniExpIVSetting { IV_Name = "Group", IV_Levels = new[] { "A", "B" } });
                Design.Experiment.IVSettings.Add(new UniExpIVSetting { IV_Name = "WithinLoad", IfBetweenSubjects = false, IV_Levels = new[] { "Low", "High" } });
                // GetTempFileName creates an empty file, which NewParticipantFile then fills with
                // the header.
                string FileName = Path.GetTempFileName();
                Call(Design, "NewParticipantFile", FileName);
                // A file outside the working folder is shown with its full path.
                Assert.Equal(FileName, Design.Controls.Find("textBox_ParticipantFile", true)[0].Text);

                // Relative to the working folder only when inside it, not in a folder whose name
                // starts with the same text.
                string WorkingFolder = Environment.CurrentDirectory;
                string Folder = Path.Combine(Path.GetTempPath(), "uniexp-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Folder);
                // The second folder shares the first one's name as a prefix, e.g. "uniexp-abc" and
                // "uniexp-abc2", so a plain prefix test would wrongly treat it as inside.
                Directory.CreateDirectory(Folder + "2");
                Environment.CurrentDirectory = Folder;
                try
                {
                    Call(Design, "NewParticipantFile", Path.Combine(Folder, "in.sub.txt"));
                    Assert.Equal(Path.Combine(".", "in.sub.txt"), Design.Controls.Find("textBox_ParticipantFile", true)[0].Text);
                    Call(Design, "NewParticipantFile", Path.Combine(Folder + "2", "out.sub.txt"));
                    Assert.Equal(Path.Combine(Folder + "2", "out.sub.txt"), Design.Controls.Find("textBox_ParticipantFile", true)[0].Text);
                }
                finally
                {
                    Environment.CurrentDirectory = WorkingFolder;
                }

                // One data row is appended after the header: participant ID, the Group level and
                // the session order.
                File.AppendAllText(FileName, "P01;B;2,1");
                UniExpParticipants Participants = new UniExpParticipants();
                Assert.True(Participants.ReadParticipants(FileName));
                Assert.Equal("B", Participants.ParticipantList[0].BetweenSubjectsSettings["Group"]);
                // Only Group is named in the header, so WithinLoad gives the row no
                // between-subjects entry.
                Assert.Single(Participants.ParticipantList[0].BetweenSubjectsSettings);
                Assert.Equal("2,1", Participants.ParticipantList[0].ExpSequence);
                File.Delete(FileName);
            }
        }

        [Fact]
        public void SaveWithAnEmptyTrialNumberKeepsTheExperimentsOwn()
        {
            using (ExpDesignForm Design = new ExpDesignForm())
            {
                Design.ExpFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".exp.xml");
                Design.Show();
                Design.Controls.Find("textBox_ExpName", true)[0].Text = "Empty";
                // Clearing the masked box leaves no number to parse for the trial count.
                Design.Controls.Find("maskedTextBox_TrialNum", true)[0].Text = "";

                Call(Design, "btn_SaveExp_Click", null, EventArgs.Empty);

                // The experiment's own trial number, 1, is kept instead of the empty text.
                Assert.Equal(1, Design.Experiment.TrialNumPerCondition);
                // The experiment name from the text box is saved as the Name attribute of the
                // Experiment element.
                Assert.Contains("<Experiment Name=\"Empty\">", File.ReadAllText(Design.ExpFileName));
                File.Delete(Design.ExpFileName);
            }
        }

        [Fact]
        public void ApplicationEditorAddGivesAnExistingNameItsNewLevels()
        {
            string FileName = Path.GetTempFileName();
            using (EditApplication Editor = new EditApplication(FileName))
            {
                Editor.Show();
                // The same name is added twice with different levels; the second add replaces the
                // first one's levels.
                foreach (string Levels in new[] { "Low,High", "Low,Mid,High" })
                {
                    Editor.Controls.Find("textBox_IV_Name", true)[0].Text = "Load";
                    Editor.Controls.Find("textBox_IV_Levels", true)[0].Text = Levels;
                    ((Button)Editor.Controls.Find("btn_Add", true)[0]).PerformClick();
                }
                ((Button)Editor.Controls.Find("btn_SaveApp", true)[0]).PerformClick();

                // The list keeps one "Name:Levels" line per variable.
                Assert.Equal(new[] { "Load:Low,Mid,High" }, ((ListBox)Editor.Controls.Find("listBox_IVs", true)[0]).Items.Cast<string>());
            }
            // A fresh object reads the file back to check what btn_SaveApp wrote.
            UniExpApplication Saved = new UniExpApplication();
            Assert.True(Saved.ReadApplication(FileName));
            Assert.Equal("Low,Mid,High", Saved.IVs["Load"]);
            File.Delete(FileName);
        }

        [Fact]
        public void StartWindowReportsAMissingTransceiver()
        {
            string WorkingFolder = Environment.CurrentDirectory;
            // The temp folder holds no transceiver, so the start window warns on showing.
            Environment.CurrentDirectory = Path.GetTempPath();
            bool Warned = false;
            // The handler records the warning and closes the box so the window can go on.
            UI.WhenOpen("MessageBoxForm", f => { Warned = true; f.Close(); });
            try
            {
                using (UniExpMaster.UniExpMaster Start = new UniExpMaster.UniExpMaster())
                {
                    Start.Show();
                    // UI.WaitUntil polls until the flag is set or time runs out, and reports which
                    // happened.
                    Assert.True(UI.WaitUntil(() => Warned));
                }
            }
            finally
            {
                Environment.CurrentDirectory = WorkingFolder;
            }
        }
}
}
