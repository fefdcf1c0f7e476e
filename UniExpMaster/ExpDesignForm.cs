/*
 * Edits one experiment project held in Experiment. Load reads the project named by ExpFileName and
 * fills the fields. ShowAlternativeExpConditions turns the task platform's IVs into checkboxes and
 * design choices on panel_ExpCond, and the apply button reads them back into
 * Experiment.IVSettings. Generate and Save first copy the text fields into Experiment. The
 * procedure tree is always rebuilt from Experiment by GenerateTreeView, so every change goes to
 * Experiment first. Context menu items add actions at the node under the last right click: MouseUp
 * records that position, and AddAction and GetActionListFromTreeNode turn the node's Name into the
 * target action list.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using UniExpProcess;

namespace UniExpMaster
{
    public partial class ExpDesignForm : Form
    {
        /// <summary>
        /// The project being edited. The tree view, Generate, Save and the add and edit handlers
        /// all read or change this one object, and the tree is redrawn from it after each change.
        /// </summary>
        public UniExpExperiment Experiment = new UniExpExperiment();
        /// <summary>
        /// The task platform description. Its IVs map each IV name to a comma-separated list of
        /// levels, and that map drives the condition panel.
        /// </summary>
        public UniExpApplication Application = new UniExpApplication();
        /// <summary>
        /// Set by the caller before the form is shown. If it is empty, Load closes the form. If the
        /// path does not exist, the form opens blank and Save later writes to that path. Save As
        /// replaces it.
        /// </summary>
        public string ExpFileName;
        /// <summary>
        /// Set from the loaded experiment or from the select dialog, in the form
        /// RelativeToWorkingDirectory returns.
        /// </summary>
        public string AppFileName;
        public string ParFileName;
        public string LogFileName;

        /// <summary>
        /// Node under the last right click or double click. AddAction looks it up again from the
        /// stored mouse position instead of trusting this value.
        /// </summary>
        TreeNode CurrentTreeNode;
        /// <summary>
        /// Action opened by the last double click. EditActionForm is given the object found inside
        /// Experiment's sessions, and the tree is then rebuilt from Experiment.
        /// </summary>
        UniExpAction CurrentAction;

        /// <summary>
        /// Client coordinates of the last right-button release on the tree. The context menu item
        /// handlers run after it and use these to find the node the menu was opened over.
        /// </summary>
        int CurrentMousePosX;
        int CurrentMousePosY;


        public ExpDesignForm()
        {
            InitializeComponent();
            // Attaching the menu here means any right click on the tree opens it, even over empty
            // space. AddAction then finds no node and does nothing.
            treeview_ExpProcedure.ContextMenuStrip = contextMenuStrip_TreeView;
        }

        private void ExpDesignForm_Load(object sender, EventArgs e)
        {
            // Without a project path there is nothing to edit, so the form closes at once.
            if (String.IsNullOrEmpty(ExpFileName))
            {
                Close();
                return;
            }

            // A path that does not exist yet leaves the fields empty and Experiment at its
            // defaults, so the form can be used to start a new project.
            if (!File.Exists(ExpFileName))
            {
                return;
            }

            // If the read fails, the fields stay empty and no tree is built.
            if (Experiment.ReadExperiment(ExpFileName))
            {
                textBox_ExpName.Text = Experiment.Name;
                textBox_Description.Text = Experiment.Description;
                textBox_ExperimenterName.Text = Experiment.ExperimenterName;
                textBox_ApplicationFile.Text = Experiment.ApplicationFile;

                textBox_ParticipantFile.Text = Experiment.ParticipantFile;
                textBox_SettingText.Text = Experiment.SettingText;

                // The participant combo box has no items until Apply is clicked, so the loaded
                // count is shown only as its text.
                maskedTextBox_TrialNum.Text = Experiment.TrialNumPerCondition.ToString();
                comboBox_ParticipantNum.Text = Experiment.ParticipantNum.ToString();

                // The platform is reread so the condition panel exists. The checkboxes it creates
                // start unchecked and the design boxes start at 组间, whatever IVSettings were
                // loaded.
                if (!String.IsNullOrEmpty(Experiment.ApplicationFile))
                {
                    AppFileName = Experiment.ApplicationFile;
                    if (Application.ReadApplication(AppFileName))
                    {
                        ShowAlternativeExpConditions();
                    }
                }

                // The tree is built between SuspendLayout and ResumeLayout so the form lays out
                // once. ExpandAll then shows every level of the procedure.
                this.SuspendLayout();
                Experiment.GenerateTreeView(treeview_ExpProcedure);
                this.ResumeLayout();
                treeview_ExpProcedure.ExpandAll();
            }
        }

        /// <summary>
        /// Adds, for each IV, a name label, one checkbox per level and a design combo box, stacking
        /// each IV below the previous one. Control names carry the IV and level because
        /// btn_ApplyExpCond_Click reads them back by splitting on '-', in the order the controls
        /// were added. For example, IV "Diff" with levels "Easy,Hard" gives Label-Diff,
        /// CheckBox-Diff-Easy, CheckBox-Diff-Hard, Label-实验设计: and ComboBox-Diff-ExpDesign. Names
        /// and levels are therefore expected to contain no '-'.
        /// </summary>
        public void ShowAlternativeExpConditions()
        {
            // Without a platform or its IVs, the panel keeps whatever it showed before.
            if (Application == null)
            {
                return;
            }
            if (Application.IVs == null)
            {
                return;
            }
            // Controls from an earlier platform or participant file are replaced, not added to.
            panel_ExpCond.Controls.Clear();
            int LeftMargin = 12;
            int x;
            // y is the running top coordinate inside the panel. Each label, checkbox row and
            // design row moves it down by VerticalSpacing plus that control's height.
            int y = 5;
            int VerticalSpacing = 5;
            int HorizontalSpacing = 10;
            int row = 0;
            // The order of the keys fixes the order of controls on the panel, and so the order of
            // Experiment.IVSettings after Apply.
            foreach (string IV_Name in Application.IVs.Keys)
            {
                row += 1;

                x = LeftMargin;

                Label LabelFactor = new Label();
                LabelFactor.Width = 5;
                LabelFactor.Height = 5;
                LabelFactor.Name = "Label-" + IV_Name;
                LabelFactor.Text = IV_Name + ":";
                LabelFactor.AutoSize = true;
                LabelFactor.Location = new System.Drawing.Point(x, y + VerticalSpacing);
                panel_ExpCond.Controls.Add(LabelFactor);
                y += VerticalSpacing + LabelFactor.Height;

                string IV_Levels_Text = Application.IVs[IV_Name];
                // Levels are split on ',' with no trimming. "Easy, Hard" gives " Hard" with a
                // leading space, and that space goes into the checkbox name and later into
                // IV_Levels.
                string[] IV_Levels = IV_Levels_Text.Split(',');
                for (int i = 0; i < IV_Levels.Length; i++)
                {
                    CheckBox cb = new CheckBox();
                    cb.Width = 5;
                    cb.Height = 5;
                    cb.Text = IV_Levels[i];
                    cb.Name = "CheckBox-" + IV_Name + "-" + IV_Levels[i];
                    cb.AutoSize = true;
                    cb.Top = y + VerticalSpacing;
                    cb.Left = x + HorizontalSpacing;
                    panel_ExpCond.Controls.Add(cb);
                    // Each checkbox starts HorizontalSpacing past the right edge of the one before
                    // it. A first box at Left 22 with width 60 sets x to 82, so the next one is
                    // placed at 92.
                    x = cb.Left + cb.Width;
                    // y moves down only once, after the last level, so all levels of one IV share
                    // a row.
                    if (i == IV_Levels.Length - 1)
                    {
                        y += VerticalSpacing + cb.Height;
                    }
                }

                Label LabelFactor2 = new Label();
                LabelFactor2.Width = 5;
                LabelFactor2.Height = 5;
                // This Name has no IV part. Apply recognises it by its second component and skips
                // it, so only IV labels mark the start of a new IV.
                LabelFactor2.Name = "Label-实验设计:";
                LabelFactor2.Text = "实验设计:";
                LabelFactor2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                LabelFactor2.AutoSize = true;
                LabelFactor2.Location = new System.Drawing.Point(LeftMargin + HorizontalSpacing, y + VerticalSpacing);
                panel_ExpCond.Controls.Add(LabelFactor2);

                ComboBox ComboBoxExpDesign = new ComboBox();
                ComboBoxExpDesign.Name = "ComboBox-" + IV_Name + "-ExpDesign";
                // The 3-pixel lift lines up the combo box text with the label beside it.
                ComboBoxExpDesign.Top = y + VerticalSpacing - 3;
                ComboBoxExpDesign.Left = LabelFactor2.Left + LabelFactor2.Width + HorizontalSpacing;
                ComboBoxExpDesign.Items.Add("组间");
                ComboBoxExpDesign.Items.Add("组内");
                // Index 0 is 组间, so every IV defaults to between-subjects.
                ComboBoxExpDesign.SelectedIndex = 0;
                ComboBoxExpDesign.Width = 60;
                ComboBoxExpDesign.AutoSize = true;
                panel_ExpCond.Controls.Add(ComboBoxExpDesign);
                y += VerticalSpacing + ComboBoxExpDesign.Height;

            }

            // The apply button, the participant count and the trial count are moved to sit 10
            // pixels below the panel's current bottom edge.
            btn_ApplyExpCond.Top = panel_ExpCond.Top + panel_ExpCond.Height + 2 * VerticalSpacing;
            label_ParticipantNum.Top = btn_ApplyExpCond.Top;
            comboBox_ParticipantNum.Top = label_ParticipantNum.Top - 3;
            label_TrialNum.Top = label_ParticipantNum.Top;
            maskedTextBox_TrialNum.Top = label_TrialNum.Top - 3;
        }

        /// <summary>
        /// Rebuilds IVSettings from the panel in one pass over its controls. Checked levels are
        /// collected into a comma-joined string, and the pending setting is committed when the next
        /// IV's label appears. An IV with no checked level is never committed. Example: Diff with
        /// Easy and Hard checked and 组内 chosen, followed by label Size, commits Diff with levels
        /// {Easy, Hard} and IfBetweenSubjects false.
        /// </summary>
        private void btn_ApplyExpCond_Click(object sender, EventArgs e)
        {
            char IV_Sep = ',';
            // Each apply sets the IVs and the participant numbers anew from the panel.
            Experiment.IVSettings.Clear();
            comboBox_ParticipantNum.Items.Clear();
            UniExpIVSetting thisIVSetting = new UniExpIVSetting();
            string thisIVSettingLevels = "";
            for (int i = 0; i < panel_ExpCond.Controls.Count; i++)
            {
                // The first component of the control name selects the case. The rest carry the IV
                // name and the level.
                string[] NameComponents = panel_ExpCond.Controls[i].Name.Split('-');
                switch (NameComponents[0])
                {
                    case "Label":
                        if (NameComponents[1] != "实验设计:")
                        {
                            // A new IV label closes the previous IV only if it had checked levels.
                            // Otherwise the same setting object is reused, and the next IV's name
                            // and design overwrite it.
                            if (!String.IsNullOrEmpty(thisIVSettingLevels))
                            {
                                thisIVSetting.IV_Levels = thisIVSettingLevels.Split(IV_Sep);
                                Experiment.IVSettings.Add(thisIVSetting);
                                thisIVSetting = new UniExpIVSetting();
                                thisIVSettingLevels = "";
                            }
                        }
                        break;
                    case "CheckBox":
                        CheckBox cb = (CheckBox)panel_ExpCond.Controls[i];
                        if (cb.CheckState == CheckState.Checked)
                        {
                            // The IV name is taken from the checkbox name, so a setting only gets
                            // a name when one of its levels is checked.
                            thisIVSetting.IV_Name = NameComponents[1];
                            if (String.IsNullOrEmpty(thisIVSettingLevels))
                            {
                                thisIVSettingLevels = NameComponents[2];
                            }
                            else
                            {
                                thisIVSettingLevels += IV_Sep + NameComponents[2];
                            }
                        }
                        break;
                    case "ComboBox":
                        ComboBox cob = (ComboBox)panel_ExpCond.Controls[i];
                        // Only the exact text 组间 means between-subjects. Any other text counts as
                        // within-subjects.
                        if (cob.Text == "组间")
                        {
                            thisIVSetting.IfBetweenSubjects = true;
                        }
                        else
                        {
                            thisIVSetting.IfBetweenSubjects = false;
                        }
                        break;
                }
            }
            // The last IV has no label after it, so any pending levels are committed here.
            if (!String.IsNullOrEmpty(thisIVSettingLevels))
            {
                thisIVSetting.IV_Levels = thisIVSettingLevels.Split(IV_Sep);
                Experiment.IVSettings.Add(thisIVSetting);
            }

            // The smallest usable participant count is the product of the level counts of the
            // between-subjects IVs that have more than one level. Example: between A with 2
            // levels, between B with 3 and within C with 4 gives 2×3 = 6.
            int minSubNum = 1;
            for (int i = 0; i < Experiment.IVSettings.Count; i++)
            {
                if (Experiment.IVSettings[i].IfBetweenSubjects && Experiment.IVSettings[i].IV_Levels.Length > 1)
                {
                    minSubNum *= Experiment.IVSettings[i].IV_Levels.Length;
                }
            }

            // Offers 1 to 60 times that minimum. With minSubNum 6 the choices are 6, 12, …, 360,
            // so every count fills all between-subjects cells equally.
            for (int i = 0; i < 60; i++)
            {
                comboBox_ParticipantNum.Items.Add((i + 1) * minSubNum);
            }
            // Selecting index 0 raises SelectedIndexChanged, which sets Experiment.ParticipantNum
            // to the minimum.
            comboBox_ParticipantNum.SelectedIndex = 0;
        }

        /// <summary>
        /// Copies the form fields into Experiment, builds the procedure, then redraws the tree from
        /// the result.
        /// </summary>
        private void btn_GenExp_Click(object sender, EventArgs e)
        {
            Experiment.Name = textBox_ExpName.Text;
            Experiment.Description = textBox_Description.Text;
            Experiment.ExperimenterName = textBox_ExperimenterName.Text;
            Experiment.ApplicationFile = textBox_ApplicationFile.Text;
            Experiment.ParticipantFile = textBox_ParticipantFile.Text;
            Experiment.ParticipantFile = textBox_ParticipantFile.Text;
            Experiment.SettingText = textBox_SettingText.Text;
            // The "999" mask limits the value to 0–999. An empty field keeps the trial number
            // the experiment already has.
            if (int.TryParse(maskedTextBox_TrialNum.Text, out int TrialNum))
                Experiment.TrialNumPerCondition = TrialNum;

            // Called only after the copy above, so it sees the current fields together with
            // whatever IVSettings the last Apply, or the loaded project, left.
            Experiment.GenerateExpFromSettings();

            this.SuspendLayout();
            Experiment.GenerateTreeView(treeview_ExpProcedure);
            this.ResumeLayout();
            treeview_ExpProcedure.ExpandAll();
        }

        /// <summary>
        /// Same copy as Generate, but the procedure is not regenerated. The existing sessions and
        /// actions are saved as they stand.
        /// </summary>
        private void btn_SaveExp_Click(object sender, EventArgs e)
        {
            Experiment.Name = textBox_ExpName.Text;
            Experiment.Description = textBox_Description.Text;
            Experiment.ExperimenterName = textBox_ExperimenterName.Text;
            Experiment.ApplicationFile = textBox_ApplicationFile.Text;
            Experiment.ParticipantFile = textBox_ParticipantFile.Text;
            Experiment.ParticipantFile = textBox_ParticipantFile.Text;
            Experiment.SettingText = textBox_SettingText.Text;
            // The "999" mask limits the value to 0–999. An empty field keeps the trial number
            // the experiment already has.
            if (int.TryParse(maskedTextBox_TrialNum.Text, out int TrialNum))
                Experiment.TrialNumPerCondition = TrialNum;
            if (!String.IsNullOrEmpty(ExpFileName))
            {
                Experiment.SaveExperiment(ExpFileName);
            }
            else
            {
                // When there is no path yet, Save As asks for one and sets ExpFileName, so later
                // saves go to the same place.
                btn_SaveAsExp_Click(sender, e);
            }
        }

        /// <summary>
        /// If the dialog is cancelled, nothing is written and ExpFileName is unchanged.
        /// </summary>
        private void btn_SaveAsExp_Click(object sender, EventArgs e)
        {
            SaveFileDialog theFileDlg = new SaveFileDialog();
            theFileDlg.Filter = "实验项目文件|*.exp.xml";
            theFileDlg.Title = "另存实验项目文件";
            theFileDlg.RestoreDirectory = true;
            if (theFileDlg.ShowDialog() == DialogResult.OK)
            {
                // Paths under the working directory are stored relative to it. For example,
                // "<cwd>\a.exp.xml" becomes ".\a.exp.xml".
                ExpFileName = RelativeToWorkingDirectory(theFileDlg.FileName);
                Experiment.SaveExperiment(ExpFileName);
            }
        }

        private void comboBox_ParticipantNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only fires on a selection from the list, and after Apply the items are the listed
            // multiples, so the text parses as an integer.
            Experiment.ParticipantNum = Convert.ToInt32(comboBox_ParticipantNum.Text);
        }
        
        private void navigation_treeview_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        /// <summary>
        /// Selects the node whose Name matches, searching each root depth-first. The search stops
        /// descending below a match but carries on with other branches, so if names repeat, the
        /// last match visited ends up selected.
        /// </summary>
        public void RefreshTreeView(string NodeNametoHighlight)
        {
            for (int i = 0; i < treeview_ExpProcedure.Nodes.Count; i++)
            {
                RefreshTreeNode(treeview_ExpProcedure.Nodes[i], NodeNametoHighlight);
            }
        }

        public void RefreshTreeNode(TreeNode Node, string NodeNametoHighlight)
        {
            if (Node.Name == NodeNametoHighlight)
            {
                treeview_ExpProcedure.SelectedNode = Node;
                return;
            }

            for (int i = 0; i < Node.Nodes.Count; i++)
            {
                RefreshTreeNode(Node.Nodes[i], NodeNametoHighlight);
            }
        }

        /// <summary>
        /// The tree is OwnerDrawAll, so this handler draws every node. Selected nodes are painted
        /// here in white on dark blue, and all others are left to default drawing. HideSelection is
        /// false, so the highlight stays visible when the tree loses focus.
        /// </summary>
        private void treeview_ExpProcedure_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // A selected node gets the dark fill, whether or not it also has other flags such as
            // Focused.
            if ((e.State & TreeNodeStates.Selected) != 0)
            {
                e.Graphics.FillRectangle(System.Drawing.Brushes.DarkBlue, e.Node.Bounds);
                // The text starts one pixel inside the node's left edge.
                TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.TreeView.Font,
                    new System.Drawing.Rectangle(e.Node.Bounds.Left + 1, e.Node.Bounds.Top, e.Node.Bounds.Width, e.Node.Bounds.Height),
                    System.Drawing.Color.White);
            }
            else
            {
                e.DrawDefault = true;
            }

            // The dotted focus box is drawn after either branch. It is shrunk by one pixel because
            // DrawRectangle covers one pixel past the given width and height.
            if ((e.State & TreeNodeStates.Focused) != 0)
            {
                using (System.Drawing.Pen focusPen = new System.Drawing.Pen(System.Drawing.Color.Black))
                {
                    focusPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    System.Drawing.Rectangle focusBounds = e.Node.Bounds;
                    focusBounds.Size = new System.Drawing.Size(focusBounds.Width - 1,
                        focusBounds.Height - 1);
                    e.Graphics.DrawRectangle(focusPen, focusBounds);
                }
            }
        }

        private void treeview_ExpProcedure_MouseUp(object sender, MouseEventArgs e)
        {
            // Only right clicks are recorded, because they open the add-action menu. GetNodeAt
            // returns null over empty space.
            if (e.Button == MouseButtons.Right)
            {
                CurrentMousePosX = e.X;
                CurrentMousePosY = e.Y;
                CurrentTreeNode = treeview_ExpProcedure.GetNodeAt(CurrentMousePosX, CurrentMousePosY);
            }
        }

        private void treeview_ExpProcedure_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selects the clicked node through the name search. A node that shares its Name with a
            // later one may lose the selection to it.
            RefreshTreeView(e.Node.Name);
        }

        private void treeview_ExpProcedure_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only action nodes open the editor. Session and condition nodes are ignored on double
            // click.
            CurrentTreeNode = treeview_ExpProcedure.GetNodeAt(e.X, e.Y);
            if (CurrentTreeNode == null)
            {
                return;
            }
            if (IsTreeNodeAction(CurrentTreeNode))
            {
                CurrentAction = GetActionFromTreeNode(CurrentTreeNode);
                EditActionForm EditActionForm = new EditActionForm(CurrentAction);
                EditActionForm.ShowDialog();
                EditActionForm.Dispose();

                // The tree is rebuilt from Experiment so its text reflects the edited action.
                this.SuspendLayout();
                Experiment.GenerateTreeView(treeview_ExpProcedure);
                this.ResumeLayout();
                treeview_ExpProcedure.ExpandAll();
            }
        }

        private bool IsTreeNodeAction(TreeNode node)
        {
            // Each test amounts to a prefix check on Action_, BeforeAction_ or AfterAction_. The
            // three are separate because BeforeAction_ and AfterAction_ names do not begin with
            // Action_.
            if ((node.Name.Contains("Action_") && node.Name.IndexOf("Action_") == 0) ||
                (node.Name.Contains("BeforeAction_") && node.Name.IndexOf("BeforeAction_") == 0) ||
                (node.Name.Contains("AfterAction_") && node.Name.IndexOf("AfterAction_") == 0))
            {
                return true;
            }
            return false;
        }
        

        /// <summary>
        /// Finds the action a node shows. The node name is read as prefix_ID_Name:
        /// "Action_1.2_Beep" gives ID "1.2" and Name "Beep", so an ID or name containing '_' would
        /// shift the parts. Each session's BeforeActions, Actions, AfterActions and each
        /// condition's Actions are searched in that order, and the first action whose ID and Name
        /// both match is returned. Null means a non-action node or no match.
        /// </summary>
        private UniExpAction GetActionFromTreeNode(TreeNode node)
        {
            char Sep = '_';
            if (!IsTreeNodeAction(node))
            {
                return null;
            }
            string NodeName = node.Name;
            string[] NodeNameComponents = NodeName.Split(Sep);

            for (int i = 0; i < Experiment.Sessions.Count; i++)
            {
                UniExpSession thisSession = Experiment.Sessions[i];
                for (int j = 0; j < thisSession.BeforeActions.Count; j++)
                {
                    UniExpAction action = thisSession.BeforeActions[j];
                    if (action.ID == NodeNameComponents[1] && action.Name == NodeNameComponents[2])
                    {
                        return action;
                    }
                }
                for (int j = 0; j < thisSession.Actions.Count; j++)
                {
                    UniExpAction action = thisSession.Actions[j];
                    if (action.ID == NodeNameComponents[1] && action.Name == NodeNameComponents[2])
                    {
                        return action;
                    }
                }
                for (int j = 0; j < thisSession.AfterActions.Count; j++)
                {
                    UniExpAction action = thisSession.AfterActions[j];
                    if (action.ID == NodeNameComponents[1] && action.Name == NodeNameComponents[2])
                    {
                        return action;
                    }
                }
                for (int j = 0; j < thisSession.Conditions.Count; j++)
                {
                    UniExpCondition condition = thisSession.Conditions[j];
                    for (int k = 0; k < condition.Actions.Count; k++)
                    {
                        UniExpAction action = condition.Actions[k];
                        if (action.ID == NodeNameComponents[1] && action.Name == NodeNameComponents[2])
                        {
                            return action;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Picks the list a new action goes into and sets PathID to the prefix for its ID. The
        /// choice depends on the node. A name with fewer than three '_' parts uses the first
        /// session's Actions. A session node asks the user. An action node gives the list that
        /// holds it. A condition, or an action inside one, gives that condition's Actions with
        /// PathID "session.condition". Null means nothing matched.
        /// </summary>
        private List<UniExpAction> GetActionListFromTreeNode(TreeNode node, ref string PathID)
        {
            char Sep = '_';
            
            string NodeName = node.Name;
            string[] NodeNameComponents = NodeName.Split(Sep);
            if (NodeNameComponents.Length < 3)
            {
                UniExpSession thisSession = Experiment.Sessions[0];
                PathID = Experiment.Sessions[0].ID;
                return thisSession.Actions;
            }

            for (int i = 0; i < Experiment.Sessions.Count; i++)
            {
                UniExpSession thisSession = Experiment.Sessions[i];

                // A session node is matched by its ID and Name. Two Yes/No prompts then choose
                // between the once-only Actions and the per-condition BeforeActions or
                // AfterActions.
                if (thisSession.ID == NodeNameComponents[1] && thisSession.Name == NodeNameComponents[2])
                {
                    PathID = thisSession.ID;
                    DialogResult OnceOrRepeated = MessageBox.Show("选择[是]添加单次动作，选择[否]将添加各实验条件都重复的动作。", "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (OnceOrRepeated == DialogResult.Yes)
                    {
                        return thisSession.Actions;
                    }
                    DialogResult BeforeOrAfter = MessageBox.Show("选择[是]表示添加的动作在实验条件中定义的动作之前执行，选择[否]表示在之后执行。", "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (BeforeOrAfter == DialogResult.Yes)
                    {
                        return thisSession.BeforeActions;
                    }

                    return thisSession.AfterActions;
                }

                for (int j = 0; j < thisSession.BeforeActions.Count; j++)
                {
                    UniExpAction action = thisSession.BeforeActions[j];
                    if (action.ID == NodeNameComponents[1] && action.Name == NodeNameComponents[2])
                    {
                        PathID = thisSession.ID;
                        return thisSession.BeforeActions;
                    }
                }
                for (int j = 0; j < thisSession.Actions.Count; j++)
                {
                    UniExpAction action = thisSession.Actions[j];
                    if (action.ID == NodeNameComponents[1] && action.Name == NodeNameComponents[2])
                    {
                        PathID = thisSession.ID;
                        return thisSession.Actions;
                    }
                }
                for (int j = 0; j < thisSession.AfterActions.Count; j++)
                {
                    UniExpAction action = thisSession.AfterActions[j];
                    if (action.ID == NodeNameComponents[1] && action.Name == NodeNameComponents[2])
                    {
                        PathID = thisSession.ID;
                        return thisSession.AfterActions;
                    }
                }
                for (int j = 0; j < thisSession.Conditions.Count; j++)
                {
                    UniExpCondition condition = thisSession.Conditions[j];
                    if (condition.ID == NodeNameComponents[1] && condition.Name == NodeNameComponents[2])
                    {
                        // Condition actions are numbered under both parts: session "1" and
                        // condition "2" give PathID "1.2".
                        PathID = thisSession.ID+"." + condition.ID;
                        return condition.Actions;
                    }
                    for (int k = 0; k < condition.Actions.Count; k++)
                    {
                        UniExpAction action = condition.Actions[k];
                        if (action.ID == NodeNameComponents[1] && action.Name == NodeNameComponents[2])
                        {
                            PathID = thisSession.ID + "." + condition.ID;
                            return condition.Actions;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Adds one action of the given type at the node under the last right click. The new ID is
        /// PathID plus the list's count plus one: PathID "1.2" with 3 actions gives "1.2.4". The
        /// action is added and the tree rebuilt only if the edit form reports IfConfirmed.
        /// </summary>
        private void AddAction(string ActionType)
        {
            string PathID="";
            CurrentTreeNode = treeview_ExpProcedure.GetNodeAt(CurrentMousePosX, CurrentMousePosY);
            if (CurrentTreeNode == null)
            {
                return;
            }
            List<UniExpAction> Actions = GetActionListFromTreeNode(CurrentTreeNode,ref PathID);
            if (Actions == null)
            {
                return;
            }
            UniExpAction newAction= new UniExpAction();
            newAction.Type = ActionType;
            newAction.ID = PathID + "." +(Actions.Count + 1).ToString();
            EditActionForm EditActionForm = new EditActionForm(newAction);
            EditActionForm.ShowDialog();
            EditActionForm.Dispose();
            if (EditActionForm.IfConfirmed)
            {
                Actions.Add(newAction);
                this.SuspendLayout();
                Experiment.GenerateTreeView(treeview_ExpProcedure);
                this.ResumeLayout();
                treeview_ExpProcedure.ExpandAll();
            }


        }

        /// <summary>
        /// Each menu handler below only passes its type string to AddAction. The string is stored
        /// unchanged in the new action's Type.
        /// </summary>
        private void toolStripMenuItem_SetTimePressure_Click(object sender, EventArgs e)
        {
            AddAction("SetTimePressure");
        }

        private void toolStripMenuItem_SetCountdown_Click(object sender, EventArgs e)
        {
            AddAction("SetCountdown");
        }

        private void toolStripMenuItem_AddSimpleCmd_Click(object sender, EventArgs e)
        {
            AddAction("SimpleCommand");
        }

        private void toolStripMenuItem_AddTextMsg_Click(object sender, EventArgs e)
        {
            AddAction("DisplayTextMessage");
        }

        private void toolStripMenuItem_AddAuditoryMsg_Click(object sender, EventArgs e)
        {
            AddAction("DisplayAuditoryMessage");
        }

        private void toolStripMenuItem_ShowPicture_Click(object sender, EventArgs e)
        {
            AddAction("ShowPicture");
        }

        private void toolStripMenuItem_PlayAudio_Click(object sender, EventArgs e)
        {
            AddAction("PlayAudio");
        }

        private void toolStripMenuItem_PlayVideo_Click(object sender, EventArgs e)
        {
            AddAction("PlayVideo");
        }

        private void toolStripMenuItem_RunProgram_Click(object sender, EventArgs e)
        {
            AddAction("RunProgram");
        }

        private void toolStripMenuItem_LaunchQuestionnaire_Click(object sender, EventArgs e)
        {
            AddAction("LaunchQuestionnaire");
        }

        private void btn_SelectApp_Click(object sender, EventArgs e)
        {
            // The filter limits the choice to *.app.xml files.
            OpenFileDialog theFileDlg = new OpenFileDialog();
            theFileDlg.Filter = "实验平台说明文件|*.app.xml";
            theFileDlg.RestoreDirectory = true;
            if (theFileDlg.ShowDialog() == DialogResult.OK)
            {
                AppFileName = RelativeToWorkingDirectory(theFileDlg.FileName);
                // The panel is rebuilt only when the read succeeds. The text box takes the path
                // either way, and Experiment.ApplicationFile takes it only on Generate or Save.
                if (Application.ReadApplication(AppFileName))
                {
                    ShowAlternativeExpConditions();
                }

                textBox_ApplicationFile.Text = AppFileName;
            }
        }

        private void btn_EditApp_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only path opens nothing. After editing, the panel reflects
            // changes only once the platform is selected again.
            if (string.IsNullOrEmpty(textBox_ApplicationFile.Text.Trim()))
            {
                return;
            }
            EditApplication EditAppForm = new EditApplication(textBox_ApplicationFile.Text);
            EditAppForm.ShowDialog();
        }

        private void btn_NewApp_Click(object sender, EventArgs e)
        {
            // An empty path opens the platform editor for a new description.
            EditApplication EditAppForm = new EditApplication("");
            EditAppForm.ShowDialog();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btn_SelectParticipantFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog theFileDlg = new OpenFileDialog();
            theFileDlg.Filter = "参试者安排文件|*.sub.txt";
            theFileDlg.RestoreDirectory = true;
            if (theFileDlg.ShowDialog() == DialogResult.OK)
            {
                ParFileName = RelativeToWorkingDirectory(theFileDlg.FileName);

                // On a successful read the panel is rebuilt from the platform's IVs, which clears
                // any checked levels. The text box takes the path even if the read fails.
                if (Experiment.Participants.ReadParticipants(ParFileName))
                {
                    ShowAlternativeExpConditions();
                }
                
                textBox_ParticipantFile.Text = ParFileName;
            }
        }

        private void btn_EditParticipantFile_Click(object sender, EventArgs e)
        {
            // Process.Start returns without waiting, and the form does not reread the participants
            // afterwards.
            System.Diagnostics.Process.Start(textBox_ParticipantFile.Text);
        }

        private void btn_NewParticipantFile_Click(object sender, EventArgs e)
        {
            SaveFileDialog theFileDlg = new SaveFileDialog();
            theFileDlg.Filter = "参试者安排文件|*.sub.txt";
            theFileDlg.RestoreDirectory = true;
            if (theFileDlg.ShowDialog() == DialogResult.OK)
            {
                // The header is built from the current IVSettings, so Apply should run first for
                // the between-subjects columns to appear.
                NewParticipantFile(theFileDlg.FileName);
            }
        }

        /// <summary>
        /// Writes the header row that ReadParticipants reads (ParticipantID, each between-subjects
        /// IV name, ExpSequence), for the participants' rows to be added below it.
        /// </summary>
        private void NewParticipantFile(string FileName)
        {
            // With between-subjects IVs A and B, the written line is
            // "ParticipantID;A;B;ExpSequence". Within-subjects IVs get no column.
            // File.WriteAllText replaces any existing file at that path.
            string Header = "ParticipantID";
            foreach (UniExpIVSetting IV in Experiment.IVSettings)
            {
                if (IV.IfBetweenSubjects)
                    Header = Header + ";" + IV.IV_Name;
            }
            File.WriteAllText(FileName, Header + ";ExpSequence" + Environment.NewLine, System.Text.Encoding.UTF8);

            // Stored relative like the other paths. Experiment.ParticipantFile picks it up only on
            // Generate or Save.
            ParFileName = RelativeToWorkingDirectory(FileName);
            textBox_ParticipantFile.Text = ParFileName;
        }

        /// <summary>
        /// Paths under the working directory are stored relative to it, and so only resolve while
        /// the working directory stays the same; the file dialogs restore it when they close. A
        /// path elsewhere, even in a folder whose name only starts with the working directory's,
        /// stays absolute.
        /// </summary>
        internal static string RelativeToWorkingDirectory(string FileName)
        {
            // Example: with working directory C:\Exp, "C:\Exp\apps\a.app.xml" becomes
            // ".\apps\a.app.xml", while "C:\Exp2\a.app.xml" stays absolute. The comparison is
            // ordinal, so a path that differs only in letter case also stays absolute.
            string theCurrentDirectory = Environment.CurrentDirectory;
            if (FileName.StartsWith(theCurrentDirectory + Path.DirectorySeparatorChar, StringComparison.Ordinal))
            {
                // Substring keeps the leading separator, so "." is joined to "\apps\a.app.xml".
                FileName = "." + FileName.Substring(theCurrentDirectory.Length);
            }
            return FileName;
        }



    }
}
