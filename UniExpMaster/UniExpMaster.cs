/*
 * A launcher window that starts the data transceiver process when it loads and offers three
 * buttons for new, edit and run of experiment project files (*.exp.xml). Each button shows a file
 * dialog and converts the chosen path with ExpDesignForm.RelativeToWorkingDirectory into
 * ExpFileName. New and edit hand the path to a non-modal ExpDesignForm, and run hands it to a
 * ProcessChartForm.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using UniExpTools;
using System.Diagnostics;

namespace UniExpMaster
{
    public class UniExpMaster : Form
    {
        /// <summary>
        /// Holds only the window opened by the latest run click; each run replaces it.
        /// </summary>
        public UniExpProcess.ProcessChartForm pcf = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button button_RunExp;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button_NewExp;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button_EditExp;
        private System.Windows.Forms.Label label2;

        public UniExpTools.UniExpTools MyTools = new UniExpTools.UniExpTools();

        /// <summary>
        /// Empty until a dialog succeeds; afterwards it keeps the last chosen path in its relative
        /// form.
        /// </summary>
        public string ExpFileName = "";

        /// <summary>
        /// Nothing shown here sets this to false, so Load always checks for the transceiver.
        /// </summary>
        bool IfStartAll = true;

        public UniExpMaster()
        {
            InitializeComponent();
            MyTools.SetLanguage(this, typeof(UniExpMaster));
        }

        #region windows event

        private void UniExpMaster_Load(object sender, EventArgs e)
        {
            if (IfStartAll)
            {
                try
                {
                    // The name has no ".exe"; when no such process is running the array is empty
                    // and one is started, so repeated launches do not add copies.
                    if (Process.GetProcessesByName("UniExpDataTransceiver").Length == 0)
                    {
                        Process.Start("UniExpDataTransceiver.exe");
                    }
                }
                catch (ArgumentException ae)
                {
                    // Errors only show a message; the form still finishes loading.
                    MessageBox.Show(ae.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // A missing UniExpDataTransceiver.exe is reported the same way.
                catch (System.ComponentModel.Win32Exception we)
                {
                    MessageBox.Show(we.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void UniExpMaster_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void toolStripMenuItem_Run_Click(object sender, EventArgs e)
        {
        }

        private void toolStripMenuItem_Edit_Click(object sender, EventArgs e)
        {
        }

        private void toolStripMenuItem_New_Click(object sender, EventArgs e)
        {
        }

        private void button_NewExp_Click(object sender, EventArgs e)
        {
            // 创建新实验项目
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "实验项目文件|*.exp.xml";
            sfd.Title = "新建实验项目文件";
            // Restoring the directory after the dialog keeps the working directory unchanged,
            // which the relative path conversion below depends on.
            sfd.RestoreDirectory = true;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // SaveFileDialog creates no file; only the name goes to the designer.
                this.ExpFileName = ExpDesignForm.RelativeToWorkingDirectory(sfd.FileName);
                ExpDesignForm edf = new ExpDesignForm();
                edf.ExpFileName = this.ExpFileName;
                // Show is non-modal, so several designer windows can be open at once.
                edf.Show();
            }
        }

        private void button_EditExp_Click(object sender, EventArgs e)
        {
            // 编辑已有实验项目
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "实验项目文件|*.exp.xml";
            ofd.Title = "编辑实验项目文件";
            ofd.RestoreDirectory = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.ExpFileName = ExpDesignForm.RelativeToWorkingDirectory(ofd.FileName);

                ExpDesignForm edf = new ExpDesignForm();
                edf.ExpFileName = this.ExpFileName;
                edf.Show();
            }
        }

        private void button_RunExp_Click(object sender, EventArgs e)
        {
            // 运行实验项目
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "实验项目文件|*.exp.xml";
            ofd.Title = "运行实验项目文件";
            ofd.RestoreDirectory = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.ExpFileName = ExpDesignForm.RelativeToWorkingDirectory(ofd.FileName);

                // An earlier run window stays open, but pcf no longer refers to it.
                this.pcf = new UniExpProcess.ProcessChartForm();
                this.pcf.ExpFileName = this.ExpFileName;
                this.pcf.Show();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The buttons sit in row 1 at columns 1, 3 and 5, with each label directly below in row 2.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UniExpMaster));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.button_RunExp = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.button_NewExp = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.button_EditExp = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.button_RunExp, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 5, 2);
            this.tableLayoutPanel1.Controls.Add(this.button_NewExp, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.button_EditExp, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.label2, 3, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // button_RunExp
            // 
            resources.ApplyResources(this.button_RunExp, "button_RunExp");
            this.button_RunExp.Name = "button_RunExp";
            this.button_RunExp.UseVisualStyleBackColor = true;
            this.button_RunExp.Click += new System.EventHandler(this.button_RunExp_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // button_NewExp
            // 
            resources.ApplyResources(this.button_NewExp, "button_NewExp");
            this.button_NewExp.Name = "button_NewExp";
            this.button_NewExp.UseVisualStyleBackColor = true;
            this.button_NewExp.Click += new System.EventHandler(this.button_NewExp_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // button_EditExp
            // 
            resources.ApplyResources(this.button_EditExp, "button_EditExp");
            this.button_EditExp.Name = "button_EditExp";
            this.button_EditExp.UseVisualStyleBackColor = true;
            this.button_EditExp.Click += new System.EventHandler(this.button_EditExp_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // UniExpMaster
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UniExpMaster";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UniExpMaster_FormClosing);
            this.Load += new System.EventHandler(this.UniExpMaster_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
