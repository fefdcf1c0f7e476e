namespace UniExpClient
{
    partial class UniExpClient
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UniExpClient));
            this.ExitBtn = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.txtPressure = new System.Windows.Forms.TextBox();
            this.txtTemperature = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.checkboxSwitch = new System.Windows.Forms.CheckBox();
            this.RecentMsg = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ExitBtn
            // 
            resources.ApplyResources(this.ExitBtn, "ExitBtn");
            this.ExitBtn.Name = "ExitBtn";
            this.ExitBtn.UseVisualStyleBackColor = true;
            this.ExitBtn.Click += new System.EventHandler(this.ExitBtn_Click);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // txtPressure
            // 
            resources.ApplyResources(this.txtPressure, "txtPressure");
            this.txtPressure.Name = "txtPressure";
            // 
            // txtTemperature
            // 
            resources.ApplyResources(this.txtTemperature, "txtTemperature");
            this.txtTemperature.Name = "txtTemperature";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // checkboxSwitch
            // 
            resources.ApplyResources(this.checkboxSwitch, "checkboxSwitch");
            this.checkboxSwitch.Name = "checkboxSwitch";
            this.checkboxSwitch.UseVisualStyleBackColor = true;
            // 
            // RecentMsg
            // 
            resources.ApplyResources(this.RecentMsg, "RecentMsg");
            this.RecentMsg.Name = "RecentMsg";
            // 
            // UniExpClient
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RecentMsg);
            this.Controls.Add(this.checkboxSwitch);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.txtTemperature);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.txtPressure);
            this.Controls.Add(this.ExitBtn);
            this.Name = "UniExpClient";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UniExpClient_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.UniExpClient_FormClosed);
            this.Load += new System.EventHandler(this.UniExpClient_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal System.Windows.Forms.Button ExitBtn;
        internal System.Windows.Forms.Label label10;
        internal System.Windows.Forms.TextBox txtPressure;
        internal System.Windows.Forms.TextBox txtTemperature;
        internal System.Windows.Forms.Label label11;
        internal System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox checkboxSwitch;
        internal System.Windows.Forms.Label RecentMsg;
    }
}
