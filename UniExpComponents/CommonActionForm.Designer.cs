namespace UniExpComponents
{
    partial class CommonActionForm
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
            this.label_Description = new System.Windows.Forms.Label();
            this.label_ResponseTips = new System.Windows.Forms.Label();
            this.timer_Duration = new System.Timers.Timer();
            this.label_MsgTxt = new System.Windows.Forms.Label();
            this.timer_Countdown = new System.Timers.Timer();
            this.timer_Alarm = new System.Timers.Timer();
            ((System.ComponentModel.ISupportInitialize)(this.timer_Duration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timer_Countdown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timer_Alarm)).BeginInit();
            this.SuspendLayout();
            // 
            // label_Description
            // 
            this.label_Description.AutoSize = true;
            this.label_Description.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Description.Location = new System.Drawing.Point(13, 12);
            this.label_Description.Name = "label_Description";
            this.label_Description.Size = new System.Drawing.Size(103, 15);
            this.label_Description.TabIndex = 0;
            this.label_Description.Text = "Description:";
            // 
            // label_ResponseTips
            // 
            this.label_ResponseTips.AutoSize = true;
            this.label_ResponseTips.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_ResponseTips.Location = new System.Drawing.Point(13, 44);
            this.label_ResponseTips.Name = "label_ResponseTips";
            this.label_ResponseTips.Size = new System.Drawing.Size(111, 15);
            this.label_ResponseTips.TabIndex = 0;
            this.label_ResponseTips.Text = "ResponseTips:";
            // 
            // timer_Duration
            // 
            this.timer_Duration.Enabled = true;
            this.timer_Duration.Interval = 200D;
            this.timer_Duration.SynchronizingObject = this;
            this.timer_Duration.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Duration_Tick);
            // 
            // label_MsgTxt
            // 
            this.label_MsgTxt.AutoSize = true;
            this.label_MsgTxt.Font = new System.Drawing.Font("宋体", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_MsgTxt.ForeColor = System.Drawing.Color.Red;
            this.label_MsgTxt.Location = new System.Drawing.Point(13, 78);
            this.label_MsgTxt.Name = "label_MsgTxt";
            this.label_MsgTxt.Size = new System.Drawing.Size(159, 19);
            this.label_MsgTxt.TabIndex = 1;
            this.label_MsgTxt.Text = "Message2Display";
            this.label_MsgTxt.Visible = false;
            // 
            // timer_Countdown
            // 
            this.timer_Countdown.Enabled = true;
            this.timer_Countdown.Interval = 200D;
            this.timer_Countdown.SynchronizingObject = this;
            this.timer_Countdown.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Countdown_Tick);
            // 
            // timer_Alarm
            // 
            this.timer_Alarm.Enabled = true;
            this.timer_Alarm.Interval = 1000D;
            this.timer_Alarm.SynchronizingObject = this;
            this.timer_Alarm.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Alarm_Tick);
            // 
            // CommonActionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(999, 726);
            this.Controls.Add(this.label_Description);
            this.Controls.Add(this.label_MsgTxt);
            this.Controls.Add(this.label_ResponseTips);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "CommonActionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "实验组件公用";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CommonActionForm_FormClosing);
            this.Load += new System.EventHandler(this.CommonActionForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.timer_Duration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timer_Countdown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timer_Alarm)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_Description;
        private System.Windows.Forms.Label label_ResponseTips;
        private System.Timers.Timer timer_Duration;
        private System.Windows.Forms.Label label_MsgTxt;
        private System.Timers.Timer timer_Countdown;
        private System.Timers.Timer timer_Alarm;
    }
}
