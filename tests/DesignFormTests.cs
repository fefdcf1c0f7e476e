using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using UniExpMaster;
using UniExpProcess;
using Xunit;

namespace UniExp.Tests
{
    public class DesignFormTests
    {
        private static object Call(object Target, string Method, params object[] Args)
        {
            return Target.GetType().GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Target, Args);
        }

        [Fact]
        public void BeforeAndAfterActionNodesLeadToTheirActions()
        {
            using (ExpDesignForm Design = new ExpDesignForm())
            {
                UniExpSession Session = new UniExpSession { ID = "1", Name = "Main" };
                UniExpAction Before = new UniExpAction { ID = "1.2", Name = "Ready" };
                UniExpAction After = new UniExpAction { ID = "1.3", Name = "Rest" };
                Session.BeforeActions.Add(Before);
                Session.AfterActions.Add(After);
                Design.Experiment.Sessions.Add(Session);

                TreeView Tree = (TreeView)Design.Controls.Find("treeview_ExpProcedure", true)[0];
                Design.Experiment.GenerateTreeView(Tree);
                TreeNode SessionNode = Tree.Nodes[0].Nodes[0];

                Assert.Same(Before, Call(Design, "GetActionFromTreeNode", SessionNode.Nodes["BeforeAction_1.2_Ready"]));
                Assert.Same(After, Call(Design, "GetActionFromTreeNode", SessionNode.Nodes["AfterAction_1.3_Rest"]));
                Assert.Null(Call(Design, "GetActionFromTreeNode", SessionNode));
            }
        }

        [Fact]
        public void ParticipantNumbersAreMultiplesOfTheBetweenSubjectsLevels()
        {
            using (ExpDesignForm Design = new ExpDesignForm())
            {
                // A name with no file yet opens the form empty, as New does.
                Design.ExpFileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".exp.xml");
                Design.Show();
                Design.Application.IVs.Add("Load", "Low,High");
                Design.Application.IVs.Add("Group", "A,B,C");
                Design.Application.IVs.Add("Noise", "On,Off");
                Design.ShowAlternativeExpConditions();
                foreach (string Box in new[] { "Load-Low", "Load-High", "Group-A", "Group-B", "Group-C", "Noise-On", "Noise-Off" })
                    ((CheckBox)Design.Controls.Find("CheckBox-" + Box, true)[0]).Checked = true;
                ((ComboBox)Design.Controls.Find("ComboBox-Noise-ExpDesign", true)[0]).SelectedIndex = 1;

                Call(Design, "btn_ApplyExpCond_Click", null, EventArgs.Empty);

                Assert.Equal(3, Design.Experiment.IVSettings.Count);
                Assert.False(Design.Experiment.IVSettings[2].IfBetweenSubjects);
                Assert.Equal(6, Design.Experiment.ParticipantNum);
                ComboBox Numbers = (ComboBox)Design.Controls.Find("comboBox_ParticipantNum", true)[0];
                Assert.Equal(60, Numbers.Items.Count);
                Assert.Equal(360, Numbers.Items[59]);
            }
        }
    
        /// <summary>
        /// Opens the action editor on Action, as a double-click does, and confirms it.
        /// </summary>
        private static string Edited(UniExpAction Action)
        {
            using (EditActionForm Editor = new EditActionForm(Action))
            {
                Editor.Show();
                ((Button)Editor.Controls.Find("btn_OK", true)[0]).PerformClick();
            }
            return Action.Command;
        }

        [Fact]
        public void ActionEditorKeepsTheCommandsTextAndDuration()
        {
            UniExpExperiment Exp = new UniExpExperiment();
            Assert.True(Exp.ReadExperiment(UI.DataFile("demo.exp.xml")));

            string Hello = Edited(Exp.Sessions[0].Conditions[0].Actions[0]);
            Assert.StartsWith("DisplayTextMessage#", Hello);
            Assert.Contains(";Text:Hello", Hello);
            Assert.Contains(";Duration:0.5", Hello);

            string Welcome = Edited(Exp.Sessions[0].Actions[0]);
            Assert.Contains(";Text:Welcome", Welcome);
            Assert.DoesNotContain("Duration", Welcome);
        }

        [Fact]
        public void GeneratedActionKeepsItsTypeAndCommandThroughTheEditor()
        {
            UniExpExperiment Exp = new UniExpExperiment();
            Exp.IVSettings.Add(new UniExpIVSetting { IV_Name = "Load", IV_Levels = new[] { "Low", "High" } });
            UI.WhenOpen("MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
            Exp.GenerateExpFromSettings();
            UniExpAction Intro = Exp.Sessions[0].Actions[0];

            Assert.Equal("PlayVideo", Intro.Type);
            Assert.Equal("PlayVideo#Source:ExpIntrod.mp4;Loop:Yes", Edited(Intro));

            // Without any independent variable the sessions are made, with no conditions.
            Exp.IVSettings.Clear();
            UI.WhenOpen("MessageBoxForm", f => f.DialogResult = DialogResult.Yes);
            Exp.GenerateExpFromSettings();
            Assert.Equal(4, Exp.Sessions.Count);
            Assert.Empty(Exp.Sessions[3].Conditions);
        }

        [Fact]
        public void NewParticipantFileHeaderNamesTheBetweenSubjectsVariables()
        {
            using (ExpDesignForm Design = new ExpDesignForm())
            {
                Design.Experiment.IVSettings.Add(new UniExpIVSetting { IV_Name = "Group", IV_Levels = new[] { "A", "B" } });
                Design.Experiment.IVSettings.Add(new UniExpIVSetting { IV_Name = "WithinLoad", IfBetweenSubjects = false, IV_Levels = new[] { "Low", "High" } });
                string FileName = Path.GetTempFileName();
                Call(Design, "NewParticipantFile", FileName);
                Assert.Equal(FileName, Design.Controls.Find("textBox_ParticipantFile", true)[0].Text);

                File.AppendAllText(FileName, "P01;B;2,1");
                UniExpParticipants Participants = new UniExpParticipants();
                Assert.True(Participants.ReadParticipants(FileName));
                Assert.Equal("B", Participants.ParticipantList[0].BetweenSubjectsSettings["Group"]);
                Assert.Single(Participants.ParticipantList[0].BetweenSubjectsSettings);
                Assert.Equal("2,1", Participants.ParticipantList[0].ExpSequence);
                File.Delete(FileName);
            }
        }
}
}
