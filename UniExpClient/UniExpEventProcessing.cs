using System;
using System.Collections.Generic;
using System.Threading;

using UniExpCommon;

namespace UniExpEventProcessing
{
    /// <summary>
    /// Carries out the commands a client receives: variable updates on GlobalVariables, and
    /// actions through UniExpComponents.
    /// </summary>
    public class UniExpEventProcessing
    {
        public UniExpNetwork netw;
        public Dictionary<string, string> GlobalVariables;
        public UniExpTools.UniExpTools MyTools = new UniExpTools.UniExpTools();

        public void CommandEventProcessing(string ContentTxt)
        {
            string Command = "PerformAction#";
            if (ContentTxt.Contains(Command))
            {
                // "ActionCommand:Type#k:v;..." becomes "ActionCommand:Type;k:v;...", so that
                // PerformAction sees the type alone and reads the rest as parameters.
                string ActionContent = ContentTxt.Substring(ContentTxt.IndexOf(Command) + Command.Length);
                int iCommandMark = ActionContent.IndexOf('#');
                if (iCommandMark >= 0)
                {
                    ActionContent = ActionContent.Substring(0, iCommandMark) + ";" + ActionContent.Substring(iCommandMark + 1);
                }

                // Action windows are modal and waits sleep, so the action runs on a thread of
                // its own while this thread stays free to apply variable updates. Its errors are
                // shown as the network shows those of processing.
                UniExpComponents.UniExpComponents Components = new UniExpComponents.UniExpComponents();
                Components.netw = netw;
                Components.GlobalVariables = GlobalVariables;
                Thread ActionThread = new Thread(() =>
                {
                    try
                    {
                        Components.PerformAction(ActionContent);
                    }
                    catch (Exception e)
                    {
                        netw.DisplayMsg("Error when performing \"" + ActionContent + "\": " + e.Message);
                    }
                });
                ActionThread.SetApartmentState(ApartmentState.STA);
                ActionThread.IsBackground = true;
                ActionThread.Start();
            }
            else if (ContentTxt.Contains("SetVariable#"))
            {
                MyTools.GetVariables(GlobalVariables, ContentTxt);
            }
            else if (ContentTxt.Contains("RemoveVariable#"))
            {
                MyTools.RemoveVariables(GlobalVariables, ContentTxt);
            }
            else if (ContentTxt.Contains("ResetVariable#"))
            {
                MyTools.ResetVariables(GlobalVariables, ContentTxt);
            }
        }
    }
}
