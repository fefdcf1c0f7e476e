/*
 * Shows a dialog for editing one UniExpAction and writes the edits back into that same object. The
 * constructor stores the action. When the form loads, InitInterfaceForAction turns controls on or
 * off according to the action's Type, and then DisplayActionContent fills them from the action's
 * fields and from the key:value pairs parsed out of its Command. OK sets IfConfirmed and calls
 * SaveActionContent. That method copies the fields back and rebuilds Command as the Type, a '#',
 * and one piece for each enabled control that has a value. The Enabled flags set at load therefore
 * decide what gets saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UniExpProcess;
using UniExpTools;

namespace UniExpMaster
{
    /// <summary>
    /// 用于编辑动作细节的对话框
    /// </summary>

    public class EditActionForm : Form
    {
        /// <summary>
        /// InitializeComponent builds and wires the controls before the action is stored. Nothing
        /// reads the action until the Load event, where both InitInterfaceForAction and
        /// DisplayActionContent dereference it, so a must not be null by then.
        /// </summary>
        public EditActionForm(UniExpAction a)
        {
            InitializeComponent();
            this.CurrentAction = a;
        }

        //构造工具类
        public UniExpTools.UniExpTools MyTools = new UniExpTools.UniExpTools();

        //声明变量
        //-目前编辑的动作
        public UniExpAction CurrentAction;
        //-是否已经确定设置
        public bool IfConfirmed = false;
        
         #region 设置和存储
                //----------------------
                // 设置和存储
                //----------------------

                    /// <summary>
                    /// 初始化对话框的界面
                    /// </summary>
                    private void InitInterfaceForAction()
                    {
                        //参数设置有效
                        checkBox_IfLoop.Enabled = true;
                        // Every control that some type may turn off is switched on first. The
                        // result then depends only on Type and not on earlier state. These Enabled
                        // flags are what SaveActionContent checks before writing each piece of
                        // Command, so they decide the saved format.
                        checkBox_IfWaitForExit.Enabled = true;
                        maskedTextBox_Duration.Enabled = true;
                        
                        // Reset because RunProgram and the default case rename this label to a
                        // command caption.
                        label_Text.Text = "文本内容";
                        textBox_Text.Enabled = true;
                        textBox_FontAndColor.Enabled = true;
                        btn_FontAndColor.Enabled = true;
                        checkBox_IfFlash.Enabled = true;

                        textBox_Source.Enabled = true;
                        btn_SelectSource.Enabled = true;

                        radioButton_TopRight.Enabled = true;
                        radioButton_TopLeft.Enabled = true;
                        radioButton_TopCenter.Enabled = true;
                        radioButton_BottomRight.Enabled = true;
                        radioButton_BottomLeft.Enabled = true;
                        radioButton_BottomCenter.Enabled = true;
                        radioButton_ScreenCenter.Enabled = true;

                        textBox_ResponseType.Enabled = true;
                        textBox_ResponseTips.Enabled = true;

                        //为特殊的动作类型修改界面
                        switch (CurrentAction.Type)
                        {
                            // The timer types keep every command control. Their response boxes are
                            // turned off, so SaveActionContent leaves the action's existing
                            // ResponseType and ResponseTips untouched.
                            case "SetCountdown":
                            case "SetTimePressure":
                                textBox_ResponseType.Enabled = false;
                                textBox_ResponseTips.Enabled = false;
                                break;
                            // A text message keeps text, font, flash, position and duration, but
                            // has no source file and no loop.
                            case "DisplayTextMessage":
                                checkBox_IfLoop.Enabled = false;
                                textBox_Source.Enabled = false;
                                btn_SelectSource.Enabled = false;
                                break;
                            case "ShowPicture":
                                checkBox_IfLoop.Enabled = false;
                                textBox_Text.Enabled = false;
                                break;
                            // An auditory message keeps source, loop, duration and wait, and turns
                            // off every visual setting: text, font, flash and all seven positions.
                            case "DisplayAuditoryMessage":
                                textBox_Text.Enabled = false;
                                textBox_FontAndColor.Enabled = false;
                                btn_FontAndColor.Enabled = false;
                                checkBox_IfFlash.Enabled = false;

                                radioButton_TopRight.Enabled = false;
                                radioButton_TopLeft.Enabled = false;
                                radioButton_TopCenter.Enabled = false;
                                radioButton_BottomRight.Enabled = false;
                                radioButton_BottomLeft.Enabled = false;
                                radioButton_BottomCenter.Enabled = false;
                                radioButton_ScreenCenter.Enabled = false;
                                break;
                            case "PlayAudio":
                            case "PlayVideo":
                                textBox_Text.Enabled = false;
                                textBox_FontAndColor.Enabled = false;
                                btn_FontAndColor.Enabled = false;
                                checkBox_IfFlash.Enabled = false;
                                break;
                            // For RunProgram the text box holds the command, and the source box
                            // stays on so a program file can be picked.
                            case "RunProgram":
                                label_Text.Text = "命令内容";

                                textBox_FontAndColor.Enabled = false;
                                btn_FontAndColor.Enabled = false;
                                checkBox_IfFlash.Enabled = false;

                                radioButton_TopRight.Enabled = false;
                                radioButton_TopLeft.Enabled = false;
                                radioButton_TopCenter.Enabled = false;
                                radioButton_BottomRight.Enabled = false;
                                radioButton_BottomLeft.Enabled = false;
                                radioButton_BottomCenter.Enabled = false;
                                radioButton_ScreenCenter.Enabled = false;
                                break;
                            // For a questionnaire only the source, duration, wait and response
                            // controls remain, and the source label names the definition file.
                            case "LaunchQuestionnaire":
                                label_Source.Text = "问卷定义文件";
                                
                                checkBox_IfLoop.Enabled = false;
                                textBox_Text.Enabled = false;

                                textBox_FontAndColor.Enabled = false;
                                btn_FontAndColor.Enabled = false;
                                checkBox_IfFlash.Enabled = false;

                                radioButton_TopRight.Enabled = false;
                                radioButton_TopLeft.Enabled = false;
                                radioButton_TopCenter.Enabled = false;
                                radioButton_BottomRight.Enabled = false;
                                radioButton_BottomLeft.Enabled = false;
                                radioButton_BottomCenter.Enabled = false;
                                radioButton_ScreenCenter.Enabled = false;
                                break;
                            // This case covers SimpleCommand and any unlisted Type. Among the
                            // command controls only textBox_Text stays on. For SimpleCommand,
                            // SaveActionContent stores that text as the whole Command. For other
                            // unlisted types the saved Command is the Type, '#', and at most a
                            // Text piece.
                            default:
                                checkBox_IfLoop.Enabled = false;
                                checkBox_IfWaitForExit.Enabled = false;
                                maskedTextBox_Duration.Enabled = false;

                                label_Text.Text = "命令内容";
                                textBox_FontAndColor.Enabled = false;
                                btn_FontAndColor.Enabled = false;
                                checkBox_IfFlash.Enabled = false;
                                
                                textBox_Source.Enabled = false;
                                btn_SelectSource.Enabled = false;
                                
                                radioButton_TopRight.Enabled = false;
                                radioButton_TopLeft.Enabled = false;
                                radioButton_TopCenter.Enabled = false;
                                radioButton_BottomRight.Enabled = false;
                                radioButton_BottomLeft.Enabled = false;
                                radioButton_BottomCenter.Enabled = false;
                                radioButton_ScreenCenter.Enabled = false;

                                textBox_ResponseType.Enabled = false;
                                textBox_ResponseTips.Enabled = false;
                                break;
                        }
                    }


                    /// <summary>
                    /// 在编辑窗口里展示动作信息
                    /// </summary>
                    private void DisplayActionContent()
                    {
                        // MyTools.GetPairs fills this dictionary from the part of Command after
                        // its first '#'. With no '#', IndexOf returns -1, the start becomes 0 and
                        // the whole Command is parsed. Text boxes and radio buttons below change
                        // only when their key is present, while the check boxes are always set.
                        Dictionary<string, string> CommandPairs = new Dictionary<string, string>();
                        
                        // The plain fields are copied one to one, and SaveActionContent writes
                        // them back the same way.
                        textBox_ActionName.Text = CurrentAction.Name;
                        textBox_ActionID.Text = CurrentAction.ID;
                        textBox_Description.Text = CurrentAction.Description;
                        comboBox_Performer.Text = CurrentAction.Performer;
                        textBox_StartCondition.Text = CurrentAction.StartCondition;
                        textBox_EndCondition.Text = CurrentAction.EndCondition;
                        textBox_StartSetting.Text= CurrentAction.StartSettingText;
                        textBox_EndSetting.Text = CurrentAction.EndSettingText;
                        textBox_ResponseType.Text = CurrentAction.ResponseType;
                        textBox_ResponseTips.Text = CurrentAction.ResponseTips;

                        if(CurrentAction.WaitForExit == true)
                        { checkBox_IfWaitForExit.Checked = true; }
                        else
                        { checkBox_IfWaitForExit.Checked = false; }

                        // The keys looked up below are the same keys SaveActionContent writes into
                        // Command, after the type and its '#'.
                        MyTools.GetPairs(CommandPairs, CurrentAction.Command.Substring(CurrentAction.Command.IndexOf('#') + 1));

                        // Without a Source key the box keeps the text the designer gave it, which
                        // is empty.
                        if(CommandPairs.ContainsKey("Source"))
                        { textBox_Source.Text = CommandPairs["Source"]; }

                        // Only the exact value "Yes" checks the box; that is the only Loop value
                        // SaveActionContent ever writes.
                        if(CommandPairs.ContainsKey("Loop") && CommandPairs["Loop"] == "Yes")
                        { checkBox_IfLoop.Checked = true; }
                        else
                        { checkBox_IfLoop.Checked = false; }

                        if(CommandPairs.ContainsKey("Flash") && CommandPairs["Flash"] == "Yes")
                        { checkBox_IfFlash.Checked = true; }
                        else
                        { checkBox_IfFlash.Checked = false; }

                        // Worked padding for the line below: "" becomes "." with its point at
                        // index 0, so it is padded to 5 spaces and the box shows empty. "12" gives
                        // index 2, width 2+5-2=5, giving "   12". "1.5" gives index 1, width
                        // 3+5-1=7, giving "    1.5". A whole part longer than five gives a width
                        // below the length, so PadLeft returns the text unchanged.
                        string Duration = "";
                        if(CommandPairs.ContainsKey("Duration"))
                        {Duration = CommandPairs["Duration"];}

                        // TimeAmount is read second, so it wins when a command holds both keys.
                        // SaveActionContent writes TimeAmount for the two timer types and Duration
                        // for the rest.
                        if(CommandPairs.ContainsKey("TimeAmount"))
                        {Duration = CommandPairs["TimeAmount"];}
                        // The mask "99999.999" has its point at the sixth place, so the whole part
                        // is padded with spaces, the mask's empty places, to five.
                        maskedTextBox_Duration.Text = Duration.PadLeft(Duration.Length + 5 - (Duration + ".").IndexOf('.'));

                        if(CommandPairs.ContainsKey("Text"))
                        {textBox_Text.Text = CommandPairs["Text"];}

                        // A response written inside the command shows in its box, so OK keeps it as
                        // the action's own response.
                        if(CommandPairs.ContainsKey("ResponseType") && textBox_ResponseType.Text == "")
                        {textBox_ResponseType.Text = CommandPairs["ResponseType"];}

                        if(CommandPairs.ContainsKey("ResponseTips") && textBox_ResponseTips.Text == "")
                        {textBox_ResponseTips.Text = CommandPairs["ResponseTips"];}

                        // The font box shows the three pairs the font button writes.
                        if(CommandPairs.ContainsKey("FontName") && CommandPairs.ContainsKey("FontSize") && CommandPairs.ContainsKey("FontColor"))
                        {textBox_FontAndColor.Text = "FontName:" + CommandPairs["FontName"] + ";FontSize:" + CommandPairs["FontSize"] + ";FontColor:" + CommandPairs["FontColor"];}

                        // All seven buttons are cleared first so that only the stored position
                        // shows. A value matching none of the cases leaves every button unchecked,
                        // and SaveActionContent then writes no Position piece.
                        if (CommandPairs.ContainsKey("Position") == true)
                        {
                            radioButton_TopRight.Checked = false;
                            radioButton_TopLeft.Checked = false;
                            radioButton_TopCenter.Checked = false;
                            radioButton_BottomRight.Checked = false;
                            radioButton_BottomLeft.Checked = false;
                            radioButton_BottomCenter.Checked = false;
                            radioButton_ScreenCenter.Checked = false;

                            switch (CommandPairs["Position"])
                            {
                                case "TopRight":
                                    radioButton_TopRight.Checked = true;
                                    break;
                                case "TopLeft":
                                    radioButton_TopLeft.Checked = true;
                                    break;
                                case "TopCenter":
                                    radioButton_TopCenter.Checked = true;
                                    break;
                                case "BottomRight":
                                    radioButton_BottomRight.Checked = true;
                                    break;
                                case "BottomLeft":
                                    radioButton_BottomLeft.Checked = true;
                                    break;
                                case "BottomCenter":
                                    radioButton_BottomCenter.Checked = true;
                                    break;
                                case "ScreenCenter":
                                    radioButton_ScreenCenter.Checked = true;
                                    break;
                            }
                        }
                    }

                    /// <summary>
                    /// 将编辑窗口编辑好的内容保存到动作卡里
                    /// </summary>
                    private void SaveActionContent()
                    {
                        // These fields are written back on every save. The ID box is disabled in
                        // the designer, so ID is written back exactly as it was loaded.
                        CurrentAction.Name = textBox_ActionName.Text;
                        CurrentAction.ID = textBox_ActionID.Text;
                        CurrentAction.Description = textBox_Description.Text;
                        CurrentAction.Performer = comboBox_Performer.Text;
                        CurrentAction.StartCondition = textBox_StartCondition.Text;
                        CurrentAction.EndCondition = textBox_EndCondition.Text;
                        CurrentAction.StartSettingText = textBox_StartSetting.Text;
                        CurrentAction.EndSettingText = textBox_EndSetting.Text;

                        // The response boxes are turned off for the timer types and the default
                        // case. For those types the action keeps whatever response values it
                        // already had.
                        if(textBox_ResponseType.Enabled)
                        {CurrentAction.ResponseType = textBox_ResponseType.Text;}

                        if(textBox_ResponseTips.Enabled)
                        {CurrentAction.ResponseTips = textBox_ResponseTips.Text;}

                        if(checkBox_IfWaitForExit.Checked == true)
                        { CurrentAction.WaitForExit = true; }
                        else
                        { CurrentAction.WaitForExit = false; }

                        //简单命令，保存内容
                        if (CurrentAction.Type == "SimpleCommand")
                        {
                            // A SimpleCommand stores the raw text with no type prefix and no
                            // pairs, and the return skips all the building below.
                            CurrentAction.Command = textBox_Text.Text; 
                            return;
                        }

                        //-其他类型，以动作类型开头
                        CurrentAction.Command = CurrentAction.Type + "#";

                        //-拼接source
                        if (textBox_Source.Enabled == true && textBox_Source.Text.Trim() != "")
                        {
                            // Source goes straight after the '#' with no separator, and every
                            // later piece starts with ';'. For example, a ShowPicture with source
                            // pic.png, duration 2 and ScreenCenter gives
                            // "ShowPicture#Source:pic.png;Duration:2;Position:ScreenCenter".
                            CurrentAction.Command = CurrentAction.Command + "Source:" + textBox_Source.Text.Trim();
                        }

                        //-拼接是否循环
                        if (checkBox_IfLoop.Enabled == true && checkBox_IfLoop.Checked == true)
                        {
                            // Every piece also checks Enabled, so a box that is checked but turned
                            // off for this type adds nothing.
                            CurrentAction.Command = CurrentAction.Command + ";Loop:Yes";
                        }

                        //-拼接是否闪烁
                        if (checkBox_IfFlash.Enabled == true && checkBox_IfFlash.Checked == true)
                        {
                            CurrentAction.Command = CurrentAction.Command + ";Flash:Yes";
                        }

                        //-拼接停留时间
                        // The box's text keeps the mask's empty places and its point: "     ." when
                        // empty, "    1.5" for 1.5.
                        string Duration = maskedTextBox_Duration.Text.Replace(" ", "").TrimEnd('.');
                        // Worked values: "    2.5" gives "2.5"; "    3." gives "3" once the
                        // trailing point is trimmed; the empty "     ." gives "", so no duration
                        // piece is written.
                        if (maskedTextBox_Duration.Enabled == true && Duration != "")
                        {
                            // The timer types use the TimeAmount key, and DisplayActionContent
                            // reads either key back into the same box.
                            if (CurrentAction.Type == "SetTimePressure" || CurrentAction.Type == "SetCountdown")
                            {
                                CurrentAction.Command = CurrentAction.Command + ";TimeAmount:" + Duration;
                            }
                            else
                            {
                                CurrentAction.Command = CurrentAction.Command + ";Duration:" + Duration;
                            }
                        }

                        //-拼接text
                        if (textBox_Text.Enabled == true && textBox_Text.Text.Trim() != "")
                        {
                            // The text is trimmed before saving, so leading and trailing spaces
                            // are lost.
                            CurrentAction.Command = CurrentAction.Command + ";Text:" + textBox_Text.Text.Trim();
                        }

                        //-拼接文字名和颜色
                        if (textBox_FontAndColor.Enabled == true && textBox_FontAndColor.Text.Trim() != "")
                        {
                            // The font text is appended as it stands, with no key of its own. It
                            // already holds the FontName, FontSize and FontColor pairs (see the
                            // font button handler), so it adds three pieces to the command.
                            CurrentAction.Command = CurrentAction.Command + ";" + textBox_FontAndColor.Text.Trim();
                        }

                        //-拼接位置
                        if (radioButton_TopRight.Enabled == true && radioButton_TopRight.Checked == true)
                        {
                            // All seven radio buttons sit in panel1 and form one group, so at most
                            // one is checked and at most one Position piece is appended.
                            CurrentAction.Command = CurrentAction.Command + ";Position:TopRight";
                        }
                        if (radioButton_TopLeft.Enabled == true && radioButton_TopLeft.Checked == true)
                        {
                            CurrentAction.Command = CurrentAction.Command + ";Position:TopLeft";
                        }
                        if (radioButton_TopCenter.Enabled == true && radioButton_TopCenter.Checked == true)
                        {
                            CurrentAction.Command = CurrentAction.Command + ";Position:TopCenter";
                        }
                        if (radioButton_BottomRight.Enabled == true && radioButton_BottomRight.Checked == true)
                        {
                            CurrentAction.Command = CurrentAction.Command + ";Position:BottomRight";
                        }
                        if (radioButton_BottomLeft.Enabled == true && radioButton_BottomLeft.Checked == true)
                        {
                            CurrentAction.Command = CurrentAction.Command + ";Position:BottomLeft";
                        }
                        if (radioButton_BottomCenter.Enabled == true && radioButton_BottomCenter.Checked == true)
                        {
                            CurrentAction.Command = CurrentAction.Command + ";Position:BottomCenter";
                        }
                        if (radioButton_ScreenCenter.Enabled == true && radioButton_ScreenCenter.Checked == true)
                        {
                            CurrentAction.Command = CurrentAction.Command + ";Position:ScreenCenter";
                        }
                    }
                    
        #endregion //设置和存储

        #region //GUI设置
        //------------
        // GUI设置
        //------------

            /// <summary>
            /// 选择文件
            /// </summary>
            private void btn_SelectSource_Click(object sender, EventArgs e)
            {
                //-Source
                OpenFileDialog openFileDlg = new OpenFileDialog();
                // The filter depends on the type. Every type lists all files except the
                // questionnaire, which lists only .xml. An unlisted type returns before any dialog
                // is shown, and InitInterfaceForAction already disables this button for those
                // types.
                switch (CurrentAction.Type)
                {
                    case "SetTimePressure":
                    case "SetCountdown":
                    case "DisplayAuditoryMessage":
                    case "PlayAudio":
                        openFileDlg.Filter = "音频文件|*.*";
                        break;

                    case "ShowPicture":
                        openFileDlg.Filter = "图片文件|*.*";
                        break;

                    case "PlayVideo":
                        openFileDlg.Filter = "视频文件|*.*";
                        break;

                    case "RunProgram":
                        openFileDlg.Filter = "可执行程序|*.*";
                        break;

                    case "LaunchQuestionnaire":
                        openFileDlg.Filter = "问卷定义文件|*.xml";
                        break;

                    default:
                        return;
                }
                // RestoreDirectory makes the dialog put the current directory back when it closes.
                // The relative path below is computed against the working directory, so browsing
                // must not move it.
                openFileDlg.RestoreDirectory = true;
                DialogResult result = openFileDlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    //替换掉不必要的地址
                    // A path under the current working directory is made relative: with the
                    // directory C:\Exp, C:\Exp\media\a.wav becomes .\media\a.wav. The match is
                    // case-sensitive, so a path whose casing differs stays absolute.
                    textBox_Source.Text = ExpDesignForm.RelativeToWorkingDirectory(openFileDlg.FileName);
                }
            }


            /// <summary>
            /// 选择文本和颜色
            /// </summary>
            private void btn_SelectFontAndColor_Click(object sender, EventArgs e)
            {
                FontDialog DialogFont = new FontDialog();
                // Without ShowColor the dialog offers no colour choice, and Color keeps its
                // default.
                DialogFont.ShowColor = true;

                // On Cancel the box keeps its old text. On OK the size is truncated by the int
                // cast, so 10.5 points is saved as FontSize:10.
                DialogResult result = DialogFont.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // The resulting text holds the pairs the action windows read: the font name,
                    // a whole point size and the colour as A,R,G,B.
                    textBox_FontAndColor.Text = "FontName:" + DialogFont.Font.Name + ";FontSize:" + (int)DialogFont.Font.SizeInPoints
                        + ";FontColor:" + DialogFont.Color.A + "," + DialogFont.Color.R + "," + DialogFont.Color.G + "," + DialogFont.Color.B;
                }
            }


        #endregion //GUI设置

        #region 窗体事件
        //----------
        // 窗体事件
        //----------

        /// <summary>
        /// 加载时初始化界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditAction_Load(object sender, EventArgs e)
        {
            //初始化界面显示参数
            this.InitInterfaceForAction();

            //展示动作内容
            this.DisplayActionContent();
        }



        /// <summary>
        /// 当点击确定的时候保存新的设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_OK_Click(object sender, EventArgs e)
        {
            //确认设置
            IfConfirmed = true;

            //保存设置
            this.SaveActionContent();

            //关闭窗口
            this.Close();
        }

            
        /// <summary>
        /// 取消后关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Only SaveActionContent writes to CurrentAction, so closing here leaves the action as
            // it was. The flag is false here, just as it is when the window is closed from its
            // title bar, since only OK sets it true.
            IfConfirmed = false;
            this.Close();
        }
        

        #endregion //窗体事件 

        #region GUI日常代码
        //--------------------
        // GUI日常代码
        //--------------------
            private System.ComponentModel.IContainer components = null;
            public Label label3;
            private TextBox textBox_ActionName;
            private TextBox textBox_Description;
            public Label label_ExpName;
            public Label label2;
            /// <summary>
            /// Renamed at load: InitInterfaceForAction gives it a command caption for RunProgram
            /// and the default case.
            /// </summary>
            public Label label_Text;
            private TextBox textBox_Text;
            public Label label4;
            private TextBox textBox_StartCondition;
            public Label label5;
            private TextBox textBox_StartSetting;
            public Label label6;
            private TextBox textBox_EndSetting;
            public Label label7;
            private TextBox textBox_ResponseType;
            public Label label8;
            private TextBox textBox_ResponseTips;
            private Button btn_SelectSource;
            private TextBox textBox_Source;
            /// <summary>
            /// Renamed only for LaunchQuestionnaire.
            /// </summary>
            public Label label_Source;
            public Label label10;
            private CheckBox checkBox_IfLoop;
            private CheckBox checkBox_IfWaitForExit;
            public Label label11;
            /// <summary>
            /// Uses the mask "99999.999". Up to five whole digits and three decimals can be
            /// entered. Both load and save convert between this padded text and the plain number
            /// kept in Command.
            /// </summary>
            private MaskedTextBox maskedTextBox_Duration;
            public Label label_TrialNum;
            public Label label12;
            private RadioButton radioButton_TopRight;
            /// <summary>
            /// Holds all seven position radio buttons, which makes them one exclusive group.
            /// </summary>
            private Panel panel1;
            private RadioButton radioButton_TopLeft;
            private RadioButton radioButton_TopCenter;
            private RadioButton radioButton_ScreenCenter;
            private RadioButton radioButton_BottomCenter;
            private RadioButton radioButton_BottomLeft;
            private RadioButton radioButton_BottomRight;
            public Label label13;
            public Label label14;
            private CheckBox checkBox_IfFlash;
            private Button btn_FontAndColor;
            private Button btn_OK;
            private Button btn_Cancel;
            public Label label15;
            private TextBox textBox_EndCondition;
            public Label label16;
            public Label label17;
            public Label label18;
            public Label label19;
            public Label label20;
            public Label label21;
            public Label label1;
            /// <summary>
            /// Read-only, so only the font button can fill it. Its text is three ready-made pairs
            /// that are appended to Command as they stand.
            /// </summary>
            private TextBox textBox_FontAndColor;
            public Label label22;
            /// <summary>
            /// Disabled in the designer, so the ID can be shown but not edited.
            /// </summary>
            private TextBox textBox_ActionID;
            /// <summary>
            /// Lists four performers, but the box also accepts typed text, and SaveActionContent
            /// stores whatever text it holds.
            /// </summary>
            private ComboBox comboBox_Performer;


            /// <summary>
            /// Clean up any resources being used.
            /// </summary>
            /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
            protected override void Dispose(bool disposing)
            {
                // components is only disposed when it exists and disposal comes from Dispose()
                // rather than the finalizer.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }





            /// <summary>
            /// Creates and places every control, sets the duration mask and the read-only font box,
            /// and wires Load, OK, Cancel and the two browse buttons to their handlers. It runs in
            /// the constructor before CurrentAction is set. None of the handlers it wires reads the
            /// action before the form loads.
            /// </summary>
            private void InitializeComponent()
            {
                this.label3 = new System.Windows.Forms.Label();
                this.textBox_ActionName = new System.Windows.Forms.TextBox();
                this.textBox_Description = new System.Windows.Forms.TextBox();
                this.label_ExpName = new System.Windows.Forms.Label();
                this.label2 = new System.Windows.Forms.Label();
                this.label_Text = new System.Windows.Forms.Label();
                this.textBox_Text = new System.Windows.Forms.TextBox();
                this.label4 = new System.Windows.Forms.Label();
                this.textBox_StartCondition = new System.Windows.Forms.TextBox();
                this.label5 = new System.Windows.Forms.Label();
                this.textBox_StartSetting = new System.Windows.Forms.TextBox();
                this.label6 = new System.Windows.Forms.Label();
                this.textBox_EndSetting = new System.Windows.Forms.TextBox();
                this.label7 = new System.Windows.Forms.Label();
                this.textBox_ResponseType = new System.Windows.Forms.TextBox();
                this.label8 = new System.Windows.Forms.Label();
                this.textBox_ResponseTips = new System.Windows.Forms.TextBox();
                this.btn_SelectSource = new System.Windows.Forms.Button();
                this.textBox_Source = new System.Windows.Forms.TextBox();
                this.label_Source = new System.Windows.Forms.Label();
                this.label10 = new System.Windows.Forms.Label();
                this.checkBox_IfLoop = new System.Windows.Forms.CheckBox();
                this.checkBox_IfWaitForExit = new System.Windows.Forms.CheckBox();
                this.label11 = new System.Windows.Forms.Label();
                this.maskedTextBox_Duration = new System.Windows.Forms.MaskedTextBox();
                this.label_TrialNum = new System.Windows.Forms.Label();
                this.label12 = new System.Windows.Forms.Label();
                this.radioButton_TopRight = new System.Windows.Forms.RadioButton();
                this.panel1 = new System.Windows.Forms.Panel();
                this.radioButton_ScreenCenter = new System.Windows.Forms.RadioButton();
                this.radioButton_BottomCenter = new System.Windows.Forms.RadioButton();
                this.radioButton_BottomLeft = new System.Windows.Forms.RadioButton();
                this.radioButton_TopCenter = new System.Windows.Forms.RadioButton();
                this.radioButton_BottomRight = new System.Windows.Forms.RadioButton();
                this.radioButton_TopLeft = new System.Windows.Forms.RadioButton();
                this.label13 = new System.Windows.Forms.Label();
                this.label14 = new System.Windows.Forms.Label();
                this.checkBox_IfFlash = new System.Windows.Forms.CheckBox();
                this.btn_FontAndColor = new System.Windows.Forms.Button();
                this.btn_OK = new System.Windows.Forms.Button();
                this.btn_Cancel = new System.Windows.Forms.Button();
                this.label15 = new System.Windows.Forms.Label();
                this.textBox_EndCondition = new System.Windows.Forms.TextBox();
                this.label16 = new System.Windows.Forms.Label();
                this.label17 = new System.Windows.Forms.Label();
                this.label18 = new System.Windows.Forms.Label();
                this.label19 = new System.Windows.Forms.Label();
                this.label20 = new System.Windows.Forms.Label();
                this.label21 = new System.Windows.Forms.Label();
                this.label1 = new System.Windows.Forms.Label();
                this.textBox_FontAndColor = new System.Windows.Forms.TextBox();
                this.label22 = new System.Windows.Forms.Label();
                this.textBox_ActionID = new System.Windows.Forms.TextBox();
                this.comboBox_Performer = new System.Windows.Forms.ComboBox();
                this.panel1.SuspendLayout();
                this.SuspendLayout();
                // 
                // label3
                // 
                this.label3.AutoSize = true;
                this.label3.Location = new System.Drawing.Point(269, 93);
                this.label3.Name = "label3";
                this.label3.Size = new System.Drawing.Size(67, 15);
                this.label3.TabIndex = 23;
                this.label3.Text = "执行者：";
                // 
                // textBox_ActionName
                // 
                this.textBox_ActionName.Location = new System.Drawing.Point(133, 25);
                this.textBox_ActionName.Name = "textBox_ActionName";
                this.textBox_ActionName.Size = new System.Drawing.Size(848, 25);
                this.textBox_ActionName.TabIndex = 21;
                // 
                // textBox_Description
                // 
                this.textBox_Description.Location = new System.Drawing.Point(133, 56);
                this.textBox_Description.Name = "textBox_Description";
                this.textBox_Description.Size = new System.Drawing.Size(848, 25);
                this.textBox_Description.TabIndex = 22;
                // 
                // label_ExpName
                // 
                this.label_ExpName.AutoSize = true;
                this.label_ExpName.Location = new System.Drawing.Point(45, 28);
                this.label_ExpName.Name = "label_ExpName";
                this.label_ExpName.Size = new System.Drawing.Size(82, 15);
                this.label_ExpName.TabIndex = 19;
                this.label_ExpName.Text = "动作名称：";
                // 
                // label2
                // 
                this.label2.AutoSize = true;
                this.label2.Location = new System.Drawing.Point(45, 59);
                this.label2.Name = "label2";
                this.label2.Size = new System.Drawing.Size(82, 15);
                this.label2.TabIndex = 20;
                this.label2.Text = "动作说明：";
                // 
                // label_Text
                // 
                this.label_Text.AutoSize = true;
                this.label_Text.Location = new System.Drawing.Point(45, 128);
                this.label_Text.Name = "label_Text";
                this.label_Text.Size = new System.Drawing.Size(82, 15);
                this.label_Text.TabIndex = 20;
                this.label_Text.Text = "文本内容：";
                // 
                // textBox_Text
                // 
                this.textBox_Text.Location = new System.Drawing.Point(133, 125);
                this.textBox_Text.Name = "textBox_Text";
                this.textBox_Text.Size = new System.Drawing.Size(709, 25);
                this.textBox_Text.TabIndex = 22;
                // 
                // label4
                // 
                this.label4.AutoSize = true;
                this.label4.Location = new System.Drawing.Point(45, 272);
                this.label4.Name = "label4";
                this.label4.Size = new System.Drawing.Size(82, 15);
                this.label4.TabIndex = 20;
                this.label4.Text = "启动条件：";
                // 
                // textBox_StartCondition
                // 
                this.textBox_StartCondition.Location = new System.Drawing.Point(133, 269);
                this.textBox_StartCondition.Name = "textBox_StartCondition";
                this.textBox_StartCondition.Size = new System.Drawing.Size(559, 25);
                this.textBox_StartCondition.TabIndex = 22;
                // 
                // label5
                // 
                this.label5.AutoSize = true;
                this.label5.Location = new System.Drawing.Point(45, 342);
                this.label5.Name = "label5";
                this.label5.Size = new System.Drawing.Size(82, 15);
                this.label5.TabIndex = 20;
                this.label5.Text = "启动设置：";
                // 
                // textBox_StartSetting
                // 
                this.textBox_StartSetting.Location = new System.Drawing.Point(133, 339);
                this.textBox_StartSetting.Name = "textBox_StartSetting";
                this.textBox_StartSetting.Size = new System.Drawing.Size(559, 25);
                this.textBox_StartSetting.TabIndex = 22;
                // 
                // label6
                // 
                this.label6.AutoSize = true;
                this.label6.Location = new System.Drawing.Point(45, 377);
                this.label6.Name = "label6";
                this.label6.Size = new System.Drawing.Size(82, 15);
                this.label6.TabIndex = 20;
                this.label6.Text = "结束设置：";
                // 
                // textBox_EndSetting
                // 
                this.textBox_EndSetting.Location = new System.Drawing.Point(133, 374);
                this.textBox_EndSetting.Name = "textBox_EndSetting";
                this.textBox_EndSetting.Size = new System.Drawing.Size(559, 25);
                this.textBox_EndSetting.TabIndex = 22;
                // 
                // label7
                // 
                this.label7.AutoSize = true;
                this.label7.Location = new System.Drawing.Point(45, 412);
                this.label7.Name = "label7";
                this.label7.Size = new System.Drawing.Size(82, 15);
                this.label7.TabIndex = 20;
                this.label7.Text = "响应类型：";
                // 
                // textBox_ResponseType
                // 
                this.textBox_ResponseType.Location = new System.Drawing.Point(133, 409);
                this.textBox_ResponseType.Name = "textBox_ResponseType";
                this.textBox_ResponseType.Size = new System.Drawing.Size(483, 25);
                this.textBox_ResponseType.TabIndex = 22;
                // 
                // label8
                // 
                this.label8.AutoSize = true;
                this.label8.Location = new System.Drawing.Point(45, 447);
                this.label8.Name = "label8";
                this.label8.Size = new System.Drawing.Size(82, 15);
                this.label8.TabIndex = 20;
                this.label8.Text = "响应提示：";
                // 
                // textBox_ResponseTips
                // 
                this.textBox_ResponseTips.Location = new System.Drawing.Point(133, 444);
                this.textBox_ResponseTips.Name = "textBox_ResponseTips";
                this.textBox_ResponseTips.Size = new System.Drawing.Size(483, 25);
                this.textBox_ResponseTips.TabIndex = 22;
                // 
                // btn_SelectSource
                // 
                this.btn_SelectSource.Location = new System.Drawing.Point(794, 194);
                this.btn_SelectSource.Name = "btn_SelectSource";
                this.btn_SelectSource.Size = new System.Drawing.Size(48, 30);
                this.btn_SelectSource.TabIndex = 27;
                this.btn_SelectSource.Text = "...";
                this.btn_SelectSource.UseVisualStyleBackColor = true;
                this.btn_SelectSource.Click += new System.EventHandler(this.btn_SelectSource_Click);
                // 
                // textBox_Source
                // 
                this.textBox_Source.Location = new System.Drawing.Point(133, 196);
                this.textBox_Source.Name = "textBox_Source";
                this.textBox_Source.Size = new System.Drawing.Size(655, 25);
                this.textBox_Source.TabIndex = 26;
                // 
                // label_Source
                // 
                this.label_Source.AutoSize = true;
                this.label_Source.Location = new System.Drawing.Point(15, 202);
                this.label_Source.Name = "label_Source";
                this.label_Source.Size = new System.Drawing.Size(112, 15);
                this.label_Source.TabIndex = 25;
                this.label_Source.Text = "图片或音视频：";
                // 
                // label10
                // 
                this.label10.AutoSize = true;
                this.label10.Location = new System.Drawing.Point(848, 202);
                this.label10.Name = "label10";
                this.label10.Size = new System.Drawing.Size(82, 15);
                this.label10.TabIndex = 25;
                this.label10.Text = "是否重复：";
                // 
                // checkBox_IfLoop
                // 
                this.checkBox_IfLoop.AutoSize = true;
                this.checkBox_IfLoop.Location = new System.Drawing.Point(941, 202);
                this.checkBox_IfLoop.Name = "checkBox_IfLoop";
                this.checkBox_IfLoop.Size = new System.Drawing.Size(18, 17);
                this.checkBox_IfLoop.TabIndex = 28;
                this.checkBox_IfLoop.UseVisualStyleBackColor = true;
                // 
                // checkBox_IfWaitForExit
                // 
                this.checkBox_IfWaitForExit.AutoSize = true;
                this.checkBox_IfWaitForExit.Location = new System.Drawing.Point(635, 93);
                this.checkBox_IfWaitForExit.Name = "checkBox_IfWaitForExit";
                this.checkBox_IfWaitForExit.Size = new System.Drawing.Size(18, 17);
                this.checkBox_IfWaitForExit.TabIndex = 30;
                this.checkBox_IfWaitForExit.UseVisualStyleBackColor = true;
                // 
                // label11
                // 
                this.label11.AutoSize = true;
                this.label11.Location = new System.Drawing.Point(514, 93);
                this.label11.Name = "label11";
                this.label11.Size = new System.Drawing.Size(112, 15);
                this.label11.TabIndex = 29;
                this.label11.Text = "是否等待结束：";
                // 
                // maskedTextBox_Duration
                // 
                this.maskedTextBox_Duration.Location = new System.Drawing.Point(757, 89);
                this.maskedTextBox_Duration.Mask = "99999.999";
                this.maskedTextBox_Duration.Name = "maskedTextBox_Duration";
                this.maskedTextBox_Duration.Size = new System.Drawing.Size(85, 25);
                this.maskedTextBox_Duration.TabIndex = 32;
                // 
                // label_TrialNum
                // 
                this.label_TrialNum.AutoSize = true;
                this.label_TrialNum.Location = new System.Drawing.Point(45, 238);
                this.label_TrialNum.Name = "label_TrialNum";
                this.label_TrialNum.Size = new System.Drawing.Size(82, 15);
                this.label_TrialNum.TabIndex = 31;
                this.label_TrialNum.Text = "显示位置：";
                // 
                // label12
                // 
                this.label12.AutoSize = true;
                this.label12.Location = new System.Drawing.Point(848, 95);
                this.label12.Name = "label12";
                this.label12.Size = new System.Drawing.Size(22, 15);
                this.label12.TabIndex = 25;
                this.label12.Text = "秒";
                // 
                // radioButton_TopRight
                // 
                this.radioButton_TopRight.AutoSize = true;
                this.radioButton_TopRight.Location = new System.Drawing.Point(3, 5);
                this.radioButton_TopRight.Name = "radioButton_TopRight";
                this.radioButton_TopRight.Size = new System.Drawing.Size(58, 19);
                this.radioButton_TopRight.TabIndex = 33;
                this.radioButton_TopRight.TabStop = true;
                this.radioButton_TopRight.Text = "右上";
                this.radioButton_TopRight.UseVisualStyleBackColor = true;
                // 
                // panel1
                // 
                this.panel1.Controls.Add(this.radioButton_ScreenCenter);
                this.panel1.Controls.Add(this.radioButton_BottomCenter);
                this.panel1.Controls.Add(this.radioButton_BottomLeft);
                this.panel1.Controls.Add(this.radioButton_TopCenter);
                this.panel1.Controls.Add(this.radioButton_BottomRight);
                this.panel1.Controls.Add(this.radioButton_TopLeft);
                this.panel1.Controls.Add(this.radioButton_TopRight);
                this.panel1.Location = new System.Drawing.Point(133, 231);
                this.panel1.Name = "panel1";
                this.panel1.Size = new System.Drawing.Size(709, 28);
                this.panel1.TabIndex = 34;
                // 
                // radioButton_ScreenCenter
                // 
                this.radioButton_ScreenCenter.AutoSize = true;
                this.radioButton_ScreenCenter.Location = new System.Drawing.Point(624, 5);
                this.radioButton_ScreenCenter.Name = "radioButton_ScreenCenter";
                this.radioButton_ScreenCenter.Size = new System.Drawing.Size(58, 19);
                this.radioButton_ScreenCenter.TabIndex = 33;
                this.radioButton_ScreenCenter.TabStop = true;
                this.radioButton_ScreenCenter.Text = "正中";
                this.radioButton_ScreenCenter.UseVisualStyleBackColor = true;
                // 
                // radioButton_BottomCenter
                // 
                this.radioButton_BottomCenter.AutoSize = true;
                this.radioButton_BottomCenter.Location = new System.Drawing.Point(521, 5);
                this.radioButton_BottomCenter.Name = "radioButton_BottomCenter";
                this.radioButton_BottomCenter.Size = new System.Drawing.Size(58, 19);
                this.radioButton_BottomCenter.TabIndex = 33;
                this.radioButton_BottomCenter.TabStop = true;
                this.radioButton_BottomCenter.Text = "下中";
                this.radioButton_BottomCenter.UseVisualStyleBackColor = true;
                // 
                // radioButton_BottomLeft
                // 
                this.radioButton_BottomLeft.AutoSize = true;
                this.radioButton_BottomLeft.Location = new System.Drawing.Point(425, 5);
                this.radioButton_BottomLeft.Name = "radioButton_BottomLeft";
                this.radioButton_BottomLeft.Size = new System.Drawing.Size(58, 19);
                this.radioButton_BottomLeft.TabIndex = 33;
                this.radioButton_BottomLeft.TabStop = true;
                this.radioButton_BottomLeft.Text = "左下";
                this.radioButton_BottomLeft.UseVisualStyleBackColor = true;
                // 
                // radioButton_TopCenter
                // 
                this.radioButton_TopCenter.AutoSize = true;
                this.radioButton_TopCenter.Location = new System.Drawing.Point(197, 5);
                this.radioButton_TopCenter.Name = "radioButton_TopCenter";
                this.radioButton_TopCenter.Size = new System.Drawing.Size(58, 19);
                this.radioButton_TopCenter.TabIndex = 33;
                this.radioButton_TopCenter.TabStop = true;
                this.radioButton_TopCenter.Text = "上中";
                this.radioButton_TopCenter.UseVisualStyleBackColor = true;
                // 
                // radioButton_BottomRight
                // 
                this.radioButton_BottomRight.AutoSize = true;
                this.radioButton_BottomRight.Location = new System.Drawing.Point(325, 5);
                this.radioButton_BottomRight.Name = "radioButton_BottomRight";
                this.radioButton_BottomRight.Size = new System.Drawing.Size(58, 19);
                this.radioButton_BottomRight.TabIndex = 33;
                this.radioButton_BottomRight.TabStop = true;
                this.radioButton_BottomRight.Text = "右下";
                this.radioButton_BottomRight.UseVisualStyleBackColor = true;
                // 
                // radioButton_TopLeft
                // 
                this.radioButton_TopLeft.AutoSize = true;
                this.radioButton_TopLeft.Location = new System.Drawing.Point(104, 5);
                this.radioButton_TopLeft.Name = "radioButton_TopLeft";
                this.radioButton_TopLeft.Size = new System.Drawing.Size(58, 19);
                this.radioButton_TopLeft.TabIndex = 33;
                this.radioButton_TopLeft.TabStop = true;
                this.radioButton_TopLeft.Text = "左上";
                this.radioButton_TopLeft.UseVisualStyleBackColor = true;
                // 
                // label13
                // 
                this.label13.AutoSize = true;
                this.label13.Location = new System.Drawing.Point(698, 95);
                this.label13.Name = "label13";
                this.label13.Size = new System.Drawing.Size(52, 15);
                this.label13.TabIndex = 31;
                this.label13.Text = "时长：";
                // 
                // label14
                // 
                this.label14.AutoSize = true;
                this.label14.Location = new System.Drawing.Point(848, 131);
                this.label14.Name = "label14";
                this.label14.Size = new System.Drawing.Size(82, 15);
                this.label14.TabIndex = 25;
                this.label14.Text = "是否闪烁：";
                // 
                // checkBox_IfFlash
                // 
                this.checkBox_IfFlash.AutoSize = true;
                this.checkBox_IfFlash.Location = new System.Drawing.Point(941, 129);
                this.checkBox_IfFlash.Name = "checkBox_IfFlash";
                this.checkBox_IfFlash.Size = new System.Drawing.Size(18, 17);
                this.checkBox_IfFlash.TabIndex = 28;
                this.checkBox_IfFlash.UseVisualStyleBackColor = true;
                // 
                // btn_FontAndColor
                // 
                this.btn_FontAndColor.Location = new System.Drawing.Point(851, 158);
                this.btn_FontAndColor.Name = "btn_FontAndColor";
                this.btn_FontAndColor.Size = new System.Drawing.Size(121, 30);
                this.btn_FontAndColor.TabIndex = 27;
                this.btn_FontAndColor.Text = "字体和颜色...";
                this.btn_FontAndColor.UseVisualStyleBackColor = true;
                this.btn_FontAndColor.Click += new System.EventHandler(this.btn_SelectFontAndColor_Click);
                // 
                // btn_OK
                // 
                this.btn_OK.Location = new System.Drawing.Point(388, 494);
                this.btn_OK.Name = "btn_OK";
                this.btn_OK.Size = new System.Drawing.Size(75, 30);
                this.btn_OK.TabIndex = 35;
                this.btn_OK.Text = "确定";
                this.btn_OK.UseVisualStyleBackColor = true;
                this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
                // 
                // btn_Cancel
                // 
                this.btn_Cancel.Location = new System.Drawing.Point(558, 494);
                this.btn_Cancel.Name = "btn_Cancel";
                this.btn_Cancel.Size = new System.Drawing.Size(75, 30);
                this.btn_Cancel.TabIndex = 35;
                this.btn_Cancel.Text = "取消";
                this.btn_Cancel.UseVisualStyleBackColor = true;
                this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
                // 
                // label15
                // 
                this.label15.AutoSize = true;
                this.label15.Location = new System.Drawing.Point(45, 307);
                this.label15.Name = "label15";
                this.label15.Size = new System.Drawing.Size(82, 15);
                this.label15.TabIndex = 20;
                this.label15.Text = "结束条件：";
                // 
                // textBox_EndCondition
                // 
                this.textBox_EndCondition.Location = new System.Drawing.Point(133, 304);
                this.textBox_EndCondition.Name = "textBox_EndCondition";
                this.textBox_EndCondition.Size = new System.Drawing.Size(559, 25);
                this.textBox_EndCondition.TabIndex = 22;
                // 
                // label16
                // 
                this.label16.AutoSize = true;
                this.label16.Location = new System.Drawing.Point(698, 275);
                this.label16.Name = "label16";
                this.label16.Size = new System.Drawing.Size(283, 15);
                this.label16.TabIndex = 29;
                this.label16.Text = "（如：X:Yes;SessionElapsedTime:>6）";
                // 
                // label17
                // 
                this.label17.AutoSize = true;
                this.label17.Location = new System.Drawing.Point(699, 310);
                this.label17.Name = "label17";
                this.label17.Size = new System.Drawing.Size(147, 15);
                this.label17.TabIndex = 29;
                this.label17.Text = "（如：X:Yes;Y:20）";
                // 
                // label18
                // 
                this.label18.AutoSize = true;
                this.label18.Location = new System.Drawing.Point(699, 345);
                this.label18.Name = "label18";
                this.label18.Size = new System.Drawing.Size(147, 15);
                this.label18.TabIndex = 29;
                this.label18.Text = "（如：X:Yes;Y:20）";
                // 
                // label19
                // 
                this.label19.AutoSize = true;
                this.label19.Location = new System.Drawing.Point(699, 380);
                this.label19.Name = "label19";
                this.label19.Size = new System.Drawing.Size(219, 15);
                this.label19.TabIndex = 29;
                this.label19.Text = "（如：X:Yes;YYY_Ended:Yes）";
                // 
                // label20
                // 
                this.label20.AutoSize = true;
                this.label20.Location = new System.Drawing.Point(616, 447);
                this.label20.Name = "label20";
                this.label20.Size = new System.Drawing.Size(263, 15);
                this.label20.TabIndex = 29;
                this.label20.Text = "（如：如果喜欢，请点击[喜欢]按钮）";
                // 
                // label21
                // 
                this.label21.AutoSize = true;
                this.label21.Location = new System.Drawing.Point(616, 412);
                this.label21.Name = "label21";
                this.label21.Size = new System.Drawing.Size(368, 15);
                this.label21.TabIndex = 29;
                this.label21.Text = "（可以是按钮、按键或鼠标，如：按钮:喜欢,不喜欢）";
                // 
                // label1
                // 
                this.label1.AutoSize = true;
                this.label1.Location = new System.Drawing.Point(30, 164);
                this.label1.Name = "label1";
                this.label1.Size = new System.Drawing.Size(97, 15);
                this.label1.TabIndex = 20;
                this.label1.Text = "字体和颜色：";
                // 
                // textBox_FontAndColor
                // 
                this.textBox_FontAndColor.Location = new System.Drawing.Point(133, 161);
                this.textBox_FontAndColor.Name = "textBox_FontAndColor";
                this.textBox_FontAndColor.ReadOnly = true;
                this.textBox_FontAndColor.Size = new System.Drawing.Size(709, 25);
                this.textBox_FontAndColor.TabIndex = 22;
                // 
                // label22
                // 
                this.label22.AutoSize = true;
                this.label22.Location = new System.Drawing.Point(75, 93);
                this.label22.Name = "label22";
                this.label22.Size = new System.Drawing.Size(52, 15);
                this.label22.TabIndex = 23;
                this.label22.Text = "编号：";
                // 
                // textBox_ActionID
                // 
                this.textBox_ActionID.Enabled = false;
                this.textBox_ActionID.Location = new System.Drawing.Point(133, 90);
                this.textBox_ActionID.Name = "textBox_ActionID";
                this.textBox_ActionID.Size = new System.Drawing.Size(104, 25);
                this.textBox_ActionID.TabIndex = 24;
                // 
                // comboBox_Performer
                // 
                this.comboBox_Performer.FormattingEnabled = true;
                this.comboBox_Performer.Items.AddRange(new object[] {
            "Experimenter",
            "Participant",
            "Simulator",
            "Instrument"});
                this.comboBox_Performer.Location = new System.Drawing.Point(342, 90);
                this.comboBox_Performer.Name = "comboBox_Performer";
                this.comboBox_Performer.Size = new System.Drawing.Size(121, 23);
                this.comboBox_Performer.TabIndex = 36;
                // 
                // EditActionForm
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(1005, 539);
                this.Controls.Add(this.comboBox_Performer);
                this.Controls.Add(this.btn_Cancel);
                this.Controls.Add(this.btn_OK);
                this.Controls.Add(this.panel1);
                this.Controls.Add(this.maskedTextBox_Duration);
                this.Controls.Add(this.label13);
                this.Controls.Add(this.label_TrialNum);
                this.Controls.Add(this.checkBox_IfWaitForExit);
                this.Controls.Add(this.label21);
                this.Controls.Add(this.label20);
                this.Controls.Add(this.label19);
                this.Controls.Add(this.label18);
                this.Controls.Add(this.label17);
                this.Controls.Add(this.label16);
                this.Controls.Add(this.label11);
                this.Controls.Add(this.checkBox_IfFlash);
                this.Controls.Add(this.checkBox_IfLoop);
                this.Controls.Add(this.btn_FontAndColor);
                this.Controls.Add(this.btn_SelectSource);
                this.Controls.Add(this.label12);
                this.Controls.Add(this.label14);
                this.Controls.Add(this.label10);
                this.Controls.Add(this.textBox_Source);
                this.Controls.Add(this.label_Source);
                this.Controls.Add(this.textBox_ActionID);
                this.Controls.Add(this.label22);
                this.Controls.Add(this.label3);
                this.Controls.Add(this.textBox_ActionName);
                this.Controls.Add(this.textBox_ResponseTips);
                this.Controls.Add(this.textBox_ResponseType);
                this.Controls.Add(this.label8);
                this.Controls.Add(this.textBox_EndSetting);
                this.Controls.Add(this.label7);
                this.Controls.Add(this.textBox_StartSetting);
                this.Controls.Add(this.label6);
                this.Controls.Add(this.textBox_EndCondition);
                this.Controls.Add(this.textBox_StartCondition);
                this.Controls.Add(this.label5);
                this.Controls.Add(this.label15);
                this.Controls.Add(this.textBox_FontAndColor);
                this.Controls.Add(this.textBox_Text);
                this.Controls.Add(this.label4);
                this.Controls.Add(this.label1);
                this.Controls.Add(this.textBox_Description);
                this.Controls.Add(this.label_Text);
                this.Controls.Add(this.label_ExpName);
                this.Controls.Add(this.label2);
                this.Name = "EditActionForm";
                this.Text = "编辑动作";
                this.Load += new System.EventHandler(this.EditAction_Load);
                this.panel1.ResumeLayout(false);
                this.panel1.PerformLayout();
                this.ResumeLayout(false);
                this.PerformLayout();

            }
        #endregion //GUI日常代码
    }

}
