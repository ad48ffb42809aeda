/*
 * Pairs a display text with a value; ToString returns the text.
 */
namespace Helper
{
    public class ComboboxItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            return this.Text;
        }
    }
}
