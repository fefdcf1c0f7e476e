/*
 * Shows one configured experiment action in a top-most window: a text message, a picture, an audio
 * or video clip, or a countdown. The action is chosen by the string pairs in ActionParams, and how
 * it ended is recorded in Result. The Load handler captures the background color and calls Init,
 * which reads the settings, lays out the labels, adds "generated_" controls and starts the timers
 * the action needs. The duration and countdown timers both call CheckEnd, which advances
 * ElapsedTime and closes the form on a time limit, a stop flag or a met end condition in the
 * shared GlobalVariables. Button, key and mouse responses also close it; on closing, the timers
 * stop and the generated controls are disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using System.Globalization;

namespace UniExpComponents
{
    public partial class CommonActionForm : Form
    {
        /// <summary>
        /// Helper whose GetPairs fills EndConditions in Init and whose IfMeetConditions tests them
        /// against GlobalVariables in CheckEnd.
        /// </summary>
        public UniExpTools.UniExpTools MyTools = new UniExpTools.UniExpTools();

        /// <summary>
        /// Dictionary shared with the caller. Neither constructor sets it, so it must be assigned
        /// before any timer tick, because CheckEnd reads its stop flags and writes "TimerTick" into
        /// it; Init reads it only when it is not null.
        /// </summary>
        public Dictionary<string, string> GlobalVariables;
        /// <summary>
        /// Per-action settings keyed by names such as "ActionCommand", "Duration" or
        /// "ResponseType"; Init closes the form if this is null or lacks "ActionCommand".
        /// </summary>
        public Dictionary<string, string> ActionParams;
        /// <summary>
        /// Filled from the "EndCondition" setting in Init and tested on every CheckEnd call; Init
        /// does not clear it.
        /// </summary>
        public Dictionary<string, string> EndConditions = new Dictionary<string, string>();

        /// <summary>
        /// Layout state set by Init: both margins are 10 pixels, LayoutWidth is the form width less
        /// both margins, and LastPosition is the bottom y of the lowest element laid out so far,
        /// under which generated media and buttons are placed.
        /// </summary>
        int LeftMargin;
        int RightMargin;
        int LastPosition;
        int LayoutWidth;
        /// <summary>
        /// Rough pixel width of one character, computed in the constructors and used by
        /// GenerateResponses to size buttons.
        /// </summary>
        int FontWidth;

        /// <summary>
        /// Seconds allowed before CheckEnd closes the form with "OutOfTime"; zero means no limit.
        /// Set from "Duration" and overwritten by "TimeAmount" for countdown commands.
        /// </summary>
        public double TimeLimit;
        /// <summary>
        /// Seconds counted by CheckEnd, either summed from timer intervals or copied from the
        /// "ReplayTimeElapsed" global.
        /// </summary>
        public double ElapsedTime;
        /// <summary>
        /// Ending reason built by appending tags such as "Button:Yes" or "OutOfTime"; Init resets
        /// it to empty.
        /// </summary>
        public string Result = "";

        /// <summary>
        /// Captured in the Load handler before Init, and restored on every other flash tick.
        /// </summary>
        public Color DefaultColor;
        public Color FlashColor = Color.Yellow;
        /// <summary>
        /// Chooses the color for the next flash tick; because it starts true, the first tick shows
        /// FlashColor.
        /// </summary>
        bool FlashCtrl = true;

        /// <summary>
        /// Display format of the remaining time; only the three exact "AvailableTimeFormat" strings
        /// in Init change it.
        /// </summary>
        public time_format TimeFormat = time_format.SEC_MIAO;

        public CommonActionForm()
        {
            InitializeComponent();
            // The designer text "Description:" has 12 characters, so with its designer width of
            // 103 pixels, integer division gives 103 / 12 + 1 = 9. The label text must not be
            // empty here, or the division throws.
            FontWidth = label_Description.Width / label_Description.Text.Length + 1;
        }

        /// <summary>
        /// Stores the settings only; GlobalVariables still has to be assigned, and Init runs from
        /// the Load handler.
        /// </summary>
        public CommonActionForm(Dictionary<string, string> ActionParams)
        {
            InitializeComponent();
            FontWidth = label_Description.Width / label_Description.Text.Length + 1;
            this.ActionParams = ActionParams;
        }

        /// <summary>
        /// Configures the form from ActionParams. It is called from the Load handler, so its
        /// settings apply each time the form loads.
        /// </summary>
        public void Init()
        {
            // Without settings or a command there is nothing to show, so the form closes before
            // any layout is touched.
            if(ActionParams == null)
            {
                Close();
                return;
            }
            if(!ActionParams.ContainsKey("ActionCommand"))
            {
                Close();
                return;
            }

            this.SuspendLayout();
            // A "Yes" in either the global or the action setting removes the title-bar control
            // box; nothing here turns it back on.
            if (GlobalVariables != null && GlobalVariables.ContainsKey("CloseBoxForbidden") && GlobalVariables["CloseBoxForbidden"] == "Yes")
            {
                this.ControlBox = false;
            }
            if (ActionParams.ContainsKey("CloseBoxForbidden") && ActionParams["CloseBoxForbidden"] == "Yes")
            {
                this.ControlBox = false;
            }

            // Cleared so a reused form does not carry over the previous ending reason.
            Result = "";

            // The "EndCondition" string is parsed into pairs that CheckEnd tests on each tick.
            if (ActionParams.ContainsKey("EndCondition"))
            {
                MyTools.GetPairs(EndConditions, ActionParams["EndCondition"]);
            }

            label_MsgTxt.Visible = false;
            label_ResponseTips.Visible = true;

            // Both timers stay stopped unless the "Duration" setting or a countdown command starts
            // one below.
            timer_Countdown.Enabled = false;
            timer_Duration.Enabled = false;

            LeftMargin = 10;
            RightMargin = 10;
            // Uses the outer window width here; each case recomputes it after resizing the form.
            LayoutWidth = this.Width - LeftMargin - RightMargin;

            if (ActionParams.ContainsKey("ActionName"))
            {
                this.Text = ActionParams["ActionName"];
            }

            if (ActionParams.ContainsKey("Description"))
            {
                this.label_Description.Text = "Description: " + ActionParams["Description"];
            }
            else
            {
                this.label_Description.Text = "";
            }

            if (ActionParams.ContainsKey("ResponseTips"))
            {
                this.label_ResponseTips.Text = "ResponseTips: " + ActionParams["ResponseTips"];
            }
            else
            {
                this.label_ResponseTips.Text = "";
            }

            // The countdown commands reuse label_Description for their tip. For other commands, an
            // empty description is hidden and the tips label moves up into its place.
            if (string.IsNullOrEmpty(label_Description.Text) &&ActionParams["ActionCommand"]!= "SetTimePressure" && ActionParams["ActionCommand"] != "SetCountdown")
            {
                label_Description.Visible = false;
                label_ResponseTips.Top = label_Description.Top;
            }

            // Generated pictures and players are placed 10 pixels below this point.
            LastPosition = label_ResponseTips.Top + label_ResponseTips.Height;

            if (ActionParams.ContainsKey("Duration"))
            {
                // Duration is in seconds with '.' as the decimal point, so "2.5" allows 2.5 s; a
                // value that cannot be converted throws out of Init.
                TimeLimit = Convert.ToDouble(ActionParams["Duration"], CultureInfo.InvariantCulture);
                timer_Duration.Enabled = true;
            }

            // Border and title-bar sizes, added below to client-area sizes to get outer window
            // sizes.
            int HeightGap = this.Height - this.ClientSize.Height;
            int WidthGap = this.Width - this.ClientSize.Width;

            int CurrentTop = label_Description.Top;

            switch (ActionParams["ActionCommand"])
            {
                case "DisplayTextMessage":
                {
                    if(!ActionParams.ContainsKey("Text"))
                    {
                        // A missing Text leaves the default labels; ResumeLayout still has to pair
                        // with the SuspendLayout above before leaving.
                        this.ResumeLayout();
                        return;
                    }

                    label_MsgTxt.Text = ActionParams["Text"];
                    label_Description.Visible = false;
                    label_MsgTxt.Visible = true;
                    label_ResponseTips.Visible = false;
                    timer_Countdown.Enabled = false;
                    // "Margin" sets both the top and the left offset of the message, so "30" puts
                    // the text at (30, 30), and the form width below repeats that offset on the
                    // right.
                    if(ActionParams.ContainsKey("Margin"))
                    {
                        CurrentTop = Int32.Parse(ActionParams["Margin"]);
                        label_MsgTxt.Top = CurrentTop;
                        label_MsgTxt.Left = CurrentTop;
                    }

                    if(ActionParams.ContainsKey("FontName") && ActionParams.ContainsKey("FontSize"))
                    {
                        // FontSize must be a whole number, because it is parsed as an integer
                        // point size.
                        label_MsgTxt.Font = new Font(ActionParams["FontName"], Convert.ToInt32(ActionParams["FontSize"]));
                    }

                    if(ActionParams.ContainsKey("FontColor"))
                    {
                        // Colors are four comma-separated integers in alpha, red, green, blue
                        // order, so "255,0,0,255" is opaque blue. Any other number of parts ends
                        // Init here, and values outside 0–255 make Color.FromArgb throw.
                        string FontColorStr = ActionParams["FontColor"];
                        string[] FontColorArray = FontColorStr.Split(new char[] { ',' });
                        if (FontColorArray.Length != 4)
                        {
                            this.ResumeLayout();
                            return;
                        }
                        label_MsgTxt.ForeColor = Color.FromArgb(Convert.ToInt32(FontColorArray[0]), Convert.ToInt32(FontColorArray[1]), Convert.ToInt32(FontColorArray[2]), Convert.ToInt32(FontColorArray[3]));
                    }

                    if (ActionParams.ContainsKey("Width"))
                    {
                        // A maximum size with zero height caps only the width, so the auto-sized
                        // label wraps its text at that many pixels.
                        label_MsgTxt.MaximumSize = new Size(int.Parse(ActionParams["Width"]),0);
                    }
                    // Leaves the same margin on both sides: a 300-pixel label at left 13 gives 326
                    // pixels plus the border gap.
                    this.Width = label_MsgTxt.Width + 2 * label_MsgTxt.Left + WidthGap;
                    // With buttons, 80 pixels under the text are kept for the button row;
                    // otherwise the top margin is repeated under the text.
                    if(ActionParams.ContainsKey("ResponseType") && ActionParams["ResponseType"].Contains("Button:"))
                    {
                        this.Height = label_MsgTxt.Top + label_MsgTxt.Height + HeightGap + 80;
                    }
                    else
                    {
                        this.Height = label_MsgTxt.Top * 2 + label_MsgTxt.Height + HeightGap;
                    }
                    this.CenterToScreen();

                    // Recomputed from the new size before GenerateResponses, which centres buttons
                    // across LayoutWidth and places them from the client bottom.
                    LastPosition = label_MsgTxt.Top + label_MsgTxt.Height;
                    LayoutWidth = this.Width - LeftMargin - RightMargin;

                    if(ActionParams.ContainsKey("ResponseType"))
                    {
                        GenerateResponses();
                    }

                    // Applied after sizing, because the corner positions depend on the final width
                    // and height.
                    if(ActionParams.ContainsKey("Position"))
                    {
                        SetPosition();
                    }

                    // Anchoring to all four sides makes the label follow any later change of the
                    // form's size.
                    label_MsgTxt.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                    // Flashing toggles the background on each timer_Alarm tick; without "Yes", the
                    // alarm timer is turned off.
                    if (ActionParams.ContainsKey("Flash") && ActionParams["Flash"] == "Yes")
                    {
                        if (ActionParams.ContainsKey("FlashColor"))
                        {
                            string FlashColorStr = ActionParams["FlashColor"];
                            string[] FlashColorArray = FlashColorStr.Split(new char[] { ',' });
                            if (FlashColorArray.Length != 4)
                            {
                                this.ResumeLayout();
                                return;
                            }
                            FlashColor = Color.FromArgb(Convert.ToInt32(FlashColorArray[0]), Convert.ToInt32(FlashColorArray[1]), Convert.ToInt32(FlashColorArray[2]), Convert.ToInt32(FlashColorArray[3]));
                        }
                        if (ActionParams.ContainsKey("FlashInterval"))
                        {
                            // FlashInterval is in seconds, so "0.5" becomes 500 ms; when it is
                            // absent, the designer's 1000 ms applies.
                            timer_Alarm.Interval = (int)(float.Parse(ActionParams["FlashInterval"], CultureInfo.InvariantCulture) * 1000);
                        }
                        timer_Alarm.Enabled = true;
                    }
                    else
                    {
                        timer_Alarm.Enabled = false;
                    }

                    if(ActionParams.ContainsKey("Source"))
                    {
                        // The optional sound plays once on a hidden player; its "generated_" name
                        // lets RemoveGeneratedControls stop and dispose it on closing.
                        AxWMPLib.AxWindowsMediaPlayer MediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
                        ((System.ComponentModel.ISupportInitialize)(MediaPlayer)).BeginInit();
                        MediaPlayer.Name = "generated_MediaPlayer_TickSound";

                        // The control is added, and its initialization ended, before URL, settings
                        // and Ctlcontrols are used, because an ActiveX host must create its
                        // underlying control first.
                        this.Controls.Add(MediaPlayer);

                        ((System.ComponentModel.ISupportInitialize)(MediaPlayer)).EndInit();

                        MediaPlayer.URL = ActionParams["Source"];
                        MediaPlayer.settings.setMode("Loop", false);
                        MediaPlayer.Visible = false;
                        MediaPlayer.Ctlcontrols.play();
                    }

                    break;
                }
                case "ShowPicture":
                {
                    if (!ActionParams.ContainsKey("Source"))
                    {
                        this.ResumeLayout();
                        return;
                    }

                    // Image.FromFile keeps the file locked while the Image is alive, and throws if
                    // the path does not exist. RemoveGeneratedControls disposes it.
                    Image DisplayImage = Image.FromFile(ActionParams["Source"]);

                    PictureBox PicDisplayer = new PictureBox();
                    ((System.ComponentModel.ISupportInitialize)(PicDisplayer)).BeginInit();
                    // The "generated_" prefix marks the box for removal, and
                    // RemoveGeneratedControls also disposes its image to release the file.
                    PicDisplayer.Name = "generated_PictureBox_p";
                    PicDisplayer.Left = 16;
                    PicDisplayer.Top = LastPosition + 10;
                    if(!ActionParams.ContainsKey("Height"))
                    {
                        // Without Height or Width settings the box is 965 by 572 pixels; given
                        // values are parsed as integers.
                        PicDisplayer.Height = 572;
                    }
                    else
                    {
                        PicDisplayer.Height = Convert.ToInt32(ActionParams["Height"]);
                    }

                    if (!ActionParams.ContainsKey("Width"))
                    {
                        PicDisplayer.Width = 965;
                    }
                    else
                    {
                        PicDisplayer.Width = Convert.ToInt32(ActionParams["Width"]);
                    }

                    // The margin on each side equals label_MsgTxt.Left, the same as for text
                    // messages.
                    this.Width = PicDisplayer.Width + 2 * label_MsgTxt.Left + WidthGap;
                    if(ActionParams.ContainsKey("ResponseType") && ActionParams["ResponseType"].Contains("Button:"))
                    {
                        this.Height = PicDisplayer.Top + PicDisplayer.Height + HeightGap + 80;
                    }
                    else
                    {
                        // Without buttons, the gap above the picture is repeated under it: a box
                        // at top 69 that is 572 high gives a client height of 69 * 2 + 572 = 710.
                        this.Height = PicDisplayer.Top*2 + PicDisplayer.Height + HeightGap;
                    }
                    this.CenterToScreen();

                    LastPosition = PicDisplayer.Top + PicDisplayer.Height;
                    LayoutWidth = this.Width - LeftMargin - RightMargin;

                    if(ActionParams.ContainsKey("ResponseType"))
                    {
                        GenerateResponses();
                    }

                    if (ActionParams.ContainsKey("Position"))
                    {
                        SetPosition();
                    }

                    PicDisplayer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                    // Zoom scales the image to fit the box while keeping its aspect ratio.
                    PicDisplayer.SizeMode = PictureBoxSizeMode.Zoom;
                    PicDisplayer.Image = DisplayImage;
                    this.Controls.Add(PicDisplayer);

                    ((System.ComponentModel.ISupportInitialize)(PicDisplayer)).EndInit();

                    // Maximizing after the anchors are set lets the box stretch with the window.
                    if(ActionParams.ContainsKey("IfMaxWin") && ActionParams["IfMaxWin"] == "Yes")
                    {
                        this.WindowState = FormWindowState.Maximized;
                    }
                    break;
                }
                // Audio and video share one path: a visible player sized and placed like a
                // picture.
                case "PlayAudio":
                case "PlayVideo":
                {
                    if (!ActionParams.ContainsKey("Source"))
                    {
                        this.ResumeLayout();
                        return;
                    }

                    AxWMPLib.AxWindowsMediaPlayer MediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
                    ((System.ComponentModel.ISupportInitialize)(MediaPlayer)).BeginInit();
                    MediaPlayer.Name = "generated_MediaPlayer_av";
                    MediaPlayer.Location = new System.Drawing.Point(16, LastPosition + 10);

                    if (!ActionParams.ContainsKey("Height"))
                    {
                        MediaPlayer.Height = 572;
                    }
                    else
                    {
                        MediaPlayer.Height = Convert.ToInt32(ActionParams["Height"]);
                    }

                    if (!ActionParams.ContainsKey("Width"))
                    {
                        MediaPlayer.Width = 965;
                    }
                    else
                    {
                        MediaPlayer.Width = Convert.ToInt32(ActionParams["Width"]);
                    }

                    this.Width = MediaPlayer.Width + 2 * label_MsgTxt.Left + WidthGap;
                    if(ActionParams.ContainsKey("ResponseType") && ActionParams["ResponseType"].Contains("Button:"))
                    {
                        this.Height = MediaPlayer.Top + MediaPlayer.Height + HeightGap + 80;
                    }
                    else
                    {
                        this.Height = MediaPlayer.Top * 2 + MediaPlayer.Height + HeightGap;
                    }
                    this.CenterToScreen();

                    LastPosition = MediaPlayer.Top + MediaPlayer.Height;
                    LayoutWidth = this.Width - LeftMargin - RightMargin;
                    if (ActionParams.ContainsKey("ResponseType"))
                    {
                        GenerateResponses();
                    }

                    if (ActionParams.ContainsKey("Position"))
                    {
                        SetPosition();
                    }

                    MediaPlayer.Anchor = System.Windows.Forms.AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    this.Controls.Add(MediaPlayer);

                    ((System.ComponentModel.ISupportInitialize)(MediaPlayer)).EndInit();

                    MediaPlayer.URL = ActionParams["Source"];
                    // Only "Yes" repeats the clip; any other value or no setting plays it once.
                    if (ActionParams.ContainsKey("Loop") && ActionParams["Loop"] == "Yes")
                    {
                        MediaPlayer.settings.setMode("Loop", true);
                    }
                    else
                    {
                        MediaPlayer.settings.setMode("Loop", false);
                    }
                    MediaPlayer.Ctlcontrols.play();

                    if (ActionParams.ContainsKey("IfMaxWin") && ActionParams["IfMaxWin"] == "Yes")
                    {
                        this.WindowState = FormWindowState.Maximized;
                    }
                    break;
                }
                case "SetCountdown":
                case "SetTimePressure":
                {
                    // Countdown and time pressure show a borderless strip, with the tip in
                    // label_Description and the remaining time in label_MsgTxt, placed where the
                    // tips label was.
                    this.FormBorderStyle = FormBorderStyle.None;
                    this.SetTopLevel(true);
                    label_ResponseTips.Visible = false;
                    label_MsgTxt.Visible = true;
                    label_MsgTxt.Location = new Point(label_ResponseTips.Left, label_ResponseTips.Top);

                    // Without TimeAmount the countdown timer stays stopped and no time is shown.
                    if(!ActionParams.ContainsKey("TimeAmount"))
                    {
                        this.ResumeLayout();
                        return;
                    }
                    try
                    {
                        // TimeAmount is in seconds, the same unit as ElapsedTime. It is parsed
                        // with '.' as the decimal point, and a bad value reports an error and
                        // closes the form.
                        TimeLimit = Convert.ToDouble(ActionParams["TimeAmount"], CultureInfo.InvariantCulture);
                    }
                    catch (Exception e)
                    {
                        System.Windows.Forms.MessageBox.Show("TimeAmount is not correctly set: " + ActionParams["TimeAmount"] + "-" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Close();
                        return;
                    }
                    // Every 200 ms this timer drives CheckEnd and refreshes the time label. If
                    // "Duration" also started timer_Duration, both timers add to the same
                    // ElapsedTime.
                    timer_Countdown.Enabled = true;
                    timer_Countdown.Start();

                    if (ActionParams.ContainsKey("Tip"))
                    {
                        label_Description.Text = ActionParams["Tip"];
                    }
                    else
                    {
                        label_Description.Text = "剩余时间：";
                    }

                    if (ActionParams.ContainsKey("FontName") && ActionParams.ContainsKey("FontSize"))
                    {
                        label_Description.Font = new Font(ActionParams["FontName"], Convert.ToInt32(ActionParams["FontSize"]));
                    }

                    if (ActionParams.ContainsKey("FontColor"))
                    {
                        string FontColorStr = ActionParams["FontColor"];
                        string[] FontColorArray = FontColorStr.Split(new char[] { ',' });
                        if (FontColorArray.Length != 4)
                        {
                            this.ResumeLayout();
                            return;
                        }
                        label_Description.ForeColor = Color.FromArgb(Convert.ToInt32(FontColorArray[0]), Convert.ToInt32(FontColorArray[1]), Convert.ToInt32(FontColorArray[2]), Convert.ToInt32(FontColorArray[3]));
                    }

                    // The raw TimeAmount shows until the first tick replaces it with the formatted
                    // time.
                    label_MsgTxt.Text = ActionParams["TimeAmount"];
                    // Only these three exact strings change the format; any other value keeps the
                    // current TimeFormat, which starts as SEC_MIAO.
                    if (ActionParams.ContainsKey("AvailableTimeFormat"))
                    {
                        if (ActionParams["AvailableTimeFormat"] == "0|99")
                        {
                            TimeFormat = time_format.MIN_POINT_SEC;
                        }
                        if (ActionParams["AvailableTimeFormat"] == "0分99秒")
                        {
                            TimeFormat = time_format.MIN_FEN_SEC_MIAO;
                        }
                        if (ActionParams["AvailableTimeFormat"] == "0秒")
                        {
                            TimeFormat = time_format.SEC_MIAO;
                        }
                    }

                    if (ActionParams.ContainsKey("AvailableTimeFontName") && ActionParams.ContainsKey("AvailableTimeFontSize"))
                    {
                        label_MsgTxt.Font = new Font(ActionParams["AvailableTimeFontName"], Convert.ToInt32(ActionParams["AvailableTimeFontSize"]));
                    }

                    if (ActionParams.ContainsKey("AvailableTimeColor"))
                    {
                        string ActualTimeColorStr = ActionParams["AvailableTimeColor"];
                        string[] ActualTimeColorArray = ActualTimeColorStr.Split(new char[] { ',' });
                        if (ActualTimeColorArray.Length != 4)
                        {
                            this.ResumeLayout();
                            return;
                        }
                        label_MsgTxt.ForeColor = Color.FromArgb(Convert.ToInt32(ActualTimeColorArray[0]), Convert.ToInt32(ActualTimeColorArray[1]), Convert.ToInt32(ActualTimeColorArray[2]), Convert.ToInt32(ActualTimeColorArray[3]));
                    }
                    else
                    {
                        label_MsgTxt.ForeColor = Color.Red;
                    }
                    
                    // The borderless window is sized around the tip: a tip at left 13 that is 200
                    // pixels wide gives a width of 226, and the height ends one top margin below
                    // the time label.
                    this.Width = label_Description.Left * 2 + label_Description.Width;
                    this.Height = label_MsgTxt.Top + label_MsgTxt.Height + label_Description.Top;

                    if (ActionParams.ContainsKey("Position"))
                    {
                        SetPosition();
                    }

                    // "No" hides the window while the countdown started above keeps running.
                    if(ActionParams.ContainsKey("IfVisible") && ActionParams["IfVisible"] == "No")
                    {
                        this.Visible = false;
                    }

                    // The tick sound loops on a hidden player until RemoveGeneratedControls stops
                    // it on closing.
                    if (ActionParams.ContainsKey("Source"))
                    {
                        AxWMPLib.AxWindowsMediaPlayer MediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
                        ((System.ComponentModel.ISupportInitialize)(MediaPlayer)).BeginInit();
                        MediaPlayer.Name = "generated_MediaPlayer_TickSound";

                        this.Controls.Add(MediaPlayer);

                        ((System.ComponentModel.ISupportInitialize)(MediaPlayer)).EndInit();

                        MediaPlayer.URL = ActionParams["Source"];
                        MediaPlayer.settings.setMode("Loop", true);
                        MediaPlayer.Visible = false;
                        MediaPlayer.Ctlcontrols.play();
                    }

                    break;
                }
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Centres on the primary screen's working area and adds its X and Y, because that area
        /// need not start at the origin: an area 1880 wide at X 40 with a 400-pixel form gives x =
        /// 740 + 40 = 780.
        /// </summary>
        public void CenterlizeWindow()
        {
            this.Location = new Point((Screen.PrimaryScreen.WorkingArea.Width - this.Width) / 2 + Screen.PrimaryScreen.WorkingArea.X, (Screen.PrimaryScreen.WorkingArea.Height - this.Height) / 2 + Screen.PrimaryScreen.WorkingArea.Y);
        }

        /// <summary>
        /// Appends "Button:" and the text after the first underscore. With no underscore, IndexOf
        /// gives -1, so the whole text is kept and a "Yes" button yields "Button:Yes". Close then
        /// runs the FormClosing cleanup.
        /// </summary>
        private void action_button_Click(object sender, EventArgs e)
        {
            Button TargetButton = (Button)sender;
            Result = Result + "Button:" + TargetButton.Text.Substring(TargetButton.Text.IndexOf("_") + 1);
            Close();
        }

        /// <summary>
        /// Records the numeric key code, so Enter gives "Keyboard:13".
        /// </summary>
        private void action_keyboard_press(object sender, KeyEventArgs e)
        {
            Result = Result + "Keyboard:" + e.KeyValue.ToString();
            Close();
        }

        /// <summary>
        /// Records the MouseButtons name, so the left button gives "Mouse:Left".
        /// </summary>
        private void action_mouse_click(object sender, MouseEventArgs e)
        {
            Result = Result + "Mouse:" + e.Button.ToString();
            Close();
        }

        /// <summary>
        /// The delegate lets Invoke call the handler again on the UI thread. Because the designer
        /// sets SynchronizingObject to the form, Elapsed normally already arrives there and the
        /// else branch runs directly.
        /// </summary>
        public delegate void timer_Duration_TickDel(object sender, System.Timers.ElapsedEventArgs e);
        private void timer_Duration_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (InvokeRequired)
            {
                timer_Duration_TickDel del = new timer_Duration_TickDel(timer_Duration_Tick);
                Invoke(del, sender, e);
            }
            else
            {
                // Passes the interval in milliseconds; CheckEnd converts it to seconds.
                CheckEnd(timer_Duration.Interval);
            }
        }

        public delegate void timer_Countdown_TickDel(object sender, System.Timers.ElapsedEventArgs e);
        private void timer_Countdown_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (InvokeRequired)
            {
                timer_Countdown_TickDel del = new timer_Countdown_TickDel(timer_Countdown_Tick);
                Invoke(del, sender, e);
            }
            else
            {
                // CheckEnd advances ElapsedTime first, so the label shows the time left after this
                // tick.
                CheckEnd(timer_Countdown.Interval);

                // With 75.4 s left, MinutesLeft is 1 and SecondsLeft is about 15.4. SEC_MIAO
                // rounds this to "75  秒".
                double TimeLeft = TimeLimit - ElapsedTime;
                int MinutesLeft = (int)(TimeLeft / 60);
                double SecondsLeft = TimeLeft - MinutesLeft * 60;

                if (TimeFormat == time_format.SEC_MIAO)
                {
                    label_MsgTxt.Text = TimeLeft.ToString("0") + "  秒";
                }
                // SEC_MIAO rounds to whole seconds, while both minute formats print SecondsLeft
                // with default double formatting, so fractions stay visible.
                if (TimeFormat == time_format.MIN_FEN_SEC_MIAO)
                {
                    label_MsgTxt.Text = MinutesLeft.ToString() + "  分  " + SecondsLeft.ToString() + "  秒";
                }
                if (TimeFormat == time_format.MIN_POINT_SEC)
                {
                    label_MsgTxt.Text = MinutesLeft.ToString() + ":" + SecondsLeft.ToString();
                }
                // Repaints the label at once rather than waiting for the next paint.
                label_MsgTxt.Refresh();
            }
        }

        public delegate void timer_Alarm_TickDel(object sender, System.Timers.ElapsedEventArgs e);
        private void timer_Alarm_Tick(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.InvokeRequired)
            {
                timer_Alarm_TickDel del = new timer_Alarm_TickDel(timer_Alarm_Tick);
                this.Invoke(del, sender, e);
            }
            else
            {
                // With a 500 ms interval, each color shows for half a second.
                if (FlashCtrl)
                {
                    this.BackColor = FlashColor;
                }
                else
                {
                    this.BackColor = DefaultColor;
                }
                FlashCtrl = !FlashCtrl;
            }
        }

        public delegate void CheckEndDel(double Interval);
        /// <summary>
        /// Decides on each timer tick whether the action ends, checking in order: the StopAll flag,
        /// the time limit, the action's StopTimeCounting flag, then the end conditions. Each later
        /// check is skipped once one matches, so a single reason tag is appended per call.
        /// </summary>
        void CheckEnd(double Interval)
        {
            if (this.InvokeRequired)
            {
                CheckEndDel del = new CheckEndDel(CheckEnd);
                this.Invoke(del, new object[] { Interval });
            }
            else
            {
                bool StopCurrDisplay = false;

                // StopAll is checked first; when it matches, ElapsedTime is not advanced.
                if (GlobalVariables.ContainsKey("StopAll") && GlobalVariables["StopAll"] == "Yes")
                {
                    Result = Result + "StoppedByCommand";
                    StopCurrDisplay = true;
                }

                if (!StopCurrDisplay)
                {
                    if(GlobalVariables.ContainsKey("ReplayTimeElapsed"))
                    {
                        // During replay, elapsed time is copied from the global; if parsing fails,
                        // TryParse sets ElapsedTime to 0.
                        double.TryParse(GlobalVariables["ReplayTimeElapsed"], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out ElapsedTime);
                    }
                    else
                    {
                        // The interval is in milliseconds: a 200 ms tick adds 0.2 s, so a 5 s
                        // limit is reached after roughly 25 ticks.
                        ElapsedTime = ElapsedTime + 0.001 * Interval;
                    }
                    
                    // A zero TimeLimit disables the time check.
                    if(TimeLimit != 0 && ElapsedTime >= TimeLimit)
                    {
                        Result = Result + "OutOfTime";
                        StopCurrDisplay = true;
                    }
                }

                if (!StopCurrDisplay)
                {
                    string StopTimeCountingStr = "StopTimeCounting";
                    if (ActionParams.ContainsKey("ActionID"))
                    {
                        // With ActionID "3" the flag read is "StopTimeCounting_3"; without
                        // ActionID it is the plain key.
                        StopTimeCountingStr = StopTimeCountingStr + "_" + ActionParams["ActionID"];
                    }
                    if (GlobalVariables.ContainsKey(StopTimeCountingStr) && GlobalVariables[StopTimeCountingStr] == "Yes")
                    {
                        Result = Result + "Stopped by StopTimeCounting Setting";
                        StopCurrDisplay = true;
                    }
                }

                if (!StopCurrDisplay && MyTools.IfMeetConditions(GlobalVariables, EndConditions))
                {
                    Result = Result + "EndConditionMatched";
                    StopCurrDisplay = true;
                }

                // Written on every call, whether or not the form stops, so the shared dictionary
                // records that a tick happened.
                GlobalVariables["TimerTick"] = "Ticked";

                if (StopCurrDisplay)
                {
                    Close();
                }
            }
        }

        public void RemoveGeneratedControls()
        {
            // Walks backwards because disposing a control removes it from Controls, which would
            // shift the indexes of a forward loop. Generated buttons are removed here too.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                if (this.Controls[i].Name.Contains("generated_"))
                {
                    // A picture's image keeps its file locked until it is disposed itself.
                    if (this.Controls[i] is PictureBox)
                    {
                        Image DisplayedImage = ((PictureBox)this.Controls[i]).Image;
                        ((PictureBox)this.Controls[i]).Image = null;
                        DisplayedImage.Dispose();
                    }
                    if(this.Controls[i].Name.Contains("generated_MediaPlayer"))
                    {
                        AxWMPLib.AxWindowsMediaPlayer MediaController = (AxWMPLib.AxWindowsMediaPlayer)this.Controls[i];
                        // A playing player is stopped before disposal.
                        if (MediaController.playState == WMPLib.WMPPlayState.wmppsPlaying)
                        {
                            MediaController.Ctlcontrols.stop();
                        }
                    }
                    this.Controls[i].Dispose();
                }
            }
        }

        private void CommonActionForm_Load(object sender, EventArgs e)
        {
            // Captured before Init can start flashing; the alarm timer is switched off first so it
            // runs only when Init enables it.
            DefaultColor = this.BackColor;
            timer_Alarm.Enabled = false;
            Init();

            this.SetTopLevel(true);
        }

        private void CommonActionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Restores the border that countdown commands remove, and stops all timers so that no
            // tick runs CheckEnd after closing.
            this.FormBorderStyle = FormBorderStyle.Sizable;
            timer_Duration.Enabled = false;
            timer_Countdown.Enabled = false;
            timer_Alarm.Enabled = false;
            RemoveGeneratedControls();
        }

        /// <summary>
        /// Builds the response controls from "ResponseType". The part after the first colon is the
        /// comma-separated button list, while Contains on the whole string chooses the kinds, so
        /// "Keyboard:" or "Mouse:" only attach handlers. Each call adds handlers again.
        /// </summary>
        public void GenerateResponses()
        {
            string ResponseType = ActionParams["ResponseType"];
            // "Button:Yes,No" gives "Yes,No", which splits into two responses.
            string ResponseTypeString = ResponseType.Substring(ResponseType.IndexOf(":") + 1);

            string[] Responses = ResponseTypeString.Split(new char[] { ',' });
            if (Responses.Length <= 0)
            {
                return;
            }

            int MaxWordNum = 0;
            for(int i = 0;i<Responses.Length;i++)
            {
                if(MaxWordNum < Responses[i].Length)
                {
                    MaxWordNum = Responses[i].Length;
                }
            }

            // For "Yes" and "No" with FontWidth 9, the longest word has 3 characters, so BtnWidth
            // is 3 * 9 + 50 = 77.
            int BtnWidth = MaxWordNum * FontWidth + 50;
            int BtnWidthGap = 50;
            // Centres the row: with LayoutWidth 400 and two 77-pixel buttons, the left border is
            // 10 + (400 - 154 - 50) / 2 = 108, and the second button starts at 108 + 127 = 235.
            int CurrentLeftBorder = LeftMargin + (LayoutWidth - Responses.Length * BtnWidth - BtnWidthGap * (Responses.Length - 1)) / 2;
            if(ResponseType.Contains("Button:"))
            {
                Button[] btns = new Button[Responses.Length];
                for (int i = 0; i < Responses.Length; i++)
                {
                    btns[i] = new Button();
                    btns[i].Name = "generated_btn_" + Responses[i];
                    btns[i].Text = Responses[i];
                    btns[i].Width = BtnWidth;
                    // Buttons sit 20 pixels above the client bottom and are anchored to the
                    // bottom, so the row stays there when the form is resized.
                    btns[i].Top = this.ClientSize.Height - 20 - btns[i].Height;
                    btns[i].Left = CurrentLeftBorder + i * (btns[i].Width + BtnWidthGap);
                    btns[i].Click += new EventHandler(action_button_Click);
                    btns[i].Anchor = AnchorStyles.Bottom;
                    this.Controls.Add(btns[i]);
                }
                // The form height is then set to the last button's bottom plus 60.
                this.Height = btns[Responses.Length - 1].Top + btns[Responses.Length - 1].Height + 60;
            }
            if(ResponseType.Contains("Keyboard:"))
            {
                this.KeyDown += new KeyEventHandler(action_keyboard_press);
            }
            if(ResponseType.Contains("Mouse:"))
            {
                this.MouseUp += new MouseEventHandler(action_mouse_click);
            }
        }

        public void SetPosition()
        {
            this.StartPosition = FormStartPosition.WindowsDefaultLocation;
            // Working area of the screen holding the form. The positions below use only its width
            // and height, measuring from (0, 0).
            Rectangle WorkingArea = Screen.GetWorkingArea(this);
            // An unrecognised Position value leaves the location unchanged.
            switch (ActionParams["Position"])
            {
                case "TopRight":
                {
                    if (WorkingArea.Width >= this.Width)
                    {
                        // On an area 1920 wide, a 400-pixel form goes to x = 1520; a form wider
                        // than the area falls back to the left edge.
                        this.Location = new Point(WorkingArea.Width - this.Width, 0);
                    }
                    else
                    {
                        this.Location = new Point(0, 0);
                    }
                    break;
                }
                case "TopLeft":
                {
                    this.Location = new Point(0, 0);
                    break;
                }
                case "TopCenter":
                {
                    if (WorkingArea.Width >= this.Width)
                    {
                        this.Location = new Point((WorkingArea.Width - this.Width)/2, 0);
                    }
                    else
                    {
                        this.Location = new Point(0, 0);
                    }
                    break;
                }
                case "BottomRight":
                {
                    if (WorkingArea.Width >= this.Width)
                    {
                        if (WorkingArea.Height >= this.Height)
                        {
                            // Both axes fall back to 0 separately when the form is larger than the
                            // area in that direction.
                            this.Location = new Point(WorkingArea.Width - this.Width, WorkingArea.Height - this.Height);
                        }
                        else
                        {
                            this.Location = new Point(WorkingArea.Width - this.Width, 0);
                        }
                    }
                    else
                    {
                        if (WorkingArea.Height >= this.Height)
                        {
                            this.Location = new Point(0, WorkingArea.Height - this.Height);
                        }
                        else
                        {
                            this.Location = new Point(0, 0);
                        }
                    }
                    break;
                }
                case "BottomLeft":
                {
                    if (WorkingArea.Height >= this.Height)
                    {
                        this.Location = new Point(0, WorkingArea.Height - this.Height);
                    }
                    else
                    {
                        this.Location = new Point(0, 0);
                    }
                    break;
                }
                case "BottomCenter":
                {
                    if (WorkingArea.Width >= this.Width)
                    {
                        if (WorkingArea.Height >= this.Height)
                        {
                            // On a 1920 by 1040 area, a 400 by 300 form goes to (760, 740).
                            this.Location = new Point((WorkingArea.Width - this.Width)/2, WorkingArea.Height - this.Height);
                        }
                        else
                        {
                            this.Location = new Point((WorkingArea.Width - this.Width) / 2, 0);
                        }
                    }
                    else
                    {
                        if (WorkingArea.Height >= this.Height)
                        {
                            this.Location = new Point(0, WorkingArea.Height - this.Height);
                        }
                        else
                        {
                            this.Location = new Point(0, 0);
                        }
                    }
                    break;
                }
                case "ScreenCenter":
                {
                    // ScreenCenter only sets the start position; no location is computed.
                    this.StartPosition = FormStartPosition.CenterScreen;
                    break;
                }
            }
        }
    }
}
