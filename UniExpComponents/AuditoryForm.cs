/*
 * Shows a small borderless, always-on-top alarm window that can display a text label, play an
 * audio source through a hidden Windows Media Player control, and flash its background. Init reads
 * the action's parameters once on Load, then sizes and places the window and starts the sound. The
 * designer's timer then ticks on the form's thread. Each tick checks the shared GlobalVariables
 * for a stop request, the time limit and end conditions, toggles the flash colour, and replays the
 * sound while alarm conditions hold. Closing through the tick or a label click appends a reason to
 * Result, which the caller reads after the dialog returns.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

namespace UniExpComponents
{
    public partial class AuditoryForm : Form
    {
        public delegate void timer_Alarm_TickDel(object sender, System.Timers.ElapsedEventArgs e);

        /// <summary>
        /// Set by the caller before the form loads; GlobalVariables is read on every tick, so it
        /// must not be null once the timer runs.
        /// </summary>
        public Dictionary<string, string> GlobalVariables, ActionParams;
        public Dictionary<string, string> EndConditions = new Dictionary<string, string>();
        /// <summary>
        /// While empty, the sound plays once at start; otherwise each tick that finds these met
        /// replays it.
        /// </summary>
        public Dictionary<string, string> AlarmConditions = new Dictionary<string, string>();

        public UniExpTools.UniExpTools MyTools = new UniExpTools.UniExpTools();

        /// <summary>
        /// Both are in seconds; ElapsedTime is summed from the timer interval on each tick, not
        /// read from a clock.
        /// </summary>
        public double TimeLimit, ElapsedTime;
        /// <summary>
        /// Closing reasons are appended here, e.g. "OutOfTime:3", and read by the caller after
        /// ShowDialog returns.
        /// </summary>
        public string Result = "";

        public Color DefaultColor;
        public Color FlashColor = Color.Yellow;
        private bool IfToFlash = false;
        private bool FlashCtrl = true;

        public AuditoryForm()
        {
            InitializeComponent();
        }

        public AuditoryForm(Dictionary<string, string> ActionParams)
        {
            InitializeComponent();
            this.ActionParams = ActionParams;
        }

        /// <summary>
        /// DefaultColor is taken before Init so it holds the form's own background rather than a
        /// flash colour.
        /// </summary>
        private void AuditoryForm_Load(object sender, EventArgs e)
        {
            DefaultColor = BackColor;
            timer_Alarm.Enabled = true;
            Init();

            SetTopLevel(true);
        }

        public void Init()
        {
            if (ActionParams == null) { Close(); return; }
            if (!ActionParams.ContainsKey("ActionCommand")) { Close(); return; } //cannot determine which action to take
            if (ActionParams["ActionCommand"] != "DisplayAuditoryMessage") { Close(); return; } //not the right command

            // Layout stays suspended through all size changes; each early return below resumes it
            // first.
            SuspendLayout();

            //pre-defined action types, not general enough

            if (GlobalVariables != null && GlobalVariables.ContainsKey("CloseBoxForbidden") && GlobalVariables["CloseBoxForbidden"] == "Yes")
            { ControlBox = false; } //global parameter

            // Either setting can clear ControlBox, and nothing here sets it back; with ControlBox
            // false, clicking the label no longer closes the form.
            if (ActionParams.ContainsKey("CloseBoxForbidden") && ActionParams["CloseBoxForbidden"] == "Yes")
            { ControlBox = false; }

            Result = "";
            if (ActionParams.ContainsKey("EndCondition"))
            {
                MyTools.GetPairs(EndConditions, ActionParams["EndCondition"]); //EndConditions is a dictionary of one pair, or a list of several pairs ("&" added to separate them)
            }

            if (ActionParams.ContainsKey("AlarmCondition"))
            {
                string ConditionContent = ActionParams["AlarmCondition"];
                // Alarm conditions may use '-' inside a pair and ',' between pairs:
                // "Alarm-Yes,Level-2" becomes "Alarm:Yes;Level:2". Every '-' is replaced,
                // including one inside a value.
                ConditionContent = ConditionContent.Replace(',', ';');
                ConditionContent = ConditionContent.Replace('-', ':');
                MyTools.GetPairs(AlarmConditions, ConditionContent);
            }

            if (ActionParams.ContainsKey("AlarmInterval"))
            {
                // Seconds to milliseconds: "0.75" gives 750. The interval also sets how much
                // ElapsedTime grows per tick.
                timer_Alarm.Interval = (int)(float.Parse(ActionParams["AlarmInterval"], CultureInfo.InvariantCulture) * 1000);
            }

            if (ActionParams.ContainsKey("ActionName")) { Text = ActionParams["ActionName"]; }
            // Without Text the label is hidden and the window shrinks to nothing, leaving a
            // sound-only alarm.
            if (ActionParams.ContainsKey("Text")) { label_Alarm.Text = ActionParams["Text"]; }
            else
            {
                label_Alarm.Visible = false; FormBorderStyle = FormBorderStyle.None;
                Width = 0; Height = 0;
            }

            if (ActionParams.ContainsKey("FontName") && ActionParams.ContainsKey("FontSize"))
            {
                label_Alarm.Font = new Font(ActionParams["FontName"], Convert.ToInt32(ActionParams["FontSize"]));
            }

            if (ActionParams.ContainsKey("FontColor"))
            {
                string[] ColorArgbStrings = ActionParams["FontColor"].Split(',');
                // FontColor needs four comma-separated numbers in A,R,G,B order, e.g.
                // "255,255,0,0" for opaque red; any other count ends Init here, so Source, Loop,
                // Duration, Position and Flash are not applied.
                if (ColorArgbStrings.Length != 4) { ResumeLayout(); return; }
                label_Alarm.ForeColor = Color.FromArgb(Convert.ToInt32(ColorArgbStrings[0]), Convert.ToInt32(ColorArgbStrings[1]), Convert.ToInt32(ColorArgbStrings[2]), Convert.ToInt32(ColorArgbStrings[3]));
            }

            // This leaves a 10 px margin on each side and a 5 px margin above and below the label.
            // Without Text the form keeps the zero size that hides it.
            if (ActionParams.ContainsKey("Text"))
            { Width = label_Alarm.Width + 20; Height = label_Alarm.Height + 10; } //in case the message is too large for the screen.
            label_Alarm.Left = 10; label_Alarm.Top = 5;

            // Without Source no sound plays, and Duration, Position and Flash are ignored.
            if (!ActionParams.ContainsKey("Source")) { ResumeLayout(); return; }
            mediaPlayer_Auditory.URL = ActionParams["Source"];

            if (ActionParams.ContainsKey("Loop") && ActionParams["Loop"] == "Yes")
            {
                mediaPlayer_Auditory.settings.setMode("Loop", true);
            }
            else
            {
                mediaPlayer_Auditory.settings.setMode("Loop", false);
            }

            if (AlarmConditions.Count == 0) //no condition for timely play, play once first
            { mediaPlayer_Auditory.Ctlcontrols.play(); }

            if (ActionParams.ContainsKey("Duration")) { TimeLimit = Convert.ToDouble(ActionParams["Duration"], CultureInfo.InvariantCulture); }

            if (ActionParams.ContainsKey("Position"))
            {
                // Runs after the size is final, because every placement is computed from Width and
                // Height.
                SetPosition();
            }

            if (ActionParams.ContainsKey("Flash") && ActionParams["Flash"] == "Yes")
            {
                IfToFlash = true;

                if (ActionParams.ContainsKey("FlashColor"))
                {
                    string[] ColorArgbStrings = ActionParams["FlashColor"].Split(',');
                    // A malformed FlashColor ends Init here with flashing already on, so the
                    // default yellow is used and FlashInterval is not read.
                    if (ColorArgbStrings.Length != 4) { ResumeLayout(); return; }
                    FlashColor = Color.FromArgb(Convert.ToInt32(ColorArgbStrings[0]), Convert.ToInt32(ColorArgbStrings[1]), Convert.ToInt32(ColorArgbStrings[2]), Convert.ToInt32(ColorArgbStrings[3]));
                }

                if (ActionParams.ContainsKey("FlashInterval"))
                {
                    // Applied after AlarmInterval, so when both are given this one sets the timer.
                    timer_Alarm.Interval = (int)(float.Parse(ActionParams["FlashInterval"], CultureInfo.InvariantCulture) * 1000);
                }
            }

            ResumeLayout();
        }

        private void timer_Alarm_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            // With SynchronizingObject set to this form, ticks normally arrive on the UI thread;
            // otherwise the handler re-runs itself there through Invoke.
            if (InvokeRequired)
            {
                timer_Alarm_TickDel TimerDel = new timer_Alarm_TickDel(timer_Alarm_Tick);
                this.Invoke(TimerDel, sender, e);
                return;
            }

            if (GlobalVariables.ContainsKey("StopAll") && GlobalVariables["StopAll"] == "Yes")
            {
                Result += "StoppedByCommand";
                RemoveGeneratedControls();
                Close();
            }

            // At the default 500 ms, six ticks add up to 3.0 seconds, so Duration "3" closes the
            // form on the sixth tick.
            ElapsedTime += timer_Alarm.Interval * 0.001;

            if (TimeLimit != 0 && ElapsedTime >= TimeLimit)
            {
                Result += "OutOfTime:" + TimeLimit.ToString();
                RemoveGeneratedControls();
                Close();
            }

            if (MyTools.IfMeetConditions(GlobalVariables, EndConditions))
            {
                Result += "EndConditionMatched";
                RemoveGeneratedControls();
                Close();
            }

            if (IfToFlash)
            {
                // Alternating each tick makes one full flash cycle last two intervals, e.g. one
                // second at 500 ms.
                if (FlashCtrl)
                { BackColor = FlashColor; }
                else
                { BackColor = DefaultColor; }
                FlashCtrl = !FlashCtrl;
            }

            //in case this is implemented by background thread, which always constantly runs.
            //do not set time interval smaller than 500 ms
            if (MyTools.IfMeetConditions(GlobalVariables, AlarmConditions))
            { //note the timely running of the variable condition checking
                // Rewinding before play restarts the sound on every tick the conditions hold, so a
                // sound longer than the interval starts over each time.
                mediaPlayer_Auditory.Ctlcontrols.currentPosition = 0;
                mediaPlayer_Auditory.Ctlcontrols.play();
            }
        }

        /// <summary>
        /// Disposes child controls whose names contain "generated_", first stopping any such media
        /// player that is playing; the designer's label and player do not match and are kept.
        /// </summary>
        public void RemoveGeneratedControls()
        {
            int i;
            // Runs from the end because disposing a control removes it from Controls, which would
            // shift later indexes.
            for (i = Controls.Count - 1; i >= 0; i--)
            {
                if (Controls[i].Name.Contains("generated_"))
                {
                    if (Controls[i].Name.Contains("generated_MediaPlayer"))
                    {
                        AxWMPLib.AxWindowsMediaPlayer mp = (AxWMPLib.AxWindowsMediaPlayer)Controls[i];
                        if (mp.playState == WMPLib.WMPPlayState.wmppsPlaying)
                        { mp.Ctlcontrols.stop(); }
                    }

                    Controls[i].Dispose();
                }
            }
        }

        private void label_Alarm_Click(object sender, EventArgs e)
        {
            if (ControlBox)
            {
                Label la = (Label)sender;
                // Takes the text after the first underscore, or all of it when there is none since
                // IndexOf returns -1: "Alarm_Stop" and "Stop" both give "Label:Stop".
                Result += "Label:" + la.Text.Substring(la.Text.IndexOf("_") + 1);
                RemoveGeneratedControls();
                Close();
            }
        }

        /// <summary>
        /// Closes the form when a non-looping sound ends and no alarm condition could replay it;
        /// Result gets no reason on this path.
        /// </summary>
        private void mediaPlayer_Auditory_StatusChange(object sender, EventArgs e)
        {
            if (ActionParams.ContainsKey("Loop") && ActionParams["Loop"] == "Yes") { return; }
            if (mediaPlayer_Auditory.playState == WMPLib.WMPPlayState.wmppsMediaEnded && AlarmConditions.Count == 0)
            {
                RemoveGeneratedControls();
                Close();
            }
        }

        /// <summary>
        /// Places the form at an edge or corner using the working area's width and height, with
        /// (0,0) as top-left. An axis where the form is larger becomes 0. Example: a 1920×1040 area
        /// and a 200×60 form give (1720, 980) for BottomRight and x = 860 when centred.
        /// </summary>
        public void SetPosition()
        {
            Rectangle WorkingArea = Screen.GetWorkingArea(this);

            switch (ActionParams["Position"])
            {
                case "TopRight":
                    if (WorkingArea.Width < Width) { Location = new Point(0, 0); }
                    else { Location = new Point(WorkingArea.Width - Width, 0); }
                    break;
                case "TopLeft":
                    Location = new Point(0, 0);
                    break;
                case "TopCenter":
                    if (WorkingArea.Width < Width) { Location = new Point(0, 0); }
                    else { Location = new Point((WorkingArea.Width - Width) / 2, 0); }
                    break;
                case "BottomRight":
                    if (WorkingArea.Width < Width)
                    {
                        if (WorkingArea.Height < Height) { Location = new Point(0, 0); }
                        else { Location = new Point(0, WorkingArea.Height - Height); }
                    }
                    else
                    {
                        if (WorkingArea.Height < Height)
                        { Location = new Point(WorkingArea.Width - Width, 0); }
                        else
                        { Location = new Point(WorkingArea.Width - Width, WorkingArea.Height - Height); }
                    }
                    break;
                case "BottomLeft":
                    if (WorkingArea.Height < Height) { Location = new Point(0, 0); }
                    else { Location = new Point(0, WorkingArea.Height - Height); }
                    break;
                case "BottomCenter":
                    if (WorkingArea.Width < Width)
                    {
                        if (WorkingArea.Height < Height) { Location = new Point(0, 0); }
                        else { Location = new Point(0, WorkingArea.Height - Height); }
                    }
                    else
                    {
                        if (WorkingArea.Height < Height)
                        { Location = new Point((WorkingArea.Width - Width) / 2, 0); }
                        else
                        { Location = new Point((WorkingArea.Width - Width) / 2, WorkingArea.Height - Height); }
                    }
                    break;
            }
        }
        
        private void AuditoryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer_Alarm.Enabled = false; //the AuditoryForm object will still remain after close if used by Invoke, and the global timer is still running
        }
        
    }
}
