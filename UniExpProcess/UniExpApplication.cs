/*
 * Loads and saves an experiment application description made of a name, a description and named
 * independent variables with their level strings. ReadApplication scans the file line by line with
 * substring searches rather than an XML parser, so each tag must sit on one line. It drops blank,
 * comment and <!-- --> lines and normalises spacing with PreprocessingLineText, then matches the
 * Application, Description and IndependentVariable tags into the public fields. SaveApplication
 * writes those fields back in the same one-tag-per-line form, which ReadApplication can read
 * again. Both methods report failures in a message box and return false.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using UniExpCommon;

namespace UniExpProcess
{
    public class UniExpApplication
    {
        public string Name = "";
        public string Description = "";
        /// <summary>
        /// Maps each independent variable name to the raw text of its Levels attribute; names must
        /// be unique because ReadApplication fills it with Add.
        /// </summary>
        public Dictionary<string, string> IVs = new Dictionary<string, string>();

        public UniExpApplication()
        {
        }

        // Pre-processing line text, remove incorrect spaces
        public void PreprocessingLineText(ref string LineText)
        {
            // Each Replace removes one space on that side of every =, < or > anywhere in the line,
            // including inside quoted values, and two spaces shrink to one. Example: < Application
            // Name = "Demo" > becomes <Application Name="Demo">, which matches the exact target
            // strings in ReadApplication.
            LineText = LineText.Replace(" =", "=");
            LineText = LineText.Replace("= ", "=");
            LineText = LineText.Replace("< ", "<");
            LineText = LineText.Replace(" <", "<");
            LineText = LineText.Replace("> ", ">");
            LineText = LineText.Replace(" >", ">");
        }

        // Read Application
        public bool ReadApplication(string AppFileName)
        {
            // Only IVs is cleared, so Name and Description keep their earlier values when the new
            // file lacks those tags.
            IVs.Clear();
            // Counts every physical line read, including lines inside comment blocks, so the error
            // message names the line that failed.
            int Line = 0;
            string LineText, TargetText;
            try
            {
                using (StreamReader sr = new StreamReader(AppFileName, System.Text.Encoding.UTF8))
                {
                    while ((LineText = sr.ReadLine()) != null)
                    {
                        Line++;

                        LineText = LineText.Trim();
                        if (LineText.Length == 0)
                            continue;

                        if (LineText.Contains("//") && LineText.IndexOf("//") == 0)
                            continue;

                        // Indexing is safe because blank lines were skipped above. A line starting
                        // with & is skipped whole, like a // line.
                        if (LineText[0] == '&')
                            continue;

                        // Text after a // or '&' that follows the line's last '>' is cut off before
                        // any token is searched.
                        if (LineText.IndexOf("//", LineText.LastIndexOf('>') + 1) >= 0)
                            LineText = LineText.Substring(0, LineText.IndexOf("//", LineText.LastIndexOf('>') + 1));

                        // As with //, the search starts just past the last '>'. Example: in
                        // <Description>a & b</Description> the last '>' is at the end, so the '&'
                        // stays. With no '>' at all, the search starts at 0 and cuts at the first
                        // '&'.
                        if (LineText.IndexOf("&", LineText.LastIndexOf('>') + 1) >= 0)
                            LineText = LineText.Substring(0, LineText.IndexOf("&", LineText.LastIndexOf('>') + 1));

                        // A line that opens a comment block is skipped whole, even any text before
                        // <!--. If the block does not close on that line, the following lines are
                        // consumed until one contains -->. At end of file LineText becomes null,
                        // and the outer ReadLine also returns null, which ends the loop.
                        if (LineText.Contains("<!--"))
                        {
                            if (!LineText.Contains("-->"))
                            {
                                while ((LineText = sr.ReadLine()) != null)
                                {
                                    Line++;
                                    if (LineText.Contains("-->"))
                                        break;
                                }
                            }
                            continue;
                        }

                        PreprocessingLineText(ref LineText);

                        // Tags are tried in this order and the first match ends the line, so one
                        // line yields at most one field.
                        TargetText = "<Application Name=\"";
                        if (LineText.Contains(TargetText))
                        {
                            Name = LineText.Substring(LineText.IndexOf(TargetText) + TargetText.Length);
                            // IndexOf > 0 requires a non-empty quoted name. An empty name ("") or
                            // a missing closing quote gives an empty Name.
                            if (Name.IndexOf("\"") > 0)
                                Name = Name.Substring(0, Name.IndexOf("\""));
                            else
                                Name = "";
                            Name = Name.Trim();
                            continue;
                        }

                        TargetText = "<Description>";
                        if (LineText.Contains(TargetText))
                        {
                            Description = LineText.Substring(LineText.IndexOf(TargetText) + TargetText.Length);
                            // Text up to the first </ is kept. Example: <Description> Demo run
                            // </Description> gives "Demo run" after Trim, while
                            // <Description></Description> or a line without </ gives an empty
                            // Description.
                            if (Description.IndexOf("</") > 0)
                                Description = Description.Substring(0, Description.IndexOf("</"));
                            else
                                Description = "";
                            Description = Description.Trim();
                            continue;
                        }

                        TargetText = "<IndependentVariable ";
                        if (LineText.Contains(TargetText))
                        {
                            string IVName = "";
                            string IVLevels = "";
                            TargetText = "Name=\"";
                            if (LineText.Contains(TargetText))
                            {
                                // Unlike Name above, a missing closing quote keeps the rest of the
                                // line rather than emptying the value.
                                IVName = LineText.Substring(LineText.IndexOf(TargetText) + TargetText.Length);
                                if (IVName.IndexOf("\"") > 0)
                                    IVName = IVName.Substring(0, IVName.IndexOf("\""));
                                IVName = IVName.Trim();
                            }
                            TargetText = "Levels=\"";
                            if (LineText.Contains(TargetText))
                            {
                                IVLevels = LineText.Substring(LineText.IndexOf(TargetText) + TargetText.Length);
                                if (IVLevels.IndexOf("\"") > 0)
                                    IVLevels = IVLevels.Substring(0, IVLevels.IndexOf("\""));
                                IVLevels = IVLevels.Trim();
                            }

                            // A repeated IV name makes Add throw, and so do two IVs that both lack
                            // a Name attribute (both have the key ""). The catch reports that line
                            // and returns false, and IVs stays partly filled.
                            IVs.Add(IVName, IVLevels); 
                        }
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error encounted when reading application file " + AppFileName + ", Line " + Line.ToString() + ": " + e.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        // Save Application
        public bool SaveApplication(string AppFileName)
        {
            try
            {
                // With append set to false, an existing file is overwritten. The using block
                // closes the writer even when writing fails.
                using (StreamWriter sw = new StreamWriter(AppFileName, false, System.Text.Encoding.UTF8))
                {
                // The declaration line contains none of the target tags, so ReadApplication passes
                // over it.
                sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");

                // Empty fields are left out. No closing tags are written because ReadApplication
                // looks only at opening tags.
                if (!String.IsNullOrEmpty(Name))
                    sw.WriteLine("<Application Name=\"" + Name + "\">");

                if (!String.IsNullOrEmpty(Description))
                    sw.WriteLine("\t<Description>" + Description + "</Description>");

                if (IVs.Count > 0)
                {
                    foreach (string IVName in IVs.Keys)
                    {
                        // Name and Levels go on one line because ReadApplication reads both
                        // attributes from the same line.
                        sw.WriteLine("\t<IndependentVariable Name=\"" + IVName + "\" Levels=\"" + IVs[IVName] + "\">");
                    }
                }
                sw.Flush();
                sw.Close();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error encounted when saving application file " + AppFileName + ": " + e.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
    }
}
