/*
 * Parses and writes "name:value;" pair text, keeps string dictionaries of variables, checks
 * conditions against them, measures time gaps, pulls the first number out of text, and reloads a
 * Windows Forms form's resources in English. Text reaches a dictionary through GetPairs, which
 * GetVariables and PairTextToDictionary wrap. RemoveVariables, ResetVariables and MergeDictionary
 * change such a dictionary, IfMeetConditions tests it, and DictionaryToPairText writes it back as
 * pair text. DateTimeFormat is the only instance state, and only the string overload of
 * CalTimeDiffInMS reads it. The other methods touch only their arguments.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.ComponentModel;

namespace UniExpTools
{
    /// <summary>
    /// No method here takes a lock, so callers who share a dictionary across threads must guard it
    /// themselves.
    /// </summary>
    public class UniExpTools
    {
        /// <summary>
        /// Colon before six fraction digits; both stamps passed to the string CalTimeDiffInMS must
        /// match it exactly, so changing it changes which strings parse.
        /// </summary>
        public string DateTimeFormat = "yyyy-MM-dd HH:mm:ss:ffffff";

        /// <summary>
        /// Returns the text between "Name:" and the next ';' or the end of Source, or "" when the
        /// key is absent; for "a:1;b:2", Name "a" gives "1" and Name "b" gives "2".
        /// </summary>
        public string GetValueByNameFromPairsText(string Source, String Name)
        {
            // Cheap early exit; the stricter whole-key test follows below.
            if ( !Source.Contains(Name + ":") )
                return "";

            String SourceValue = "";
            // The name counts only as a whole key: "Name:" at the start, or ";Name:" later on. A
            // longer key that starts with the name, or the name inside another pair, is no match.
            if ( Source.StartsWith(Name + ":") )
                SourceValue = Source;
            else if ( Source.Contains(";" + Name + ":") )
                SourceValue = Source.Substring(Source.IndexOf(";" + Name + ":") + 1);
            else
                return "";

            // SourceValue now begins at the key, so its first ':' ends the key and its first ';'
            // ends the value; for "a:1;b:2" that is Substring(2, 3 - 1 - 1) = "1".
            if ( SourceValue.Contains(";") )
                SourceValue = SourceValue.Substring(SourceValue.IndexOf(":") + 1, SourceValue.IndexOf(";") - SourceValue.IndexOf(":") - 1);
            else
                SourceValue = SourceValue.Substring(SourceValue.IndexOf(":") + 1);

            return SourceValue;
        }

        /// <summary>
        /// Adds or overwrites one entry per ';'-separated segment that holds a ':'; returns -1 only
        /// for a null dictionary, otherwise 1, even when no segment matched.
        /// </summary>
        public int GetPairs(Dictionary<string, string> PairsToAdd, string PairText)
        {
            if (PairsToAdd == null )
                return -1;


            // A trailing ';' leaves an empty last segment, and segments with no ':' are skipped
            // without error.
            string[] KeyValues = PairText.Split(';');
            if (KeyValues.Length <= 0)
                return -1;

            for (int j = 0; j < KeyValues.Length; j++)
            {
                if (KeyValues[j].Contains(":"))
                {
                    // '|' is the escape for ';' inside a value, but the replace covers the whole
                    // segment, so a '|' in a key becomes ';' too.
                    if (KeyValues[j].Contains("|"))
                    {
                        KeyValues[j] = KeyValues[j].Replace('|', ';');
                    }

                    // Splitting at the first ':' lets the value hold colons: "T:12:30" gives key
                    // "T" and value "12:30".
                    string strKey = KeyValues[j].Substring(0, KeyValues[j].IndexOf(":"));
                    strKey = strKey.Trim();
                    string strValue = KeyValues[j].Substring(KeyValues[j].IndexOf(":") + 1);
                    strValue = strValue.Trim();
                    
                    // The cut follows the trim, so " 3 [2]" becomes "3 " with its trailing space
                    // kept.
                    if (strValue.Contains("["))
                        strValue = strValue.Substring(0, strValue.IndexOf("[")); // remove [#]
                    // Only these exact spellings are changed; "Yes", "No" and mixed forms such as
                    // "yEs" pass through unchanged.
                    if (strValue == "yes" || strValue == "YES" )
                        strValue = "Yes";
                    if (strValue == "no" || strValue == "NO")
                        strValue = "No";
                    
                    // The indexer means a repeated key keeps the later segment's value instead of
                    // throwing.
                    PairsToAdd[strKey] = strValue;
                }                
            }

            return 1;
        }

        /// <summary>
        /// Parses the pairs after the first "SetVariable#" (or the whole text if there is none)
        /// into TargetVariables through GetPairs and returns its result.
        /// </summary>
        public int GetVariables(Dictionary<string, string> TargetVariables, string ContentTxt)
        {
            string strVariableContent = ContentTxt;
            string strVariable = "SetVariable#";
            if (ContentTxt.Contains(strVariable))
            {
                strVariableContent = ContentTxt.Substring(ContentTxt.IndexOf(strVariable) + strVariable.Length);
            }
            
            // Everything from the first '[' on is dropped, so "SetVariable#A:1[2];B:3" sets only
            // A.
            if (strVariableContent.Contains("["))
                strVariableContent = strVariableContent.Substring(0, strVariableContent.IndexOf("[")); // remove "[#]"

            return GetPairs(TargetVariables, strVariableContent);
        }

        /// <summary>
        /// Deletes variables named in the text after "RemoveVariable#": "ALL" clears all,
        /// "FROM:key" deletes that key and every key after it, and anything else is a ';' list of
        /// keys; returns -1 only when the FROM key is not found.
        /// </summary>
        public int RemoveVariables(Dictionary<string, string> TargetVariables, string ContentTxt)
        {
            string strVariableContent = ContentTxt;
            string strVariable = "RemoveVariable#";
            if (strVariableContent.Contains(strVariable))
            {
                strVariableContent = strVariableContent.Substring(strVariableContent.IndexOf(strVariable) + strVariable.Length);
            }

            if (strVariableContent.Contains("["))
                strVariableContent = strVariableContent.Substring(0, strVariableContent.IndexOf("[")); // remove "[#]"


            string[] KeyValues = strVariableContent.Split(';');
            if (KeyValues.Length <= 0)
                return -1;

            // Only the first segment is checked, exactly and untrimmed, so "ALL;x" clears
            // everything and " ALL" does not.
            if( KeyValues[0] == "ALL" )
            {
                TargetVariables.Clear();
                return 1;
            }

            // Any text before "FROM:" in the first segment is ignored, and the rest of the list is
            // not read.
            if (KeyValues[0].Contains("FROM:") )
            {
                string strKey = KeyValues[0].Substring(KeyValues[0].IndexOf("FROM:") + ("FROM:").Length).Trim();
                // Position follows the order in which the dictionary enumerates its keys.
                int FromIndex = TargetVariables.Keys.ToList().IndexOf(strKey);
                if (FromIndex <0 )
                {
                    return -1;
                }
                // Each pass deletes whatever now sits at FromIndex until Count falls to FromIndex;
                // with keys A,B,C,D and "FROM:B", B, C and D go and A stays.
                for ( ; FromIndex < TargetVariables.Count; )
                    TargetVariables.Remove(TargetVariables.ElementAt(FromIndex).Key);
                
                return 1;
            }

            // Keys must match exactly, with no trimming; unknown names, including the empty
            // trailing segment, are skipped.
            for (int j = 0; j < KeyValues.Length; j++)
            {
                if (TargetVariables.ContainsKey(KeyValues[j]))
                {
                    TargetVariables.Remove(KeyValues[j]);
                }
            }

            return 1;
        }


        /// <summary>
        /// Same command forms as RemoveVariables ("ALL", "FROM:key", or a key list after
        /// "ResetVariable#"), but keys stay and their values become ""; -1 only when the FROM key
        /// is absent.
        /// </summary>
        public int ResetVariables(Dictionary<string, string> TargetVariables, string ContentTxt)
        {
            string strVariableContent = ContentTxt;
            string strVariable = "ResetVariable#";
            if (strVariableContent.Contains(strVariable))
            {
                strVariableContent = strVariableContent.Substring(strVariableContent.IndexOf(strVariable) + strVariable.Length);
            }

            if (strVariableContent.Contains("["))
                strVariableContent = strVariableContent.Substring(0, strVariableContent.IndexOf("[")); // remove "[#]"

            string[] KeyValues = strVariableContent.Split(';');

            if (KeyValues.Length <= 0)
                return -1;

            if (KeyValues[0] == "ALL")
            {
                // ElementAt walks the dictionary from the start on every call, so this loop costs
                // time quadratic in the variable count.
                for (int j = 0; j < TargetVariables.Count; j++)
                {
                    KeyValuePair<string, string> Item = TargetVariables.ElementAt(j);
                    string strKey = Item.Key;
                    TargetVariables[strKey] = "";

                }
                return 1;
            }

            if (KeyValues[0].Contains("FROM:"))
            {
                string strKey = KeyValues[0].Substring(KeyValues[0].IndexOf("FROM:") + ("FROM:").Length).Trim();
                int iFromVIdx = TargetVariables.Keys.ToList().IndexOf(strKey);
                if (iFromVIdx < 0)
                {
                    return -1;
                }

                // With keys A,B,C and "FROM:B", B and C become "" and A keeps its value.
                for (int j = iFromVIdx; j < TargetVariables.Count; j++)
                {
                    string strItemKey = TargetVariables.ElementAt(j).Key;
                    TargetVariables[strItemKey] = "";
                }

                return 1;
            }

            for (int j = 0; j < KeyValues.Length; j++)
            {
                if (TargetVariables.ContainsKey(KeyValues[j]))
                {
                    TargetVariables[KeyValues[j]] = "";
                }
            }

            return 1;
        }

        /// <summary>
        /// Copies every entry of DictionaryToMerge into TargetDictionary: existing keys take the
        /// merged value and new keys are added, so the merged side wins on a clash.
        /// </summary>
        public void MergeDictionary(Dictionary<string, string> TargetDictionary, Dictionary<string, string> DictionaryToMerge)
        {

            if ( DictionaryToMerge.Count == 0 )
                return;

            foreach (string Key in DictionaryToMerge.Keys)
            {
                bool bRepl = false;
                for (int j = 0; j < TargetDictionary.Keys.Count; j++)
                {
                    if (TargetDictionary.ContainsKey(Key))
                    {
                        TargetDictionary[Key] = DictionaryToMerge[Key];
                        bRepl = true;
                    }
                }

                // Reached when the key was not already present, including when TargetDictionary
                // was empty and the inner loop never ran.
                if (!bRepl)
                {
                    TargetDictionary.Add(Key, DictionaryToMerge[Key]);
                }

            }
        }

        /// <summary>
        /// All conditions must hold (logical AND). An empty condition set is false, not vacuously
        /// true, and a variable that is missing fails the whole check.
        /// </summary>
        public bool IfMeetConditions(Dictionary<string, string> GlobalVariables, Dictionary<string, string> Conditions)
        {
            if (Conditions.Count ==0 )
                return false;

            foreach (string Key in Conditions.Keys)
            {
                if ( !GlobalVariables.ContainsKey(Key))
                {
                    return false;
                }

                double dGlobalVar;
                // The invariant culture means '.' is the only decimal separator, whatever the
                // machine locale. A variable that is not a number, such as "Yes", can only equal
                // the condition's text exactly.
                if (!double.TryParse(GlobalVariables[Key], System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out dGlobalVar))
                {
                    if (GlobalVariables[Key] != Conditions[Key])
                        return false;
                    continue;
                }

                string strCondition = Conditions[Key];
                double dCondVar;
                // An empty condition value, or a lone "<" or ">", has no number to compare with
                // and fails.
                switch(strCondition.FirstOrDefault())
                {
                    // With the variable "7": "<=7" passes, "<7" fails, and "<x" fails because x is
                    // not a number.
                    case '<':
                        strCondition = strCondition.Substring(1);
                        if (strCondition.StartsWith("="))
                        {
                            strCondition = strCondition.Substring(1);
                            if (!double.TryParse(strCondition, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out dCondVar))
                            {
                                return false;
                            }

                            if (dGlobalVar > dCondVar)
                            {
                                return false;
                            }
                        }
                        else
                        { 
                            if (!double.TryParse(strCondition, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out dCondVar))
                            {
                                return false;
                            }

                            if (dGlobalVar >= dCondVar)
                            {
                                return false;
                            }
                        }
                        break;
                    // With the variable "7": ">6.5" passes, ">=7" passes, ">7" fails.
                    case '>':
                        strCondition = strCondition.Substring(1);
                         if (strCondition.StartsWith("="))
                        {
                            strCondition = strCondition.Substring(1);
                            if (!double.TryParse(strCondition, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out dCondVar))
                            {
                                return false;
                            }

                            if (dGlobalVar < dCondVar)
                            {
                                return false;
                            }
                        }
                        else
                        { 
                            if (!double.TryParse(strCondition, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out dCondVar))
                            {
                                return false;
                            }

                            if (dGlobalVar <= dCondVar)
                            {
                                return false;
                            }
                        }
                         break;
                    case '=':
                    default:
                        // "=5" compares numerically, so "5.0" equals "5". Text with no operator is
                        // compared as an exact string against the raw variable text, so "5.0" does
                        // not equal "5" there.
                        if (strCondition.StartsWith("="))
                        {
                            strCondition = strCondition.Substring(1);
                            if (!double.TryParse(strCondition, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out dCondVar))
                            {
                                return false;
                            }

                            if (dGlobalVar != dCondVar)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (GlobalVariables[Key] != strCondition)
                            {
                                return false;
                            }
                        }
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Builds "A:1;B:x|y;" from A="1" and B="x;y"; the trailing ';' is harmless to GetPairs,
        /// but parsing the text again also trims values, cuts them at '[' and maps "yes"/"no" forms
        /// to "Yes"/"No".
        /// </summary>
        public string DictionaryToPairText(Dictionary<string, string> SourceDictionary)
        {
            if ( SourceDictionary.Count == 0 )
                return "";

            string PairTxt = "";
            foreach (string Key in SourceDictionary.Keys)
            {
                // A ';' inside a value is written back as '|', the escape GetPairs turns into ';'
                // again, so the value does not split on the next parse.
                PairTxt = PairTxt + Key + ":" + SourceDictionary[Key].Replace(';', '|') + ";";
            }

            return PairTxt;
        }

        /// <summary>
        /// Fresh dictionary filled by GetPairs; the status it returns is not needed because the
        /// dictionary is never null.
        /// </summary>
        public Dictionary<string, string> PairTextToDictionary(string PairText)
        {
            Dictionary<string, string> PairTextDict = new Dictionary<string, string>();
            GetPairs(PairTextDict, PairText);
            return PairTextDict;
        }

        /// <summary>
        /// Milliseconds from strDateTime1 to strDateTime2, positive when the first argument is
        /// later; two stamps 1.5 seconds apart give 1500.
        /// </summary>
        public double CalTimeDiffInMS(string strDateTime2, string strDateTime1)
        {
            // A null or empty stamp yields 0, the same as two equal times.
            if ( string.IsNullOrEmpty(strDateTime1) || string.IsNullOrEmpty(strDateTime2))
                return 0;

            // ParseExact throws FormatException for any string that does not match DateTimeFormat
            // exactly.
            DateTime firstDateTime = DateTime.ParseExact(strDateTime1, DateTimeFormat, CultureInfo.InvariantCulture);
            DateTime secondDateTime = DateTime.ParseExact(strDateTime2, DateTimeFormat, CultureInfo.InvariantCulture);
            TimeSpan ts = secondDateTime - firstDateTime; // don't change the order, it will be negative

            return ts.TotalMilliseconds; 
        }

        /// <summary>
        /// DateTime subtraction compares ticks and ignores Kind, so both values should be in the
        /// same time zone.
        /// </summary>
        public double CalTimeDiffInMS(DateTime DateTime2, DateTime DateTime1)
        {
            TimeSpan ts = DateTime2 - DateTime1; // don't change the order, it will be negative

            return ts.TotalMilliseconds;
        }

        /// <summary>
        /// Returns the first run that looks like a number, built from ASCII digits, at most one
        /// '.', and a '-' before the digits: "abc-12.5kg" gives "-12.5", "v1.2.3" gives "1.2", and
        /// "x" gives "". Text that ends with no digit after a sign or point can yield "-" or "."
        /// alone.
        /// </summary>
        public string GetFirstNumStr(string str)
        {
            if (String.IsNullOrEmpty(str))
            {
                return "";
            }

            string strFirstNum = "";
            bool bFoundFirstNum = false;
            bool bFoundDecimalPoint = false;
            bool bFoundNegativeFlag = false;
            foreach (Char c in str)
            {
                // Only ASCII '0' to '9' count; other Unicode digits end or reset the run.
                if ( Convert.ToInt32(c) >= 48 && Convert.ToInt32(c) <= 57 ) // 0~9
                {
                    strFirstNum = strFirstNum + c;
                    bFoundFirstNum = true;
                }
                else if ( !bFoundFirstNum && Convert.ToInt32(c) == 45) // "-"
                {
                    if ( bFoundFirstNum && bFoundNegativeFlag )
                        break;
                    else if (!bFoundFirstNum && ( bFoundNegativeFlag || bFoundDecimalPoint))
                        strFirstNum = "-";
                    else
                        strFirstNum = strFirstNum + c;

                    bFoundNegativeFlag = true;
                }
                else if (!bFoundDecimalPoint && Convert.ToInt32(c) == 46) // "."
                {
                    if (bFoundFirstNum && bFoundDecimalPoint)
                        break;
                    else if (!bFoundFirstNum && bFoundDecimalPoint == true)
                        strFirstNum = ".";
                    else
                        strFirstNum = strFirstNum + c;

                    bFoundDecimalPoint = true;
                }
                else
                {
                    // Any other character ends the number once a digit is seen; before that it
                    // drops the partial text and clears the digit and point flags.
                    if (bFoundFirstNum)
                        break;

                    strFirstNum = "";
                    bFoundFirstNum = false;
                    bFoundDecimalPoint = false;
                }
            }

            return strFirstNum;
        }

        /// <summary>
        /// Unless the installed UI culture is zh-CN, switches the calling thread's culture to
        /// English and reloads TargetType's localized resources onto the form; it touches controls,
        /// so it must run on the form's UI thread.
        /// </summary>
        public void SetLanguage(Form TargetForm, Type TargetType)
        {
            string installedCultureName = CultureInfo.InstalledUICulture.Name;
            if (installedCultureName == "zh-CN")
                return;

            // LCID 1033 is en-US; if the culture cannot be created the form is left untouched.
            var culture = 1033;  // EN
            CultureInfo ci;
            try
            {
                ci = new CultureInfo(culture);
            }
            catch (Exception)
            {
                return;
            }

            // CurrentCulture changes too, so later culture-dependent formatting and parsing on
            // this thread uses English rules.
            Thread.CurrentThread.CurrentCulture = ci;
            Thread.CurrentThread.CurrentUICulture = ci;

            // "$this" is the key the Windows Forms designer gives the form itself in its
            // resources.
            ComponentResourceManager resources = new ComponentResourceManager(TargetType);
            TargetForm.SuspendLayout();
            resources.ApplyResources(TargetForm, "$this");
    
            // Only two levels are reached: top-level controls and their direct children; controls
            // nested deeper keep their old text.
            foreach (Control c in TargetForm.Controls)
            {
                resources.ApplyResources(c, c.Name);
                
                if (c.HasChildren)
                {
                    foreach (Control k in c.Controls)
                    {
                        resources.ApplyResources(k, k.Name);
                    }
                }

                // Menu items are not in Controls, so top-level menu items and their direct
                // drop-down items are walked here; deeper submenus are not.
                if ( c is MenuStrip )
                {
                    resources.ApplyResources(c, c.Name);
                    MenuStrip cMenuStrip = (MenuStrip)c;
                    if (cMenuStrip.Items.Count > 0)
                    {
                        // Separators and other item types take their resources too; only menu
                        // items have drop-down items to walk.
                        foreach (ToolStripItem l in cMenuStrip.Items)
                        {
                            resources.ApplyResources(l, l.Name);

                            if (l is ToolStripMenuItem && ((ToolStripMenuItem)l).DropDownItems.Count > 0)
                            {
                                foreach (ToolStripItem m in ((ToolStripMenuItem)l).DropDownItems)
                                {
                                    resources.ApplyResources(m, m.Name);

                                }
                            }
                        }
                    }
                }
            }

            // Layout was suspended while resources were applied; resuming runs one layout pass,
            // and Refresh repaints the new text.
            TargetForm.ResumeLayout();
            TargetForm.Refresh();
        }

    }
}
