/*
 * Carries a printer's name, status text, caption and port as strings, as filled in by
 * GetPrinterProperty.
 */
namespace View.ClientUI.Class.Print
{
    public class PrinterProperty
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        public string Status { get; set; }

        public string Type { get; set; }

        public string PortName { get; set; }
    }
}
