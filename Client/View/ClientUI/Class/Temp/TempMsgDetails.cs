/*
 * Holds four independent text values for one detail row, each a private field behind a plain
 * get/set property with no checks. Any of them stays null until set, and TempMsgMain keeps a list
 * of these rows.
 */
namespace View.ClientUI.Class.Temp
{
    public class TempMsgDetails
    {
        private string content1;
        public string Content1
        {
            get { return content1; }
            set { content1 = value; }
        }

        private string content2;

        public string Content2
        {
            get { return content2; }
            set { content2 = value; } 
        }

        private string content3;

        public string Content3
        {
            get { return content3; }
            set { content3 = value; }
        }

        private string content4;

        public string Content4
        {
            get { return content4; }
            set { content4 = value; }
        }
    }
}
