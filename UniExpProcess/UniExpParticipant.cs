/*
 * Reads a participant table from a semicolon-separated text file into per-participant settings.
 * ReadParticipants first cleans every row into ParticipantTextList, then treats row 0 as the
 * header. It builds one UniExpParticipant per later row and sorts each column by its header name
 * into the ID, the experiment sequence, within-subjects settings or between-subjects settings. IDs
 * collects the IDs in row order. UniExpIVSetting holds an IV name, its levels and whether the IV
 * is between-subjects.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using UniExpCommon;

namespace UniExpProcess
{
    public class UniExpParticipants
    {
        public List<string> ParticipantTextList = new List<string>();
        public List<UniExpParticipant> ParticipantList = new List<UniExpParticipant>();
        public List<string> IDs = new List<string>();

        public UniExpParticipants()
        {
        }

        ~UniExpParticipants()
        {
            ParticipantTextList.Clear();
            ParticipantList.Clear();
            IDs.Clear();
        }

        public bool ReadParticipants(string ParFileName)
        {
            ParticipantTextList.Clear();
            ParticipantList.Clear();
            IDs.Clear();

            int Line = 0;
            string LineText;
            try
            {
                using (StreamReader sr = new StreamReader(ParFileName, System.Text.Encoding.UTF8))
                {
                    while ((LineText = sr.ReadLine()) != null)
                    {
                        Line++;

                        LineText = LineText.Trim();
                        if (LineText.Length == 0)
                            continue;

                        if (LineText.Contains("//") && LineText.IndexOf("//") == 0)
                            continue;

                        if (LineText[0] == '&')
                            continue;

                        // Unlike the application reader, // and & cut the line at their first
                        // occurrence anywhere. Example: P01;A//note becomes P01;A.
                        if (LineText.Contains("//"))
                            LineText = LineText.Substring(0, LineText.IndexOf("//"));

                        if (LineText.Contains("&"))
                            LineText = LineText.Substring(0, LineText.IndexOf("&"));

                        // All spaces are removed, including those inside values, and each ';'
                        // becomes a tab. Example: P01; Group A becomes P01, tab, GroupA.
                        LineText = LineText.Replace(" ", "");
                        LineText = LineText.Replace(";", "\t");

                        ParticipantTextList.Add(LineText);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Error encounted when reading participant file " + ParFileName + ", Line " + Line.ToString() + ": " + e.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // A file with no rows or only a header returns false without a message, and the
            // cleaned rows stay in ParticipantTextList.
            if (ParticipantTextList.Count <= 1)
                return false;

            // Column j of each row is read by the header name at position j, so the two must stay
            // aligned. Fields past the header's last column, such as the empty one after a
            // trailing ';', have no name and are left out.
            string[] Settings = ParticipantTextList[0].Split('\t');
            for (int i = 1; i < ParticipantTextList.Count; i++)
            {
                UniExpParticipant P = new UniExpParticipant();
                string[] Values = ParticipantTextList[i].Split('\t');
                for (int j = 0; j < Values.Length && j < Settings.Length; j++)
                {
                    // Example: the header ParticipantID;Group;WithinOrder with the row P01;A;1
                    // gives ID P01, BetweenSubjectsSettings Group=A and WithinSubjectsSettings
                    // WithinOrder=1. A row shorter than the header just lacks the later keys. A
                    // table without an ID column keeps ParticipantID empty and adds nothing to
                    // IDs.
                    if (Settings[j] == "ParticipantID")
                    {
                        P.ParticipantID = Values[j];
                        // Duplicates are kept, so the same ID in two rows appears twice.
                        IDs.Add(P.ParticipantID);
                    }
                    else if (Settings[j] == "ExpSequence")
                    {
                        P.ExpSequence = Values[j];
                    }
                    else if (Settings[j].IndexOf("Within") == 0)
                    {
                        string Key = Settings[j];
                        string Value = Values[j];
                        // This loop runs outside the try, so a header that repeats a column name
                        // makes Add throw ArgumentException to the caller rather than return
                        // false.
                        P.WithinSubjectsSettings.Add(Key, Value);
                    }
                    else
                    {
                        string Key = Settings[j];
                        string Value = Values[j];
                        P.BetweenSubjectsSettings.Add(Key, Value);
                    }
                }
                ParticipantList.Add(P);
            }
            return true;
        }
    }

    public class UniExpParticipant
    {
        public string ParticipantID = "";
        public string ExpSequence = "";
        public Dictionary<string, string> BetweenSubjectsSettings = new Dictionary<string, string>();
        public Dictionary<string, string> WithinSubjectsSettings = new Dictionary<string, string>();

        public UniExpParticipant()
        {
        }

        ~UniExpParticipant()
        {
            BetweenSubjectsSettings.Clear();
            WithinSubjectsSettings.Clear();
        }
    }

    public class UniExpIVSetting
    {
        public string IV_Name = "";
        public bool IfBetweenSubjects = true;
        /// <summary>
        /// Stays null until it is assigned, so code must check it before indexing.
        /// </summary>
        public string[] IV_Levels = null;

        public UniExpIVSetting()
        {
        }
    }
}
