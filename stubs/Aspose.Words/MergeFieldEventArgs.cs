// Stand-in for Aspose.Words.Reporting.MergeFieldEventArgs (a paid library): the value of a merge field being
// filled and the text that will be written for it.
using System;

namespace Aspose.Words.Reporting
{
    public class MergeFieldEventArgs : EventArgs
    {
        private object fieldValue;

        internal MergeFieldEventArgs(object fieldValue)
        {
            this.fieldValue = fieldValue;
            this.Text = fieldValue == null ? null : fieldValue.ToString();
        }

        public object FieldValue
        {
            get { return this.fieldValue; }
        }

        public string Text { get; set; }
    }
}
