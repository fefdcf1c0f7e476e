using System;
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
    }
}
