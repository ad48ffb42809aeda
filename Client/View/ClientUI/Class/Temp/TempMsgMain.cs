/*
 * Groups a title, a second header and a list of TempMsgDetails rows into one object with plain
 * get/set properties. The empty constructor leaves Details null, so a list must be assigned before
 * rows are added.
 */
using System.Collections.Generic;

namespace View.ClientUI.Class.Temp
{
    public class TempMsgMain
    {
        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }


        private string header2;

        public string Header2
        {
            get { return header2; }
            set { header2 = value; }
        }

        private List<TempMsgDetails> details;
        public List<TempMsgDetails> Details
        {
            get { return details; }
            set { details = value; }
        }

        public TempMsgMain()
        {
        }
    }
}
