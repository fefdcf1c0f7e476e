/*
 * A dialog for editing one UniExpApplication: its name, description and a dictionary of
 * independent variables, each mapping a name to its levels text. The constructor loads the model
 * from a file if one is given, and Load copies it into the controls. The list box mirrors the IVs
 * dictionary as "name:levels" strings. Add and Remove change the list and the dictionary together,
 * while name and description reach the model only when saving. Save writes to AppFileName, or
 * falls back to Save As when no file is known yet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using UniExpProcess;

namespace UniExpMaster
{
    public class EditApplication : Form
    {
        /// <summary>
        /// Empty or null means no file has been chosen yet, so Save goes through Save As, which
        /// stores the path it gets back from ExpDesignForm.RelativeToWorkingDirectory.
        /// </summary>
        public string AppFileName;
        private IContainer components;
        private TextBox textBox_ApplicationName;
        private TextBox textBox_Description;
        public Label label_AppName;
        public Label label2;
        internal ListBox listBox_IVs;
        internal Label Label4;
        private TextBox textBox_IV_Name;
        public Label label1;
        public Label label3;
        private TextBox textBox_IV_Levels;
        public Label label5;
        private Button btn_Add;
        private Button btn_Remove;
        private Button btn_SaveAsApp;
        private Button btn_Cancel;
        private Button btn_SaveApp;
        /// <summary>
        /// Stays a new, default application when no existing file was given, so the form starts
        /// empty.
        /// </summary>
        public UniExpApplication CurrentApplication = new UniExpApplication();

        public EditApplication(string AppFile)
        {
            InitializeComponent();
            this.AppFileName = AppFile;
            if ((!string.IsNullOrEmpty(AppFileName)) && (File.Exists(AppFileName)))
            {
                CurrentApplication.ReadApplication(AppFileName);
            }
        }

        private void EditApplication_Load(object sender, EventArgs e)
        {
            textBox_ApplicationName.Text = CurrentApplication.Name;
            textBox_Description.Text = CurrentApplication.Description;
            if (CurrentApplication.IVs.Count > 0)
            {
                string firstIV = "";
                foreach (string IVName in CurrentApplication.IVs.Keys)
                {
                    if (string.IsNullOrEmpty(firstIV))
                    {
                        firstIV = IVName;
                    }
                    listBox_IVs.Items.Add(IVName + ":" + CurrentApplication.IVs[IVName]);
                }
                // Selecting index 0 also fires SelectedIndexChanged, which fills the two IV boxes;
                // the next two lines set the same values.
                listBox_IVs.SelectedIndex = 0;
                textBox_IV_Name.Text = firstIV;
                textBox_IV_Levels.Text = CurrentApplication.IVs[firstIV];

            }

        }

        /// <summary>
        /// Splits at the first colon, so levels may contain colons: "Color:red,green" gives name
        /// "Color" and levels "red,green".
        /// </summary>
        private void listBox_IVs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBox_IVs.SelectedIndices.Count > 0)
            {
                string IVText = listBox_IVs.Items[listBox_IVs.SelectedIndex].ToString();
                textBox_IV_Name.Text = IVText.Substring(0, IVText.IndexOf(":"));
                textBox_IV_Levels.Text = IVText.Substring(IVText.IndexOf(":") + 1);
            }
        }

        private void btn_Add_Click(object sender, EventArgs e)
        {
            string newIV = textBox_IV_Name.Text + ":" + textBox_IV_Levels.Text;
            int i = 0;
            for (; i < listBox_IVs.Items.Count; i++)
            {
                // Matches on name plus colon, so "A" does not match an entry for "AB".
                if (listBox_IVs.Items[i].ToString().StartsWith(textBox_IV_Name.Text + ":")) break;
            }
            if (i == listBox_IVs.Items.Count)
            {
                listBox_IVs.Items.Add(newIV);
            }
            else
            {
                // Replacing in place keeps an updated IV at its old position in the list.
                listBox_IVs.Items[i] = newIV;
            }
            // The dictionary is keyed by name only: adding an existing name gives it the new
            // levels, here as in the list.
            CurrentApplication.IVs[textBox_IV_Name.Text] = textBox_IV_Levels.Text;
        }

        /// <summary>
        /// Removes only an entry whose name and levels both equal the boxes; if the levels text was
        /// edited after selecting, nothing is removed from the list or the dictionary.
        /// </summary>
        private void btn_Remove_Click(object sender, EventArgs e)
        {
            string oldIV = textBox_IV_Name.Text + ":" + textBox_IV_Levels.Text;
            int i = 0;
            for (; i < listBox_IVs.Items.Count; i++)
            {
                if (oldIV == listBox_IVs.Items[i].ToString()) break;
            }
            if (i < listBox_IVs.Items.Count)
            {
                listBox_IVs.Items.RemoveAt(i);
            }
            if (CurrentApplication.IVs.ContainsKey(textBox_IV_Name.Text) &&
                CurrentApplication.IVs[textBox_IV_Name.Text] == textBox_IV_Levels.Text)
            {
                CurrentApplication.IVs.Remove(textBox_IV_Name.Text);
            }
        }


        private void btn_SaveApp_Click(object sender, EventArgs e)
        {
            // Name and description are copied from the boxes here, because typing in them does not
            // update the model.
            CurrentApplication.Name = textBox_ApplicationName.Text;
            CurrentApplication.Description = textBox_Description.Text;

            if (!string.IsNullOrEmpty(AppFileName))
            {
                CurrentApplication.SaveApplication(AppFileName);
            }
            else
            {
                btn_SaveAsApp_Click(sender, e);
            }
        }

        private void btn_SaveAsApp_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "实验平台说明文件|*.app.xml";
            sfd.Title = "保存实验平台说明文件";
            sfd.RestoreDirectory = true;
            // A cancelled dialog leaves AppFileName and the model unchanged.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // Once set, later Save clicks write to this file without asking again.
                AppFileName = ExpDesignForm.RelativeToWorkingDirectory(sfd.FileName);

                CurrentApplication.Name = textBox_ApplicationName.Text;
                CurrentApplication.Description = textBox_Description.Text;
                CurrentApplication.SaveApplication(AppFileName);
            }
        }

        /// <summary>
        /// Releases the components container before the base form disposes its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Cancel has DialogResult.Cancel, so it closes the form when it is shown modally, without
        /// saving.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox_ApplicationName = new TextBox();
            this.textBox_Description = new TextBox();
            this.label_AppName = new Label();
            this.label2 = new Label();
            this.listBox_IVs = new ListBox();
            this.Label4 = new Label();
            this.textBox_IV_Name = new TextBox();
            this.label1 = new Label();
            this.label3 = new Label();
            this.textBox_IV_Levels = new TextBox();
            this.label5 = new Label();
            this.btn_Add = new Button();
            this.btn_Remove = new Button();
            this.btn_SaveAsApp = new Button();
            this.btn_Cancel = new Button();
            this.btn_SaveApp = new Button();
            this.SuspendLayout();
            // 
            // textBox_ApplicationName
            // 
            this.textBox_ApplicationName.Location = new Point(131, 12);
            this.textBox_ApplicationName.Name = "textBox_ApplicationName";
            this.textBox_ApplicationName.Size = new Size(526, 25);
            this.textBox_ApplicationName.TabIndex = 25;
            // 
            // textBox_Description
            // 
            this.textBox_Description.Location = new Point(131, 46);
            this.textBox_Description.Name = "textBox_Description";
            this.textBox_Description.Size = new Size(526, 25);
            this.textBox_Description.TabIndex = 26;
            // 
            // label_AppName
            // 
            this.label_AppName.AutoSize = true;
            this.label_AppName.Location = new Point(13, 15);
            this.label_AppName.Name = "label_AppName";
            this.label_AppName.Size = new Size(112, 15);
            this.label_AppName.TabIndex = 23;
            this.label_AppName.Text = "任务平台名称：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(13, 49);
            this.label2.Name = "label2";
            this.label2.Size = new Size(112, 15);
            this.label2.TabIndex = 24;
            this.label2.Text = "任务平台说明：";
            // 
            // listBox_IVs
            // 
            this.listBox_IVs.FormattingEnabled = true;
            this.listBox_IVs.ItemHeight = 15;
            this.listBox_IVs.Location = new Point(16, 216);
            this.listBox_IVs.Margin = new Padding(4);
            this.listBox_IVs.Name = "listBox_IVs";
            this.listBox_IVs.Size = new Size(641, 169);
            this.listBox_IVs.TabIndex = 33;
            this.listBox_IVs.SelectedIndexChanged += new EventHandler(this.listBox_IVs_SelectedIndexChanged);
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new Point(13, 88);
            this.Label4.Margin = new Padding(4, 0, 4, 0);
            this.Label4.Name = "Label4";
            this.Label4.Size = new Size(112, 15);
            this.Label4.TabIndex = 32;
            this.Label4.Text = "可设置自变量：";
            // 
            // textBox_IV_Name
            // 
            this.textBox_IV_Name.Location = new Point(131, 115);
            this.textBox_IV_Name.Name = "textBox_IV_Name";
            this.textBox_IV_Name.Size = new Size(346, 25);
            this.textBox_IV_Name.TabIndex = 35;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(28, 118);
            this.label1.Name = "label1";
            this.label1.Size = new Size(97, 15);
            this.label1.TabIndex = 34;
            this.label1.Text = "自变量名称：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(28, 152);
            this.label3.Name = "label3";
            this.label3.Size = new Size(97, 15);
            this.label3.TabIndex = 34;
            this.label3.Text = "自变量水平：";
            // 
            // textBox_IV_Levels
            // 
            this.textBox_IV_Levels.Location = new Point(131, 149);
            this.textBox_IV_Levels.Name = "textBox_IV_Levels";
            this.textBox_IV_Levels.Size = new Size(346, 25);
            this.textBox_IV_Levels.TabIndex = 35;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(28, 181);
            this.label5.Name = "label5";
            this.label5.Size = new Size(226, 15);
            this.label5.TabIndex = 34;
            this.label5.Text = "（水平之间用英文符号\",\"分开）";
            // 
            // btn_Add
            // 
            this.btn_Add.Location = new Point(492, 148);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new Size(70, 30);
            this.btn_Add.TabIndex = 36;
            this.btn_Add.Text = "添加";
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Click += new EventHandler(this.btn_Add_Click);
            // 
            // btn_Remove
            // 
            this.btn_Remove.Location = new Point(582, 148);
            this.btn_Remove.Name = "btn_Remove";
            this.btn_Remove.Size = new Size(70, 30);
            this.btn_Remove.TabIndex = 36;
            this.btn_Remove.Text = "删除";
            this.btn_Remove.UseVisualStyleBackColor = true;
            this.btn_Remove.Click += new EventHandler(this.btn_Remove_Click);
            // 
            // btn_SaveAsApp
            // 
            this.btn_SaveAsApp.Location = new Point(270, 407);
            this.btn_SaveAsApp.Name = "btn_SaveAsApp";
            this.btn_SaveAsApp.Size = new Size(94, 30);
            this.btn_SaveAsApp.TabIndex = 37;
            this.btn_SaveAsApp.Text = "另存为...";
            this.btn_SaveAsApp.UseVisualStyleBackColor = true;
            this.btn_SaveAsApp.Click += new EventHandler(this.btn_SaveAsApp_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new Point(423, 407);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(70, 30);
            this.btn_Cancel.TabIndex = 38;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.DialogResult = DialogResult.Cancel;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // btn_SaveApp
            // 
            this.btn_SaveApp.Location = new Point(184, 406);
            this.btn_SaveApp.Name = "btn_SaveApp";
            this.btn_SaveApp.Size = new Size(70, 30);
            this.btn_SaveApp.TabIndex = 39;
            this.btn_SaveApp.Text = "保存";
            this.btn_SaveApp.UseVisualStyleBackColor = true;
            this.btn_SaveApp.Click += new EventHandler(this.btn_SaveApp_Click);
            // 
            // EditApplication
            // 
            this.AutoScaleDimensions = new SizeF(8F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(679, 451);
            this.Controls.Add(this.btn_SaveAsApp);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_SaveApp);
            this.Controls.Add(this.btn_Remove);
            this.Controls.Add(this.btn_Add);
            this.Controls.Add(this.textBox_IV_Levels);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox_IV_Name);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBox_IVs);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.textBox_ApplicationName);
            this.Controls.Add(this.textBox_Description);
            this.Controls.Add(this.label_AppName);
            this.Controls.Add(this.label2);
            this.Name = "EditApplication";
            this.Text = "编辑任务平台说明";
            this.Load += new EventHandler(this.EditApplication_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
