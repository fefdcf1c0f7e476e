namespace UniExpMaster
{
    partial class ExpDesignForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_Description = new System.Windows.Forms.TextBox();
            this.textBox_ExperimenterName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_ApplicationFile = new System.Windows.Forms.TextBox();
            this.btn_SelectApp = new System.Windows.Forms.Button();
            this.label_TrialNum = new System.Windows.Forms.Label();
            this.comboBox_ParticipantNum = new System.Windows.Forms.ComboBox();
            this.btn_ApplyExpCond = new System.Windows.Forms.Button();
            this.label_ExpName = new System.Windows.Forms.Label();
            this.textBox_ExpName = new System.Windows.Forms.TextBox();
            this.panel_ExpCond = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.btn_GenExp = new System.Windows.Forms.Button();
            this.btn_SaveExp = new System.Windows.Forms.Button();
            this.btn_SaveAsExp = new System.Windows.Forms.Button();
            this.label_ParticipantNum = new System.Windows.Forms.Label();
            this.maskedTextBox_TrialNum = new System.Windows.Forms.MaskedTextBox();
            this.contextMenuStrip_TreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem_SetCountdown = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SetTimePressure = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_SimpleCmd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_DisplayTextMsg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_DisplayAuditoryMsg = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_ShowPicture = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_PlayAudio = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_PlayVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_RunProgram = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem_LaunchQuestionnaire = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_EditApp = new System.Windows.Forms.Button();
            this.btn_NewApp = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_ParticipantFile = new System.Windows.Forms.TextBox();
            this.btn_SelectParticipantFile = new System.Windows.Forms.Button();
            this.btn_EditParticipantFile = new System.Windows.Forms.Button();
            this.btn_NewParticipantFile = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.treeview_ExpProcedure = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.textBox_SettingText = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.contextMenuStrip_TreeView.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 15);
            this.label2.TabIndex = 4;
            this.label2.Text = "实验说明：";
            // 
            // textBox_Description
            // 
            this.textBox_Description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_Description.Location = new System.Drawing.Point(100, 41);
            this.textBox_Description.Name = "textBox_Description";
            this.textBox_Description.Size = new System.Drawing.Size(946, 25);
            this.textBox_Description.TabIndex = 16;
            // 
            // textBox_ExperimenterName
            // 
            this.textBox_ExperimenterName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_ExperimenterName.Location = new System.Drawing.Point(962, 78);
            this.textBox_ExperimenterName.Name = "textBox_ExperimenterName";
            this.textBox_ExperimenterName.Size = new System.Drawing.Size(84, 25);
            this.textBox_ExperimenterName.TabIndex = 18;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(874, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 15);
            this.label3.TabIndex = 17;
            this.label3.Text = "主试姓名：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(142, 15);
            this.label4.TabIndex = 19;
            this.label4.Text = "任务平台说明文件：";
            // 
            // textBox_ApplicationFile
            // 
            this.textBox_ApplicationFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_ApplicationFile.Location = new System.Drawing.Point(160, 76);
            this.textBox_ApplicationFile.Name = "textBox_ApplicationFile";
            this.textBox_ApplicationFile.Size = new System.Drawing.Size(490, 25);
            this.textBox_ApplicationFile.TabIndex = 20;
            // 
            // btn_SelectApp
            // 
            this.btn_SelectApp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SelectApp.Location = new System.Drawing.Point(666, 73);
            this.btn_SelectApp.Name = "btn_SelectApp";
            this.btn_SelectApp.Size = new System.Drawing.Size(60, 30);
            this.btn_SelectApp.TabIndex = 21;
            this.btn_SelectApp.Text = "...";
            this.btn_SelectApp.UseVisualStyleBackColor = true;
            this.btn_SelectApp.Click += new System.EventHandler(this.btn_SelectApp_Click);
            // 
            // label_TrialNum
            // 
            this.label_TrialNum.AutoSize = true;
            this.label_TrialNum.Location = new System.Drawing.Point(350, 646);
            this.label_TrialNum.Name = "label_TrialNum";
            this.label_TrialNum.Size = new System.Drawing.Size(52, 15);
            this.label_TrialNum.TabIndex = 19;
            this.label_TrialNum.Text = "试次：";
            // 
            // comboBox_ParticipantNum
            // 
            this.comboBox_ParticipantNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));   
            this.comboBox_ParticipantNum.FormattingEnabled = true;
            this.comboBox_ParticipantNum.Location = new System.Drawing.Point(258, 642);
            this.comboBox_ParticipantNum.Name = "comboBox_ParticipantNum";
            this.comboBox_ParticipantNum.Size = new System.Drawing.Size(73, 23);
            this.comboBox_ParticipantNum.TabIndex = 22;
            this.comboBox_ParticipantNum.Text = "0";
            this.comboBox_ParticipantNum.SelectedIndexChanged += new System.EventHandler(this.comboBox_ParticipantNum_SelectedIndexChanged);
            // 
            // btn_ApplyExpCond
            // 
            this.btn_ApplyExpCond.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this.btn_ApplyExpCond.Location = new System.Drawing.Point(3, 639);
            this.btn_ApplyExpCond.Name = "btn_ApplyExpCond";
            this.btn_ApplyExpCond.Size = new System.Drawing.Size(138, 30);
            this.btn_ApplyExpCond.TabIndex = 21;
            this.btn_ApplyExpCond.Text = "应用以上设置";
            this.btn_ApplyExpCond.UseVisualStyleBackColor = true;
            this.btn_ApplyExpCond.Click += new System.EventHandler(this.btn_ApplyExpCond_Click);
            // 
            // label_ExpName
            // 
            this.label_ExpName.AutoSize = true;
            this.label_ExpName.Location = new System.Drawing.Point(12, 12);
            this.label_ExpName.Name = "label_ExpName";
            this.label_ExpName.Size = new System.Drawing.Size(82, 15);
            this.label_ExpName.TabIndex = 4;
            this.label_ExpName.Text = "实验名称：";
            // 
            // textBox_ExpName
            // 
            this.textBox_ExpName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_ExpName.Location = new System.Drawing.Point(100, 9);
            this.textBox_ExpName.Name = "textBox_ExpName";
            this.textBox_ExpName.Size = new System.Drawing.Size(946, 25);
            this.textBox_ExpName.TabIndex = 16;
            // 
            // panel_ExpCond
            // 
            this.panel_ExpCond.AutoScroll = true;
            this.panel_ExpCond.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_ExpCond.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_ExpCond.Location = new System.Drawing.Point(3, 201);
            this.panel_ExpCond.Name = "panel_ExpCond";
            this.panel_ExpCond.Size = new System.Drawing.Size(467, 429);
            this.panel_ExpCond.TabIndex = 23;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 180);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(82, 15);
            this.label5.TabIndex = 24;
            this.label5.Text = "实验条件：";
            // 
            // btn_GenExp
            // 
            this.btn_GenExp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_GenExp.Location = new System.Drawing.Point(528, 639);
            this.btn_GenExp.Name = "btn_GenExp";
            this.btn_GenExp.Size = new System.Drawing.Size(165, 28);
            this.btn_GenExp.TabIndex = 21;
            this.btn_GenExp.Text = "生成初始实验流程";
            this.btn_GenExp.UseVisualStyleBackColor = true;
            this.btn_GenExp.Click += new System.EventHandler(this.btn_GenExp_Click);
            // 
            // btn_SaveExp
            // 
            this.btn_SaveExp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.btn_SaveExp.Location = new System.Drawing.Point(773, 638);
            this.btn_SaveExp.Name = "btn_SaveExp";
            this.btn_SaveExp.Size = new System.Drawing.Size(60, 30);
            this.btn_SaveExp.TabIndex = 21;
            this.btn_SaveExp.Text = "保存";
            this.btn_SaveExp.UseVisualStyleBackColor = true;
            this.btn_SaveExp.Click += new System.EventHandler(this.btn_SaveExp_Click);
            // 
            // btn_SaveAsExp
            // 
            this.btn_SaveAsExp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.btn_SaveAsExp.Location = new System.Drawing.Point(859, 639);
            this.btn_SaveAsExp.Name = "btn_SaveAsExp";
            this.btn_SaveAsExp.Size = new System.Drawing.Size(97, 30);
            this.btn_SaveAsExp.TabIndex = 21;
            this.btn_SaveAsExp.Text = "另存为...";
            this.btn_SaveAsExp.UseVisualStyleBackColor = true;
            this.btn_SaveAsExp.Click += new System.EventHandler(this.btn_SaveAsExp_Click);
            // 
            // label_ParticipantNum
            // 
            this.label_ParticipantNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));  
            this.label_ParticipantNum.AutoSize = true;
            this.label_ParticipantNum.Location = new System.Drawing.Point(155, 646);
            this.label_ParticipantNum.Name = "label_ParticipantNum";
            this.label_ParticipantNum.Size = new System.Drawing.Size(97, 15);
            this.label_ParticipantNum.TabIndex = 19;
            this.label_ParticipantNum.Text = "参试者人数：";
            // 
            // maskedTextBox_TrialNum
            // 
            this.maskedTextBox_TrialNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left))); 
            this.maskedTextBox_TrialNum.Location = new System.Drawing.Point(408, 642);
            this.maskedTextBox_TrialNum.Mask = "999";
            this.maskedTextBox_TrialNum.Name = "maskedTextBox_TrialNum";
            this.maskedTextBox_TrialNum.Size = new System.Drawing.Size(61, 25);
            this.maskedTextBox_TrialNum.TabIndex = 25;
            // 
            // contextMenuStrip_TreeView
            // 
            this.contextMenuStrip_TreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_SetCountdown,
            this.toolStripMenuItem_SetTimePressure,
            this.toolStripMenuItem_SimpleCmd,
            this.toolStripMenuItem_DisplayTextMsg,
            this.toolStripMenuItem_DisplayAuditoryMsg,
            this.toolStripMenuItem_ShowPicture,
            this.toolStripMenuItem_PlayAudio,
            this.toolStripMenuItem_PlayVideo,
            this.toolStripMenuItem_RunProgram,
            this.toolStripMenuItem_LaunchQuestionnaire});
            this.contextMenuStrip_TreeView.Name = "contextMenuStrip_TreeView";
            this.contextMenuStrip_TreeView.Size = new System.Drawing.Size(169, 244);
            this.contextMenuStrip_TreeView.Text = "添加动作";
            // 
            // toolStripMenuItem_SetCountdown
            // 
            this.toolStripMenuItem_SetCountdown.Name = "toolStripMenuItem_SetCountdown";
            this.toolStripMenuItem_SetCountdown.Size = new System.Drawing.Size(168, 24);
            this.toolStripMenuItem_SetCountdown.Text = "设置倒计时";
            this.toolStripMenuItem_SetCountdown.Click += new System.EventHandler(this.toolStripMenuItem_SetCountdown_Click);
            // 
            // toolStripMenuItem_SetTimePressure
            // 
            this.toolStripMenuItem_SetTimePressure.Name = "toolStripMenuItem_SetTimePressure";
            this.toolStripMenuItem_SetTimePressure.Size = new System.Drawing.Size(168, 24);
            this.toolStripMenuItem_SetTimePressure.Text = "设置时间压力";
            this.toolStripMenuItem_SetTimePressure.Click += new System.EventHandler(this.toolStripMenuItem_SetTimePressure_Click);
            // 
            // toolStripMenuItem_SimpleCmd
            // 
            this.toolStripMenuItem_SimpleCmd.Name = "toolStripMenuItem_SimpleCmd";
            this.toolStripMenuItem_SimpleCmd.Size = new System.Drawing.Size(168, 24);
            this.toolStripMenuItem_SimpleCmd.Text = "简单命令";
            this.toolStripMenuItem_SimpleCmd.Click += new System.EventHandler(this.toolStripMenuItem_AddSimpleCmd_Click);
            // 
            // toolStripMenuItem_DisplayTextMsg
            // 
            this.toolStripMenuItem_DisplayTextMsg.Name = "toolStripMenuItem_DisplayTextMsg";
            this.toolStripMenuItem_DisplayTextMsg.Size = new System.Drawing.Size(168, 24);
            this.toolStripMenuItem_DisplayTextMsg.Text = "显示文本信息";
            this.toolStripMenuItem_DisplayTextMsg.Click += new System.EventHandler(this.toolStripMenuItem_AddTextMsg_Click);
            // 
            // toolStripMenuItem_DisplayAuditoryMsg
            // 
            this.toolStripMenuItem_DisplayAuditoryMsg.Name = "toolStripMenuItem_DisplayAuditoryMsg";
            this.toolStripMenuItem_DisplayAuditoryMsg.Size = new System.Drawing.Size(168, 24);
            this.toolStripMenuItem_DisplayAuditoryMsg.Text = "显示声音信息";
            this.toolStripMenuItem_DisplayAuditoryMsg.Click += new System.EventHandler(this.toolStripMenuItem_AddAuditoryMsg_Click);
            // 
            // toolStripMenuItem_ShowPicture
            // 
            this.toolStripMenuItem_ShowPicture.Name = "toolStripMenuItem_ShowPicture";
            this.toolStripMenuItem_ShowPicture.Size = new System.Drawing.Size(168, 24);
            this.toolStripMenuItem_ShowPicture.Text = "显示图片";
            this.toolStripMenuItem_ShowPicture.Click += new System.EventHandler(this.toolStripMenuItem_ShowPicture_Click);
            // 
            // toolStripMenuItem_PlayAudio
            // 
            this.toolStripMenuItem_PlayAudio.Name = "toolStripMenuItem_PlayAudio";
            this.toolStripMenuItem_PlayAudio.Size = new System.Drawing.Size(168, 24);
            this.toolStripMenuItem_PlayAudio.Text = "播放音频";
            this.toolStripMenuItem_PlayAudio.Click += new System.EventHandler(this.toolStripMenuItem_PlayAudio_Click);
            // 
            // toolStripMenuItem_PlayVideo
            // 
            this.toolStripMenuItem_PlayVideo.Name = "toolStripMenuItem_PlayVideo";
            this.toolStripMenuItem_PlayVideo.Size = new System.Drawing.Size(168, 24);
            this.toolStripMenuItem_PlayVideo.Text = "播放视频";
            this.toolStripMenuItem_PlayVideo.Click += new System.EventHandler(this.toolStripMenuItem_PlayVideo_Click);
            // 
            // toolStripMenuItem_RunProgram
            // 
            this.toolStripMenuItem_RunProgram.Name = "toolStripMenuItem_RunProgram";
            this.toolStripMenuItem_RunProgram.Size = new System.Drawing.Size(168, 24);
            this.toolStripMenuItem_RunProgram.Text = "运行程序";
            this.toolStripMenuItem_RunProgram.Click += new System.EventHandler(this.toolStripMenuItem_RunProgram_Click);
            // 
            // toolStripMenuItem_LaunchQuestionnaire
            // 
            this.toolStripMenuItem_LaunchQuestionnaire.Name = "toolStripMenuItem_LaunchQuestionnaire";
            this.toolStripMenuItem_LaunchQuestionnaire.Size = new System.Drawing.Size(168, 24);
            this.toolStripMenuItem_LaunchQuestionnaire.Text = "问卷测量";
            this.toolStripMenuItem_LaunchQuestionnaire.Click += new System.EventHandler(this.toolStripMenuItem_LaunchQuestionnaire_Click);
            // 
            // btn_EditApp
            // 
            this.btn_EditApp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));  
            this.btn_EditApp.Location = new System.Drawing.Point(734, 73);
            this.btn_EditApp.Name = "btn_EditApp";
            this.btn_EditApp.Size = new System.Drawing.Size(60, 30);
            this.btn_EditApp.TabIndex = 21;
            this.btn_EditApp.Text = "编辑";
            this.btn_EditApp.UseVisualStyleBackColor = true;
            this.btn_EditApp.Click += new System.EventHandler(this.btn_EditApp_Click);
            // 
            // btn_NewApp
            // 
            this.btn_NewApp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));  
            this.btn_NewApp.Location = new System.Drawing.Point(803, 73);
            this.btn_NewApp.Name = "btn_NewApp";
            this.btn_NewApp.Size = new System.Drawing.Size(60, 30);
            this.btn_NewApp.TabIndex = 21;
            this.btn_NewApp.Text = "新建";
            this.btn_NewApp.UseVisualStyleBackColor = true;
            this.btn_NewApp.Click += new System.EventHandler(this.btn_NewApp_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))); 
            this.btn_Cancel.Location = new System.Drawing.Point(968, 639);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(60, 30);
            this.btn_Cancel.TabIndex = 21;
            this.btn_Cancel.Text = "取消";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(27, 116);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(127, 15);
            this.label6.TabIndex = 19;
            this.label6.Text = "参试者安排文件：";
            // 
            // textBox_ParticipantFile
            // 
            this.textBox_ParticipantFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_ParticipantFile.Location = new System.Drawing.Point(160, 110);
            this.textBox_ParticipantFile.Name = "textBox_ParticipantFile";
            this.textBox_ParticipantFile.Size = new System.Drawing.Size(490, 25);
            this.textBox_ParticipantFile.TabIndex = 20;
            // 
            // btn_SelectParticipantFile
            // 
            this.btn_SelectParticipantFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_SelectParticipantFile.Location = new System.Drawing.Point(666, 107);
            this.btn_SelectParticipantFile.Name = "btn_SelectParticipantFile";
            this.btn_SelectParticipantFile.Size = new System.Drawing.Size(60, 30);
            this.btn_SelectParticipantFile.TabIndex = 21;
            this.btn_SelectParticipantFile.Text = "...";
            this.btn_SelectParticipantFile.UseVisualStyleBackColor = true;
            this.btn_SelectParticipantFile.Click += new System.EventHandler(this.btn_SelectParticipantFile_Click);
            // 
            // btn_EditParticipantFile
            // 
            this.btn_EditParticipantFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
            this.btn_EditParticipantFile.Location = new System.Drawing.Point(734, 107);
            this.btn_EditParticipantFile.Name = "btn_EditParticipantFile";
            this.btn_EditParticipantFile.Size = new System.Drawing.Size(60, 30);
            this.btn_EditParticipantFile.TabIndex = 21;
            this.btn_EditParticipantFile.Text = "编辑";
            this.btn_EditParticipantFile.UseVisualStyleBackColor = true;
            this.btn_EditParticipantFile.Click += new System.EventHandler(this.btn_EditParticipantFile_Click);
            // 
            // btn_NewParticipantFile
            // 
            this.btn_NewParticipantFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right))); 
            this.btn_NewParticipantFile.Location = new System.Drawing.Point(803, 107);
            this.btn_NewParticipantFile.Name = "btn_NewParticipantFile";
            this.btn_NewParticipantFile.Size = new System.Drawing.Size(60, 30);
            this.btn_NewParticipantFile.TabIndex = 21;
            this.btn_NewParticipantFile.Text = "新建";
            this.btn_NewParticipantFile.UseVisualStyleBackColor = true;
            this.btn_NewParticipantFile.Click += new System.EventHandler(this.btn_NewParticipantFile_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 44.29906F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55.70094F));
            this.tableLayoutPanel1.Controls.Add(this.treeview_ExpProcedure, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel_ExpCond, 0, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90.49586F));  
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.504132F))  ;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 435F));        
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F)); 
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F)); 
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1070, 674);
            this.tableLayoutPanel1.TabIndex = 26;
            // 
            // treeview_ExpProcedure
            // 
            this.treeview_ExpProcedure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeview_ExpProcedure.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeview_ExpProcedure.HideSelection = false;
            this.treeview_ExpProcedure.Location = new System.Drawing.Point(476, 201);
            this.treeview_ExpProcedure.Name = "treeview_ExpProcedure";
            this.treeview_ExpProcedure.Size = new System.Drawing.Size(591, 429);
            this.treeview_ExpProcedure.TabIndex = 2;
            this.treeview_ExpProcedure.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeview_ExpProcedure_DrawNode);
            this.treeview_ExpProcedure.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeview_ExpProcedure_NodeMouseClick);
            this.treeview_ExpProcedure.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeview_ExpProcedure_NodeMouseDoubleClick);
            this.treeview_ExpProcedure.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeview_ExpProcedure_MouseUp);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(476, 180);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 15);
            this.label1.TabIndex = 3;
            this.label1.Text = "实验流程：";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(724, 151);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(147, 15);
            this.label18.TabIndex = 32;
            this.label18.Text = "（如：X:Yes;Y:20）";
            // 
            // textBox_SettingText
            // 
            this.textBox_SettingText.Location = new System.Drawing.Point(160, 145);
            this.textBox_SettingText.Name = "textBox_SettingText";
            this.textBox_SettingText.Size = new System.Drawing.Size(559, 25);
            this.textBox_SettingText.TabIndex = 31;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(72, 148);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(82, 15);
            this.label7.TabIndex = 30;
            this.label7.Text = "全局设置：";
            // 
            // ExpDesignForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1071, 673);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.textBox_SettingText);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.maskedTextBox_TrialNum);
            this.Controls.Add(this.comboBox_ParticipantNum);
            this.Controls.Add(this.btn_SaveAsExp);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_SaveExp);
            this.Controls.Add(this.btn_GenExp);
            this.Controls.Add(this.btn_ApplyExpCond);
            this.Controls.Add(this.btn_NewParticipantFile);
            this.Controls.Add(this.btn_NewApp);
            this.Controls.Add(this.btn_EditParticipantFile);
            this.Controls.Add(this.btn_EditApp);
            this.Controls.Add(this.btn_SelectParticipantFile);
            this.Controls.Add(this.btn_SelectApp);
            this.Controls.Add(this.textBox_ParticipantFile);
            this.Controls.Add(this.textBox_ApplicationFile);
            this.Controls.Add(this.label_ParticipantNum);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label_TrialNum);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBox_ExperimenterName);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBox_ExpName);
            this.Controls.Add(this.textBox_Description);
            this.Controls.Add(this.label_ExpName);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ExpDesignForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "实验项目编辑";
            this.Load += new System.EventHandler(this.ExpDesignForm_Load);
            this.contextMenuStrip_TreeView.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        public System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_Description;
        private System.Windows.Forms.TextBox textBox_ExperimenterName;
        public System.Windows.Forms.Label label3;
        public System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox_ApplicationFile;
        private System.Windows.Forms.Button btn_SelectApp;
        public System.Windows.Forms.Label label_TrialNum;
        private System.Windows.Forms.ComboBox comboBox_ParticipantNum;
        private System.Windows.Forms.Button btn_ApplyExpCond;
        public System.Windows.Forms.Label label_ExpName;
        private System.Windows.Forms.TextBox textBox_ExpName;
        private System.Windows.Forms.Panel panel_ExpCond;
        public System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btn_GenExp;
        private System.Windows.Forms.Button btn_SaveExp;
        private System.Windows.Forms.Button btn_SaveAsExp;
        public System.Windows.Forms.Label label_ParticipantNum;
        private System.Windows.Forms.MaskedTextBox maskedTextBox_TrialNum;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip_TreeView;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SetCountdown;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SetTimePressure;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_SimpleCmd;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_DisplayTextMsg;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_DisplayAuditoryMsg;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_ShowPicture;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_PlayVideo;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_RunProgram;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_LaunchQuestionnaire;
        private System.Windows.Forms.Button btn_EditApp;
        private System.Windows.Forms.Button btn_NewApp;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_PlayAudio;
        public System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox_ParticipantFile;
        private System.Windows.Forms.Button btn_SelectParticipantFile;
        private System.Windows.Forms.Button btn_EditParticipantFile;
        private System.Windows.Forms.Button btn_NewParticipantFile;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public System.Windows.Forms.TreeView treeview_ExpProcedure;
        public System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox textBox_SettingText;
        public System.Windows.Forms.Label label7;
    }
}
