/*
 * Builds a scrolling form from a UniExpQuestionnaire when it loads, and when the finish button is
 * clicked turns the controls' state into answers, a log row and a score. The Load handler lays the
 * controls out from top to bottom, carrying the next free y position in Top, and records each
 * question's answer controls in AnswerControls. The click handler reads those lists back. Fonts,
 * margins and the two dictionaries are read only at Load or at click time, so a caller sets them
 * between construction and showing the form. The finished values are kept in Answer and Result and
 * are also copied onto the questionnaire object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace UniExpQuestionnaire
{
    /// <summary>
    /// Shows a questionnaire and collects its answers. On the button it closes with Answer
    /// ("Var:answer;...") and Result (the tab-separated log row: ParticipantID, SessionID,
    /// ConditionID, TrialID, ActionID, each answer, then the score) filled.
    /// </summary>
    public class QuestionnaireForm : Form
    {
        /// <summary>
        /// Either dictionary may be null; GetValue then leaves the matching fields of Result empty.
        /// </summary>
        public Dictionary<string, string> GlobalVariables;
        public Dictionary<string, string> ActionParams;
        public string FontName = "宋体";
        public int FontSize = 12;
        public int LayoutWidth;
        public int LeftMargin = 20;
        public int RightMargin = 20;
        public int LineSpacing = 10;

        public string Result = "";
        public string Answer = "";

        private UniExpQuestionnaire Questionnaire;
        // The controls that hold each question's answer.
        private Dictionary<UniExpQuestion, List<Control>> AnswerControls = new Dictionary<UniExpQuestion, List<Control>>();

        public QuestionnaireForm(UniExpQuestionnaire Questionnaire)
        {
            this.Questionnaire = Questionnaire;
            LayoutWidth = Questionnaire.LayoutWidth;
            Text = Questionnaire.Name;
            // Layout waits for Load, so changes made to the public layout fields after
            // construction still apply.
            Load += new EventHandler(QuestionnaireForm_Load);
        }

        private void QuestionnaireForm_Load(object sender, EventArgs e)
        {
            Font = new Font(FontName, FontSize);
            AutoScroll = true;
            // For example, a LayoutWidth of 600 with the default 20-pixel margins leaves 560
            // pixels for labels, images, panels and text boxes.
            int TextWidth = LayoutWidth - LeftMargin - RightMargin;
            int Top = LineSpacing;

            // AddLabel skips an empty description and returns Top unchanged, so no gap is left for
            // it.
            Top = AddLabel(Questionnaire.Description, Top, TextWidth);
            // Questions are displayed in SeqNum order, which may differ from the file order used
            // when the answers are read.
            foreach (UniExpQuestion q in Questionnaire.Questions.OrderBy(x => x.SeqNum))
            {
                Top = AddLabel(q.SeqNum.ToString() + ". " + q.Text, Top, TextWidth);
                // A missing image file is passed over without a warning. The width is capped at
                // the text width while the height is taken as given, and Zoom keeps the picture's
                // proportions inside that box.
                if (!string.IsNullOrEmpty(q.ImageFile) && File.Exists(q.ImageFile))
                {
                    PictureBox pb = new PictureBox();
                    pb.SizeMode = PictureBoxSizeMode.Zoom;
                    pb.Image = Image.FromFile(q.ImageFile);
                    pb.SetBounds(LeftMargin, Top, Math.Min(q.ImageWidth, TextWidth), q.ImageHeight);
                    Controls.Add(pb);
                    Top = pb.Bottom + LineSpacing;
                }

                List<Control> Answers = new List<Control>();
                switch (q.Type)
                {
                    case "单选题":
                    case "多选题":
                    case "评分题":
                        // Each question's choices sit in a panel of their own, so radio buttons
                        // of different questions do not exclude each other.
                        FlowLayoutPanel Choices = new FlowLayoutPanel();
                        Choices.AutoSize = true;
                        Choices.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                        // A maximum height of 0 leaves the height free, so the panel wraps its
                        // buttons onto new rows at the text width and grows downwards.
                        Choices.MaximumSize = new Size(TextWidth, 0);
                        Choices.Location = new Point(LeftMargin, Top);
                        foreach (string Choice in GetChoices(q))
                        {
                            ButtonBase b;
                            // For multiple choice, a choice starts checked when it appears among
                            // the comma-separated defaults. For the other types only an exact
                            // match with the whole default checks a choice, so at most one radio
                            // button starts on.
                            if (q.Type == "多选题")
                                b = new CheckBox { Checked = q.DefaultAnswer.Split(',').Contains(Choice) };
                            else
                                b = new RadioButton { Checked = q.DefaultAnswer == Choice };
                            b.Text = Choice;
                            b.AutoSize = true;
                            Choices.Controls.Add(b);
                            Answers.Add(b);
                        }
                        Controls.Add(Choices);
                        if (q.Type == "评分题" && !string.IsNullOrEmpty(q.ScaleLabels))
                        {
                            // Subtracting LineSpacing keeps the gap after the scale labels the
                            // same as after a panel without them. With Choices.Bottom 200,
                            // LineSpacing 10 and a label 20 high, the label sits at 210, AddLabel
                            // returns 240 and Top becomes 230, so the next question starts at 250,
                            // 20 below the label.
                            Top = AddLabel(q.ScaleLabels, Choices.Bottom + LineSpacing, TextWidth) - LineSpacing;
                        }
                        else
                        {
                            Top = Choices.Bottom;
                        }
                        break;
                    // Any other type, an empty one included, gets a single-line text box holding
                    // the default answer.
                    default:
                        TextBox tb = new TextBox();
                        tb.Text = q.DefaultAnswer;
                        tb.SetBounds(LeftMargin, Top, TextWidth, tb.Height);
                        Controls.Add(tb);
                        Answers.Add(tb);
                        Top = tb.Bottom;
                        break;
                }
                // The lists are keyed by the question object, so the click handler can find them
                // while it walks the questions in file order.
                AnswerControls[q] = Answers;
                Top += 2 * LineSpacing;
            }

            Button btn = new Button();
            btn.Text = "完成";
            btn.AutoSize = true;
            btn.Location = new Point(LeftMargin + (TextWidth - btn.Width) / 2, Top);
            btn.Click += new EventHandler(btn_Finish_Click);
            Controls.Add(btn);
            // Pressing Enter in a text box also clicks the finish button.
            AcceptButton = btn;

            // The height fits the whole content up to MaxLayoutHeight; a taller questionnaire is
            // cut off at that height and scrolls, since AutoScroll is on.
            ClientSize = new Size(LayoutWidth, Math.Min(btn.Bottom + LineSpacing, Questionnaire.MaxLayoutHeight));
        }

        private int AddLabel(string LabelText, int Top, int Width)
        {
            if (string.IsNullOrEmpty(LabelText))
                return Top;
            Label l = new Label();
            l.Text = LabelText;
            l.AutoSize = true;
            l.MaximumSize = new Size(Width, 0);
            l.Location = new Point(LeftMargin, Top);
            Controls.Add(l);
            // Returns the y position one LineSpacing below the label, after AutoSize has wrapped
            // the text at Width.
            return l.Bottom + LineSpacing;
        }

        /// <summary>
        /// Choices come from OptionalAnswers, or for a rating question they are the
        /// ScalePointNumber points counted from ScaleStartPoint.
        /// </summary>
        private static IEnumerable<string> GetChoices(UniExpQuestion q)
        {
            if (q.Type != "评分题")
                return q.OptionalAnswers.Split(',').Select(x => x.Trim()).Where(x => x != "");
            // For example, ScaleStartPoint 1 and ScalePointNumber 5 give "1" to "5"; a negative
            // count makes Enumerable.Range throw.
            return Enumerable.Range(q.ScaleStartPoint, q.ScalePointNumber).Select(x => x.ToString());
        }

        private void btn_Finish_Click(object sender, EventArgs e)
        {
            // Answer is cleared on each click so that the variables are not appended twice.
            Answer = "";
            Result = GetValue(GlobalVariables, "ParticipantID") + "\t" + GetValue(GlobalVariables, "SessionID") + "\t"
                + GetValue(GlobalVariables, "ConditionID") + "\t" + GetValue(GlobalVariables, "TrialID") + "\t"
                + GetValue(ActionParams, "ActionID");
            double Score = 0;
            // Answers follow the file's order, as the log header's VariableNames do.
            foreach (UniExpQuestion q in Questionnaire.Questions)
            {
                List<Control> Answers = AnswerControls[q];
                string QuestionAnswer;
                // A question with one text box gives its trimmed text. A choice question gives the
                // checked choices in display order joined by commas, or an empty string when none
                // is checked.
                if (Answers.Count == 1 && Answers[0] is TextBox)
                    QuestionAnswer = Answers[0].Text.Trim();
                else
                    QuestionAnswer = string.Join(",", Answers.Where(c => (c is CheckBox && ((CheckBox)c).Checked) || (c is RadioButton && ((RadioButton)c).Checked)).Select(c => c.Text));

                // Questions without a VariableName still get a column in Result but set no
                // variable.
                if (!string.IsNullOrEmpty(q.VariableName))
                    Answer += q.VariableName + ":" + QuestionAnswer + ";";
                Result += "\t" + QuestionAnswer;
                // Scoring compares whole strings, so a multiple-choice answer counts only when
                // CorrectAnswer lists the same choices in the same order, such as "Apple,Plum".
                if (!string.IsNullOrEmpty(q.CorrectAnswer) && QuestionAnswer == q.CorrectAnswer)
                    Score += q.Score;
            }
            // The score is formatted with the current culture.
            Result += "\t" + Score.ToString();

            Questionnaire.Score = Score;
            Questionnaire.Answer = Answer;
            Questionnaire.Result = Result;
            // The OK result tells the caller that the form was finished with the button rather
            // than closed some other way.
            DialogResult = DialogResult.OK;
            Close();
        }

        private static string GetValue(Dictionary<string, string> Pairs, string Name)
        {
            // A missing dictionary or key gives an empty field instead of an exception.
            if (Pairs != null && Pairs.ContainsKey(Name))
                return Pairs[Name];
            return "";
        }
    }
}
