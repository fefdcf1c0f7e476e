/*
 * Holds a questionnaire, its header values plus an ordered list of UniExpQuestion records, and
 * moves it to and from a line-based XML-like text file. ReadQuestionnaire first resets the object
 * through InitQuestionnaire. It then scans the file one line at a time, dropping comments and
 * blanks, and picks each value out by searching from a known opening tag or attribute to the next
 * "</" or quote. A "<Question " line starts a new record, which an inner loop fills until
 * "</Question>". SaveQuestionnaire writes the same layout, leaving out values that equal their
 * defaults so a reload restores them, and either method reports a failure in a message box and
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace UniExpQuestionnaire
{
   /// <summary>
   /// UniExpQuestionnaire - Questionnaire file structure
   /// </summary>
   public class UniExpQuestionnaire
   {
      /// <summary>
      /// Name is taken from the Name attribute of the "&lt;Questionnaire " line; an empty or
      /// unterminated attribute gives "".
      /// </summary>
      public string Name = "";
      public string Description = "";
      /// <summary>
      /// LayoutWidth 1000 and MaxLayoutHeight 1600 are the defaults that InitQuestionnaire restores
      /// and that SaveQuestionnaire leaves out of the file; all three places must keep the same
      /// numbers or a saved file will not reload to the same values.
      /// </summary>
      public int LayoutWidth = 1000;
      public int MaxLayoutHeight = 1600;
      /// <summary>
      /// Comma-joined list of question variable names, built in file order during
      /// ReadQuestionnaire, for example "Q1,Q2" for two questions; SaveQuestionnaire does not write
      /// it, as each question's own VariableName is written instead.
      /// </summary>
      public string VariableNames = "";
      /// <summary>
      /// Questions keep file order; SeqNum is stored on each question but the list is not sorted by
      /// it.
      /// </summary>
      public List<UniExpQuestion> Questions = new List<UniExpQuestion>();
      public string Note = "";

      /// <summary>
      /// Score, Result and Answer are not read, written or reset by any method here, so their
      /// values carry over across InitQuestionnaire and a reload.
      /// </summary>
      public double Score;

      public string Result = "";

      public string Answer = "";

      /// <summary>
      /// Fields start from their initializers, which give the same state InitQuestionnaire sets.
      /// </summary>
      public UniExpQuestionnaire()
      {
      }

      /// <summary>
      /// Initializing the questionnaire structure
      /// </summary>
      public void InitQuestionnaire()
      {
         Name = "";
         Description = "";
         LayoutWidth = 1000;
         MaxLayoutHeight = 1600;
         VariableNames = "";
         // Clear empties the same list instance, so a caller holding a reference to Questions sees
         // it emptied rather than replaced.
         Questions.Clear();
         Note = "";
      }

      /// <summary>
      /// Reading a questionnaire XML file.
      /// </summary>
      /// <param name="QuestionnaireFileName">complete file name</param>
      /// <returns>True if successful, or False</returns>
      public bool ReadQuestionnaire(string QuestionnaireFileName)
      {
         int LineNo = 0;

         try
         {
            string StrLine;
            string TmpStr;

            // The reset happens before the file is opened, so if opening or parsing fails the
            // object is left emptied or partly filled rather than holding its previous content.
            InitQuestionnaire();

            // The using block closes the reader on every exit, including an exception, since the
            // exception leaves the block before the catch runs.
            using (StreamReader SR = new StreamReader(QuestionnaireFileName, Encoding.UTF8))
            {
            // The outer loop handles header lines; a "<Question " line hands control to the inner
            // loop, which reads on until "</Question>", so the outer loop resumes on the line
            // after it.
            while ((StrLine = SR.ReadLine()) != null)
            {
               LineNo++;
               // Blank lines must be skipped here, before StrLine[0] below, which would throw on
               // an empty string.
               if (StrLine.Length == 0)
                  continue;
               // Only "//" at the very start counts here; an indented one is removed by the
               // trailing cut below, since a line with no '>' is searched from index 0.
               if (StrLine.Contains("//") && StrLine.IndexOf("//") == 0)   // comment line
                  continue;
               // A line starting with '&' is also skipped.
               if (StrLine[0] == '&')  // comment line
                  continue;
               // A "//" or '&' after the line's last '>' starts a trailing comment, which is cut off
               // before any tag is matched. One inside a value, such as a web address, stays.
               if (StrLine.IndexOf("//", StrLine.LastIndexOf('>') + 1) >= 0)
                  StrLine = StrLine.Substring(0, StrLine.IndexOf("//", StrLine.LastIndexOf('>') + 1));
               // When the line has no '>', LastIndexOf gives -1, the search starts at index 0 and
               // the whole line is scanned, so "a & b" becomes "a ". A '&' that a '>' follows on
               // the same line, as in "<Text>a & b</Text>", is kept.
               if (StrLine.IndexOf("&", StrLine.LastIndexOf('>') + 1) >= 0)
                  StrLine = StrLine.Substring(0, StrLine.IndexOf("&", StrLine.LastIndexOf('>') + 1));

               // The block comment is skipped whole: if "-->" is on the same line, that line is
               // dropped, else lines are read and dropped up to and including the one holding
               // "-->". Any tag sharing a line with "<!--" or "-->" is dropped with it. At end of
               // file StrLine is null, and the continue lets the outer ReadLine return null again
               // and end the loop.
               if (StrLine.Contains("<!--"))   // skip a long comment sequence
               {
                  if (StrLine.Contains("-->"))
                     continue;
                  while ((StrLine = SR.ReadLine()) != null)
                  {
                     LineNo++;
                     if (StrLine.Contains("-->"))
                        break;
                  }
                  continue;
               }

               // Removing these spaces lets the tag and attribute searches below match lines such
               // as "< Text >" or "Name = \"x\"". The replacements also apply to values, so "a >
               // b" inside a Text element becomes "a>b".
               StrLine = StrLine.Replace(" =", "=");  // remove the redundant blanks ahead or/and followed symbol =, <, and >
               StrLine = StrLine.Replace("= ", "=");
               StrLine = StrLine.Replace("< ", "<");
               StrLine = StrLine.Replace(" <", "<");
               StrLine = StrLine.Replace("> ", ">");
               StrLine = StrLine.Replace(" >", ">");

               // The trailing space means the tag matches only when an attribute follows the name,
               // as in "<Questionnaire Name=\"Mood\">", which yields Name "Mood". The line ends
               // with continue, so nothing else on it is read.
               TmpStr = "<Questionnaire ";
               if (StrLine.Contains(TmpStr))
               {
                  TmpStr = "Name=\"";
                  if (StrLine.Contains(TmpStr))
                  {
                     Name = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                     // Requiring an index greater than 0 turns both a missing closing quote and an
                     // empty value, Name="", into "".
                     if (Name.IndexOf("\"") > 0)
                        Name = Name.Substring(0, Name.IndexOf("\""));
                     else
                        Name = "";
                  }
                  continue;
               }

               // Description is taken only from a single line; text without "</" on the same line,
               // such as a description spread over several lines, gives "".
               TmpStr = "<Description>";
               if (StrLine.Contains(TmpStr))
               {
                  Description = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                  if (Description.IndexOf("</") > 0)
                     Description = Description.Substring(0, Description.IndexOf("</"));
                  else
                     Description = "";
                  continue;
               }

               // No continue follows, so the line also passes the later checks, which match
               // nothing unless other tags share the line. Without a closing tag the rest of the
               // line is used. Convert.ToInt32 throws on an empty or non-numeric value, which the
               // catch turns into a false return with the line number.
               TmpStr = "<LayoutWidth>";
               if (StrLine.Contains(TmpStr))
               {
                  string TmpStr1 = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                  if (TmpStr1.IndexOf("</") > 0)
                     TmpStr1 = TmpStr1.Substring(0, TmpStr1.IndexOf("</"));
                  LayoutWidth = Convert.ToInt32(TmpStr1);
               }

               // Parsed like LayoutWidth, with the same fall-through and the same exception on a
               // bad number.
               TmpStr = "<MaxLayoutHeight>";
               if (StrLine.Contains(TmpStr))
               {
                  string TmpStr1 = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                  if (TmpStr1.IndexOf("</") > 0)
                     TmpStr1 = TmpStr1.Substring(0, TmpStr1.IndexOf("</"));
                  MaxLayoutHeight = Convert.ToInt32(TmpStr1);
               }

               // Only a Note outside any question reaches here; a Note between "<Question " and
               // "</Question>" is read by the inner loop into that question.
               TmpStr = "<Note>";
               if (StrLine.Contains(TmpStr))
               {
                  Note = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                  if (Note.IndexOf("</") > 0)
                     Note = Note.Substring(0, Note.IndexOf("</"));
                  else
                     Note = "";
                  continue;
               }

               // "<Question " with its trailing space does not match "<Questionnaire" or
               // "</Question>". The new question is added to Questions before its body is read, so
               // a read that fails partway leaves it in the list, partly filled.
               TmpStr = "<Question ";
               if (StrLine.Contains(TmpStr))
               {
                  UniExpQuestion rstQuestion = new UniExpQuestion();
                  Questions.Add(rstQuestion);

                  // The VariableName attribute is appended to VariableNames; if the body also has
                  // a <VariableName> element, the element overwrites the question's name and is
                  // appended again.
                  TmpStr = "VariableName=\"";
                  if (StrLine.Contains(TmpStr))
                  {
                     rstQuestion.VariableName = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                     if (rstQuestion.VariableName.IndexOf("\"") > 0)
                        rstQuestion.VariableName = rstQuestion.VariableName.Substring(0, rstQuestion.VariableName.IndexOf("\""));
                     else
                        rstQuestion.VariableName = "";

                     // Names are joined with commas, so "Q1" then "Q2" gives "Q1,Q2". While the
                     // list is still empty, an empty name leaves it empty and the next name starts
                     // it.
                     if (String.IsNullOrEmpty(VariableNames))
                        VariableNames = rstQuestion.VariableName;
                     else VariableNames = VariableNames + "," + rstQuestion.VariableName;
                  }
                  // Unlike the scale fields, SeqNum has no empty-value fallback: SeqNum="" yields
                  // "" and Convert.ToInt32 throws, failing the whole read.
                  TmpStr = "SeqNum=\"";
                  if (StrLine.Contains(TmpStr))
                  {
                     string TmpStr1 = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                     if (TmpStr1.IndexOf("\"") > 0)
                        TmpStr1 = TmpStr1.Substring(0, TmpStr1.IndexOf("\""));
                     else TmpStr1 = "";
                     rstQuestion.SeqNum = Convert.ToInt32(TmpStr1);
                  }

                  // The inner loop reads the question body with the same comment, blank-line and
                  // space handling as the outer loop, because it pulls lines from the reader
                  // directly. It stops at "</Question>" or at end of file.
                  while ((StrLine = SR.ReadLine()) != null)
                  {
                     LineNo++;
                     // As in the outer loop, this skip keeps StrLine[0] below from throwing on an
                     // empty line.
                     if (StrLine.Length == 0)
                        continue;
                     if (StrLine.Contains("//") && StrLine.IndexOf("//") == 0)   // comment line
                        continue;
                     if (StrLine[0] == '&')  // comment line
                        continue;
                     if (StrLine.IndexOf("//", StrLine.LastIndexOf('>') + 1) >= 0)
                        StrLine = StrLine.Substring(0, StrLine.IndexOf("//", StrLine.LastIndexOf('>') + 1));
                     if (StrLine.IndexOf("&", StrLine.LastIndexOf('>') + 1) >= 0)
                        StrLine = StrLine.Substring(0, StrLine.IndexOf("&", StrLine.LastIndexOf('>') + 1));

                     // A block comment is skipped as in the outer loop; at end of file the null
                     // StrLine makes this loop's next ReadLine end it, and the outer loop then
                     // ends too.
                     if (StrLine.Contains("<!--"))   // skip a long comment sequence
                     {
                        if (StrLine.Contains("-->"))
                           continue;
                        while ((StrLine = SR.ReadLine()) != null)
                        {
                           LineNo++;
                           if (StrLine.Contains("-->"))
                              break;
                        }
                        continue;
                     }

                     StrLine = StrLine.Replace(" =", "=");  // remove the redundant blanks ahead or/and followed symbol =, <, and >
                     StrLine = StrLine.Replace("= ", "=");
                     StrLine = StrLine.Replace("< ", "<");
                     StrLine = StrLine.Replace(" <", "<");
                     StrLine = StrLine.Replace("> ", ">");
                     StrLine = StrLine.Replace(" >", ">");

                     // The closing tag is checked before any element, so anything else on the same
                     // line as "</Question>" is ignored.
                     if (StrLine.Contains("</Question>"))
                        break;

                     // A <SeqNum> element overrides the SeqNum attribute; TmpStr is reused for the
                     // value and reassigned before the next check. An empty element makes
                     // Convert.ToInt32 throw.
                     TmpStr = "<SeqNum>";
                     if (StrLine.Contains(TmpStr))
                     {
                        TmpStr = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                        if (TmpStr.IndexOf("</") > 0)
                           TmpStr = TmpStr.Substring(0, TmpStr.IndexOf("</"));
                        else TmpStr = "";
                        rstQuestion.SeqNum = Convert.ToInt32(TmpStr);
                     }
                     TmpStr = "<VariableName>";
                     if (StrLine.Contains(TmpStr))
                     {
                        rstQuestion.VariableName = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                        if (rstQuestion.VariableName.IndexOf("</") > 0)
                           rstQuestion.VariableName = rstQuestion.VariableName.Substring(0, rstQuestion.VariableName.IndexOf("</"));
                        else
                           rstQuestion.VariableName = "";
                        if (String.IsNullOrEmpty(VariableNames))
                           VariableNames = rstQuestion.VariableName;
                        else VariableNames = VariableNames + "," + rstQuestion.VariableName;
                        continue;
                     }
                     // Text must open and close on one line; otherwise it is read as "".
                     TmpStr = "<Text>";
                     if (StrLine.Contains(TmpStr))
                     {
                        rstQuestion.Text = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                        if (rstQuestion.Text.IndexOf("</") > 0)
                           rstQuestion.Text = rstQuestion.Text.Substring(0, rstQuestion.Text.IndexOf("</"));
                        else
                           rstQuestion.Text = "";
                        continue;
                     }
                     TmpStr = "<Image ";
                     if (StrLine.Contains(TmpStr))
                     {
                        // Attributes are read from the same line as the <Image tag. Width and
                        // Height keep their defaults of 800 by 600 when the line lacks them.
                        TmpStr = "FileName=\"";
                        // For FileName="" the quote is found at index 0, so the result is "" and
                        // SaveQuestionnaire writes no Image line for this question.
                        if (StrLine.Contains(TmpStr))
                        {
                           rstQuestion.ImageFile = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                           if (rstQuestion.ImageFile.IndexOf("\"") > 0)
                              rstQuestion.ImageFile = rstQuestion.ImageFile.Substring(0, rstQuestion.ImageFile.IndexOf("\""));
                           else
                              rstQuestion.ImageFile = "";
                        }
                        // A Width or Height attribute that is present but empty makes
                        // Convert.ToInt32 throw.
                        TmpStr = "Width=\"";
                        if (StrLine.Contains(TmpStr))
                        {
                           string TmpStr1 = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                           if (TmpStr1.IndexOf("\"") > 0)
                              TmpStr1 = TmpStr1.Substring(0, TmpStr1.IndexOf("\""));
                           else TmpStr1 = "";
                           rstQuestion.ImageWidth = Convert.ToInt32(TmpStr1);
                        }
                        TmpStr = "Height=\"";
                        if (StrLine.Contains(TmpStr))
                        {
                           string TmpStr1 = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                           if (TmpStr1.IndexOf("\"") > 0)
                              TmpStr1 = TmpStr1.Substring(0, TmpStr1.IndexOf("\""));
                           else TmpStr1 = "";
                           rstQuestion.ImageHeight = Convert.ToInt32(TmpStr1);
                        }
                        continue;
                     }
                     // An Audio line takes no size attributes. The continue sits inside the
                     // FileName branch, so a line without FileName goes on through the remaining
                     // checks.
                     TmpStr = "<Audio ";
                     if (StrLine.Contains(TmpStr))
                     {
                        TmpStr = "FileName=\"";
                        if (StrLine.Contains(TmpStr))
                        {
                           rstQuestion.AudioFile = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                           if (rstQuestion.AudioFile.IndexOf("\"") > 0)
                              rstQuestion.AudioFile = rstQuestion.AudioFile.Substring(0, rstQuestion.AudioFile.IndexOf("\""));
                           else
                              rstQuestion.AudioFile = "";
                           continue;
                        }
                     }
                     TmpStr = "<Video ";
                     if (StrLine.Contains(TmpStr))
                     {
                        // Like images, Width and Height keep the 800 by 600 defaults when the line
                        // lacks them.
                        TmpStr = "FileName=\"";
                        if (StrLine.Contains(TmpStr))
                        {
                           rstQuestion.VideoFile = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                           if (rstQuestion.VideoFile.IndexOf("\"") > 0)
                              rstQuestion.VideoFile = rstQuestion.VideoFile.Substring(0, rstQuestion.VideoFile.IndexOf("\""));
                           else
                              rstQuestion.VideoFile = "";
                        }
                        // Video sizes follow the same rule as Image sizes: a present but empty
                        // attribute throws.
                        TmpStr = "Width=\"";
                        if (StrLine.Contains(TmpStr))
                        {
                           string TmpStr1 = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                           if (TmpStr1.IndexOf("\"") > 0)
                              TmpStr1 = TmpStr1.Substring(0, TmpStr1.IndexOf("\""));
                           else TmpStr1 = "";
                           rstQuestion.VideoWidth = Convert.ToInt32(TmpStr1);
                        }
                        TmpStr = "Height=\"";
                        if (StrLine.Contains(TmpStr))
                        {
                           string TmpStr1 = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                           if (TmpStr1.IndexOf("\"") > 0)
                              TmpStr1 = TmpStr1.Substring(0, TmpStr1.IndexOf("\""));
                           else TmpStr1 = "";
                           rstQuestion.VideoHeight = Convert.ToInt32(TmpStr1);
                        }
                        continue;
                     }
                     // Type is kept as written; SaveQuestionnaire compares it with exact string
                     // constants to decide which answer and scale fields to write.
                     TmpStr = "<Type>";
                     if (StrLine.Contains(TmpStr))
                     {
                        rstQuestion.Type = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                        if (rstQuestion.Type.IndexOf("</") > 0)
                           rstQuestion.Type = rstQuestion.Type.Substring(0, rstQuestion.Type.IndexOf("</"));
                        else
                           rstQuestion.Type = "";
                        continue;
                     }
                     // OptionalAnswers is stored as the raw text between the tags, without
                     // splitting.
                     TmpStr = "<OptionalAnswers>";
                     if (StrLine.Contains(TmpStr))
                     {
                        rstQuestion.OptionalAnswers = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                        if (rstQuestion.OptionalAnswers.IndexOf("</") > 0)
                           rstQuestion.OptionalAnswers = rstQuestion.OptionalAnswers.Substring(0, rstQuestion.OptionalAnswers.IndexOf("</"));
                        else
                           rstQuestion.OptionalAnswers = "";
                        continue;
                     }
                     TmpStr = "<DefaultAnswer>";
                     if (StrLine.Contains(TmpStr))
                     {
                        rstQuestion.DefaultAnswer = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                        if (rstQuestion.DefaultAnswer.IndexOf("</") > 0)
                           rstQuestion.DefaultAnswer = rstQuestion.DefaultAnswer.Substring(0, rstQuestion.DefaultAnswer.IndexOf("</"));
                        else
                           rstQuestion.DefaultAnswer = "";
                        continue;
                     }
                     TmpStr = "<ScaleLabels>";
                     if (StrLine.Contains(TmpStr))
                     {
                        rstQuestion.ScaleLabels = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                        if (rstQuestion.ScaleLabels.IndexOf("</") > 0)
                           rstQuestion.ScaleLabels = rstQuestion.ScaleLabels.Substring(0, rstQuestion.ScaleLabels.IndexOf("</"));
                        else
                           rstQuestion.ScaleLabels = "";
                        continue;
                     }
                     // An empty ScalePointNumber element sets 0 instead of throwing, unlike SeqNum
                     // or the layout sizes.
                     TmpStr = "<ScalePointNumber>";
                     if (StrLine.Contains(TmpStr))
                     {
                        string TmpStr1 = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                        if (TmpStr1.IndexOf("</") > 0)
                           TmpStr1 = TmpStr1.Substring(0, TmpStr1.IndexOf("</"));
                        else
                           TmpStr1 = "";
                        if (TmpStr1 != "")
                           rstQuestion.ScalePointNumber = Convert.ToInt32(TmpStr1);
                        else
                           rstQuestion.ScalePointNumber = 0;
                        continue;
                     }
                     // An empty element gives 0 here, which differs from the field default of 1
                     // that a missing element leaves.
                     TmpStr = "<ScaleStartPoint>";
                     if (StrLine.Contains(TmpStr))
                     {
                        string TmpStr1 = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                        if (TmpStr1.IndexOf("</") > 0)
                           TmpStr1 = TmpStr1.Substring(0, TmpStr1.IndexOf("</"));
                        else TmpStr1 = "";
                        if (TmpStr1 != "")
                           rstQuestion.ScaleStartPoint = Convert.ToInt32(TmpStr1);
                        else rstQuestion.ScaleStartPoint = 0;
                        continue;
                     }
                     TmpStr = "<Score>";
                     if (StrLine.Contains(TmpStr))
                     {
                        string TmpStr1 = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                        if (TmpStr1.IndexOf("</") > 0)
                           TmpStr1 = TmpStr1.Substring(0, TmpStr1.IndexOf("</"));
                        else TmpStr1 = "";
                        if (TmpStr1 != "")
                           rstQuestion.Score = Convert.ToDouble(TmpStr1);
                        else rstQuestion.Score = 0;
                        continue;
                     }
                     // SaveQuestionnaire writes this value back only as <Score>, never as
                     // <DefaultScore>.
                     TmpStr = "<DefaultScore>";
                     if (StrLine.Contains(TmpStr))
                     {
                        string TmpStr1 = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                        if (TmpStr1.IndexOf("</") > 0)
                           TmpStr1 = TmpStr1.Substring(0, TmpStr1.IndexOf("</"));
                        else TmpStr1 = "";
                        if (TmpStr1 != "")
                           rstQuestion.Score = Convert.ToDouble(TmpStr1);
                        else rstQuestion.Score = 0;
                        continue;
                     }
                     TmpStr = "<CorrectAnswer>";
                     if (StrLine.Contains(TmpStr))
                     {
                        rstQuestion.CorrectAnswer = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                        if (rstQuestion.CorrectAnswer.IndexOf("</") > 0)
                           rstQuestion.CorrectAnswer = rstQuestion.CorrectAnswer.Substring(0, rstQuestion.CorrectAnswer.IndexOf("</"));
                        else
                           rstQuestion.CorrectAnswer = "";
                        continue;
                     }
                     // No continue is needed, as this is the last check in the loop body.
                     TmpStr = "<Note>";
                     if (StrLine.Contains(TmpStr))
                     {
                        rstQuestion.Note = StrLine.Substring(StrLine.IndexOf(TmpStr) + TmpStr.Length);
                        if (rstQuestion.Note.IndexOf("</") > 0)
                           rstQuestion.Note = rstQuestion.Note.Substring(0, rstQuestion.Note.IndexOf("</"));
                        else
                           rstQuestion.Note = "";
                     }
                  }
               }
            }
            }
         }
         catch (Exception rstException)
         {
            MessageBox.Show("Error encounted when reading questionnaire file " + QuestionnaireFileName + ", Line " + LineNo.ToString() + ": " + rstException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
         }

         // True whenever the file was read without an exception; a file with no questionnaire tags
         // at all still returns true with the reset values.
         return true;
      }

      /// <summary>
      /// Saving a questionnaire XML file.
      /// </summary>
      /// <param name="QuestionnaireFileName">complete file name</param>
      /// <returns>True if successful, or False</returns>
      public bool SaveQuestionnaire(string QuestionnaireFileName)
      {
         int i;
         try
         {
            // The file is overwritten, not appended. The using block closes the writer even when
            // an exception is thrown.
            using (StreamWriter SW = new StreamWriter(QuestionnaireFileName, false, Encoding.UTF8))
            {

            // The reader matches none of its tags on this declaration line, so it is ignored on
            // reload.
            SW.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            // Values are written as they are, with no escaping, so a quote in a name, or "</" in a
            // text, will not read back the same through ReadQuestionnaire.
            SW.WriteLine("<Questionnaire Name=\"" + Name + "\">");
            // Empty strings and default numbers are not written; reading fills the missing ones
            // from the defaults InitQuestionnaire sets, so the round trip keeps them.
            if (!String.IsNullOrEmpty(Description))
               SW.WriteLine("\t<Description>" + Description + "</Description>");
            if (LayoutWidth != 1000)
               SW.WriteLine("\t<LayoutWidth>" + LayoutWidth + "</LayoutWidth>");
            if (MaxLayoutHeight != 1600)
               SW.WriteLine("\t<MaxLayoutHeight>" + MaxLayoutHeight + "</MaxLayoutHeight>");
            if (!String.IsNullOrEmpty(Note))
               SW.WriteLine("\t<Note>" + Note + "</Note>");
            // With no questions, only the header lines and the closing tag are written.
            if (Questions.Count > 0)
            {
               for (i = 0; i < Questions.Count; i++)
               {
                  // SeqNum and VariableName go on the opening line as attributes, which is where
                  // ReadQuestionnaire looks for them first.
                  SW.WriteLine("\t<Question SeqNum=\"" + Questions[i].SeqNum.ToString() + "\" VariableName=\"" + Questions[i].VariableName + "\">");
                  if (!String.IsNullOrEmpty(Questions[i].Text))
                     SW.WriteLine("\t\t<Text>" + Questions[i].Text + "</Text>");
                  // Width and Height are written whenever a file name is set, even at their 800 by
                  // 600 defaults.
                  if (!String.IsNullOrEmpty(Questions[i].ImageFile))
                     SW.WriteLine("\t\t<Image FileName=\"" + Questions[i].ImageFile + "\" Width=\""
                                    + Questions[i].ImageWidth.ToString() + "\" Height=\"" + Questions[i].ImageHeight.ToString() + "\"></Image>");
                  if (!String.IsNullOrEmpty(Questions[i].VideoFile))
                     SW.WriteLine("\t\t<Video FileName=\"" + Questions[i].VideoFile + "\" Width=\""
                                    + Questions[i].VideoWidth.ToString() + "\" Height=\"" + Questions[i].VideoHeight.ToString() + "\"></Video>");
                  // The order of media lines does not matter to the reader, which matches each tag
                  // on its own.
                  if (!String.IsNullOrEmpty(Questions[i].AudioFile))
                     SW.WriteLine("\t\t<Audio FileName=\"" + Questions[i].AudioFile + "\"></Audio>");

                  if (!String.IsNullOrEmpty(Questions[i].Type))
                     SW.WriteLine("\t\t<Type>" + Questions[i].Type + "</Type>");
                  // OptionalAnswers and the scale fields are written only for the Type values
                  // listed in the cases; for any other Type they are left out of the file even
                  // when set, so they come back empty or at their defaults after a reload.
                  switch (Questions[i].Type)
                  {
                     case "单选题":
                     case "多选题":
                        if (!String.IsNullOrEmpty(Questions[i].OptionalAnswers))
                           SW.WriteLine("\t\t<OptionalAnswers>" + Questions[i].OptionalAnswers + "</OptionalAnswers>");
                        break;
                     case "评分题":
                        if (!String.IsNullOrEmpty(Questions[i].ScaleLabels))
                           SW.WriteLine("\t\t<ScaleLabels>" + Questions[i].ScaleLabels + "</ScaleLabels>");
                        // A point number of 0 is skipped, matching the 0 that reading leaves when
                        // the tag is missing.
                        if (Questions[i].ScalePointNumber != 0)
                           SW.WriteLine("\t\t<ScalePointNumber>" + Questions[i].ScalePointNumber.ToString() + "</ScalePointNumber>");
                        // A start point of 1 is not written, since reading gives the field default
                        // of 1 when the tag is missing. Any other value, 0 included, is written and
                        // read back as is.
                        if (Questions[i].ScaleStartPoint != 1)
                           SW.WriteLine("\t\t<ScaleStartPoint>" + Questions[i].ScaleStartPoint.ToString() + "</ScaleStartPoint>");
                        break;
                  }
                  if (!String.IsNullOrEmpty(Questions[i].DefaultAnswer))
                     SW.WriteLine("\t\t<DefaultAnswer>" + Questions[i].DefaultAnswer + "</DefaultAnswer>");
                  if (!String.IsNullOrEmpty(Questions[i].CorrectAnswer))
                     SW.WriteLine("\t\t<CorrectAnswer>" + Questions[i].CorrectAnswer + "</CorrectAnswer>");
                  // A Score of 0 is left out and read back as 0.
                  if (Questions[i].Score != 0)
                     SW.WriteLine("\t\t<Score>" + Questions[i].Score.ToString() + "</Score>");
                  if (!String.IsNullOrEmpty(Questions[i].Note))
                     SW.WriteLine("\t\t<Note>" + Questions[i].Note + "</Note>");
                  // Each question ends with its own closing line, which is what ends the reader's
                  // inner loop.
                  SW.WriteLine("\t</Question>");
               }
            }
            SW.WriteLine("</Questionnaire>");

            // Flush and Close run inside the using block; the Dispose that follows on the closed
            // writer has nothing left to write.
            SW.Flush();
            SW.Close();
            }
         }
         catch (Exception rstException)
         {
            // The catch covers failures from opening the file as well as from writing any line.
            MessageBox.Show("Error encounted when saving questionnaire file " + QuestionnaireFileName + ": " + rstException.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
         }

         return true;
      }

   }


   /// <summary>
   /// UniExpQuestion - single question structure
   /// </summary>
   public class UniExpQuestion
   {
      /// <summary>
      /// SeqNum defaults to 0 and is stored as read, with no check for gaps or duplicates.
      /// </summary>
      public int SeqNum;
      public string VariableName = "";
      public string Text = "";
      public string ImageFile = "";
      /// <summary>
      /// 800 by 600 is kept when an Image or Video line lacks Width or Height; SaveQuestionnaire
      /// always writes both sizes for a set file.
      /// </summary>
      public int ImageWidth = 800;
      public int ImageHeight = 600;
      public string VideoFile = "";
      public int VideoWidth = 800;
      public int VideoHeight = 600;
      public string AudioFile = "";
      public string Type = "";
      public string OptionalAnswers = "";
      public string DefaultAnswer = "";
      /// <summary>
      /// ScalePointNumber 0 and ScaleStartPoint 1 are the values SaveQuestionnaire leaves out, so
      /// these defaults must stay in step with the checks there.
      /// </summary>
      public int ScalePointNumber;
      public int ScaleStartPoint = 1;
      public string ScaleLabels = "";
      public string CorrectAnswer = "";
      /// <summary>
      /// Filled from either &lt;Score&gt; or &lt;DefaultScore&gt;, whichever appears later in the
      /// question.
      /// </summary>
      public double Score;
      public string Note = "";

      public UniExpQuestion()
      {
      }
   }

}
