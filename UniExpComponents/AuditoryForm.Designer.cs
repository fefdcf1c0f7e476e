namespace UniExpComponents
{
    partial class AuditoryForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuditoryForm));
            this.timer_Alarm = new System.Timers.Timer();
            this.mediaPlayer_Auditory = new AxWMPLib.AxWindowsMediaPlayer();
            this.label_Alarm = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.timer_Alarm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mediaPlayer_Auditory)).BeginInit();
            this.SuspendLayout();
            // 
            // timer_Alarm
            // 
            this.timer_Alarm.Enabled = true;
            this.timer_Alarm.Interval = 500D;
            this.timer_Alarm.SynchronizingObject = this;
            this.timer_Alarm.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Alarm_Tick);
            // 
            // mediaPlayer_Auditory
            // 
            this.mediaPlayer_Auditory.Enabled = true;
            this.mediaPlayer_Auditory.Location = new System.Drawing.Point(7, 27);
            this.mediaPlayer_Auditory.Name = "mediaPlayer_Auditory";
            this.mediaPlayer_Auditory.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("mediaPlayer_Auditory.OcxState")));
            this.mediaPlayer_Auditory.Size = new System.Drawing.Size(75, 23);
            this.mediaPlayer_Auditory.TabIndex = 1;
            this.mediaPlayer_Auditory.Visible = false;
            this.mediaPlayer_Auditory.StatusChange += new System.EventHandler(this.mediaPlayer_Auditory_StatusChange);
            // 
            // label_Alarm
            // 
            this.label_Alarm.AutoSize = true;
            this.label_Alarm.Font = new System.Drawing.Font("宋体", 13.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Alarm.ForeColor = System.Drawing.Color.Red;
            this.label_Alarm.Location = new System.Drawing.Point(0, 0);
            this.label_Alarm.Name = "label_Alarm";
            this.label_Alarm.Size = new System.Drawing.Size(82, 24);
            this.label_Alarm.TabIndex = 2;
            this.label_Alarm.Text = "label1";
            this.label_Alarm.Click += new System.EventHandler(this.label_Alarm_Click);
            // 
            // AuditoryForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(91, 56);
            this.Controls.Add(this.label_Alarm);
            this.Controls.Add(this.mediaPlayer_Auditory);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AuditoryForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "告警";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AuditoryForm_FormClosing);
            this.Load += new System.EventHandler(this.AuditoryForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.timer_Alarm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mediaPlayer_Auditory)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Timers.Timer timer_Alarm;
        private AxWMPLib.AxWindowsMediaPlayer mediaPlayer_Auditory;
        private System.Windows.Forms.Label label_Alarm;
    }
}
