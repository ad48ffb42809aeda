using System.Windows.Forms;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// NumericUpDown的安全设值
    /// </summary>
    internal static class ExNumericUpDown
    {
        /// <summary>
        /// Like ExDateTime.SetDateTimePickerValue: a value outside Minimum..Maximum would throw, so
        /// it falls back to Minimum.
        /// </summary>
        internal static void TrySetValue(NumericUpDown numericUpDown, long value)
        {
            if (value < numericUpDown.Minimum || value > numericUpDown.Maximum)
            {
                numericUpDown.Value = numericUpDown.Minimum;
                return;
            }
            numericUpDown.Value = value;
        }
    }
}
