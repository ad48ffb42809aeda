/*
 * Wraps Windows printer access for the print UI through three channels: winspool functions
 * imported by P/Invoke open a printer handle and show its driver dialogs, WMI Win32_Printer
 * instances supply port, status and caption for a PrinterProperty, and System.Drawing.Printing
 * lists installed printers with their paper sizes and sources. The dialog helpers follow a fixed
 * order of OpenPrinter, the dialog call, then ClosePrinter on the same handle. Every member is
 * static except OpenPrinterProperties, which needs an instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Management;
using System.Runtime.InteropServices;

namespace View.ClientUI.Class.Print
{
    public class PrinterHelper
    {
        #region 使用API函数 打开打印机属性页

        /// <summary>
        /// OpenDocumentProperties calls this twice on one open handle: first to size the DEVMODE
        /// buffer, then to show the document settings dialog.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "DocumentProperties", SetLastError = true)]
        public static extern int DocumentProperties(IntPtr hWnd, IntPtr hPrinter, string pDeviceName, ref IntPtr pDevModeOutput, ref IntPtr pDevModeInput, int fMode);

        //打开打印机属性对话框needed imports
        [DllImport("winspool.Drv", EntryPoint = "PrinterProperties")]
        public static extern int PrinterProperties(IntPtr hwnd, IntPtr hPrinter);

        /// <summary>
        /// 打开打印机句柄
        /// </summary>
        /// <param name="pPrinterName">打印机名</param>
        /// <param name="hPrinter">打印机句柄</param>
        /// <param name="pDefault">默认设置</param>
        /// <returns></returns>
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinter", SetLastError = true)]
        public static extern int OpenPrinter(string pPrinterName, ref IntPtr hPrinter, ref IntPtr pDefault);

        //close the handle
        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true)]
        public static extern int ClosePrinter(IntPtr phPrinter);

        /// <summary>
        /// Changes the system-wide default printer by name and returns false if the call fails.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "SetDefaultPrinter")]
        public static extern bool SetDefaultPrinter(String Name);
        #endregion

        /// <summary>
        /// 获取打印机状态
        /// </summary>
        /// <param name="printer">The printer.</param>
        /// <returns></returns>
        public static PrinterStatus GetPrinterStatus(ManagementObject printer)
        {
            // The WMI value is turned into text and reparsed as an int; a null value makes
            // ToString throw, and any number casts to PrinterStatus even without a named member.
            var paras = printer.Properties["PrinterStatus"].Value;
            int statusNo = int.Parse(paras.ToString());
            return (PrinterStatus)statusNo;
        }


        /// <summary>
        /// 获取打印机的类型
        /// </summary>
        /// <param name="printer">The printer.</param>
        /// <returns></returns>
        public static string GetPrinterType(ManagementObject printer)
        {
            var paras = printer.Properties["Caption"].Value;
            if (paras != null)
            {
                return paras.ToString();
            }
            else return "";
        }

        /// <summary>
        /// 打印机端口
        /// </summary>
        /// <param name="printer">打印机</param>
        /// <returns></returns>
        public static string GetPrinterPortName(ManagementObject printer)
        {
            var paras = printer.Properties["PortName"].Value;
            if (paras != null)
            {
                return paras.ToString();
            }
            else return "";
        }


        public static PrinterProperty GetPrinterProperty(string name)
        {
            // Doubles backslashes and escapes single quotes so the name survives inside the quoted
            // WMI key, so a network name like \\srv\P1 becomes \\\\srv\\P1.
            var safeName = name == null ? null : name.Replace("\\", "\\\\").Replace("'", "\\'");
            var queryPath = @"win32_printer.DeviceID='" + safeName + @"'";
            ManagementObject printer = new ManagementObject(queryPath);
            // Get loads the instance properties and throws a ManagementException when no printer
            // has that DeviceID.
            printer.Get();
            PrinterProperty pp = new PrinterProperty
            {
                Name = name
            };
            pp.PortName = GetPrinterPortName(printer);
            // Status holds the enum member name, or the bare number when the value has no named
            // member.
            pp.Status = GetPrinterStatus(printer).ToString();
            pp.Type = GetPrinterType(printer);
            return pp;
        }


        public static List<System.Drawing.Printing.PaperSize> GetAllPageSizes(string fPrinterName)
        {
            var fPrintDocument = new System.Drawing.Printing.PrintDocument();
            // Assigning PrinterName makes PaperSizes reflect that printer's driver; the collection
            // is then copied into a plain List.
            fPrintDocument.PrinterSettings.PrinterName = fPrinterName;
            List<PaperSize> pz = new List<PaperSize>();
            foreach (PaperSize pt in fPrintDocument.PrinterSettings.PaperSizes)
            {
                pz.Add(pt);
            }
            return pz;
        }

        public static List<PaperSource> GetAllPageSources(string fPrinterName)
        {
            var fPrintDocument = new System.Drawing.Printing.PrintDocument();
            // Same pattern as GetAllPageSizes, but for the trays and feeders listed in
            // PaperSources.
            fPrintDocument.PrinterSettings.PrinterName = fPrinterName;
            List<PaperSource> pz = new List<PaperSource>();
            foreach (PaperSource pt in fPrintDocument.PrinterSettings.PaperSources)
            {
                pz.Add(pt);
            }
            return pz;
        }

        public static string DefaultPrinter()
        {
            // Reads the shared fPrintDocument, whose PrinterName is not assigned in this class, so
            // it reports the system default printer.
            return fPrintDocument.PrinterSettings.PrinterName;
        }

        private static PrintDocument fPrintDocument = new PrintDocument();
        /// <summary>
        /// 查询所有本机打印机名称
        /// </summary>
        /// <returns>本机打印机名称列表</returns>
        public static List<string> GetLocalPrinters()
        {
            List<string> list = new List<string>();
            // The default printer goes first, and the Contains check stops it appearing again when
            // InstalledPrinters lists it; the comparison is case-sensitive.
            list.Add(DefaultPrinter());
            foreach (string sPrint in PrinterSettings.InstalledPrinters)
            {
                if (!list.Contains(sPrint))
                {
                    list.Add(sPrint);
                    var fPrintDocument = new System.Drawing.Printing.PrintDocument();
                    fPrintDocument.PrinterSettings.PrinterName = sPrint;
                    foreach (PaperSize pt in fPrintDocument.PrinterSettings.PaperSizes)
                    {
                    }
                }
            }
            return list;
        }

       
       

        #region 方法


        /// <summary>
        /// 打开打印机属性对话框
        /// </summary>
        /// <param name="fPrinterName">打印机名称</param>
        /// <param name="Handle">窗体句柄</param>
        public static void OpenDocumentProperties(string fPrinterName, IntPtr Handle)
        {
            string pPrinterName = fPrinterName;
            // A null or empty name skips the dialog entirely.
            if (pPrinterName != null && pPrinterName.Length > 0)                             // the var have the print name
            {

                IntPtr hPrinter = System.IntPtr.Zero; // Handle to the printer
                IntPtr pDevModeOutput = System.IntPtr.Zero; // Buffer containing a DEVMODE structure that receives the driver's initialization and environment data.
                IntPtr pDevModeInput = System.IntPtr.Zero; // Buffer containing a DEVMODE structure
                IntPtr pDefault = System.IntPtr.Zero;

                OpenPrinter(pPrinterName, ref hPrinter, ref pDefault);
                int pSizeNeeded = DocumentProperties(Handle, hPrinter, pPrinterName, ref pDevModeOutput, ref pDevModeInput, 0); // first get the buffer size
                // The buffer is sized from the first call's return value before the prompting
                // call.
                pDevModeOutput = Marshal.AllocHGlobal(pSizeNeeded); // allocation memory
                DocumentProperties(Handle, hPrinter, pPrinterName, ref pDevModeOutput, ref pDevModeInput, 4); // to open
                // In prompt mode the previous call blocks until the user closes the dialog, so the
                // handle is released only afterwards.
                ClosePrinter(hPrinter);

            }
        }

        /// <summary>
        /// 打开打印机属性页
        /// </summary>
        /// <param name="fPrinterName">打印机名</param>
        /// <param name="Handle">句柄</param>
        private void OpenPrinterProperties(string fPrinterName, IntPtr Handle)
        {
            string pPrinterName = fPrinterName;
            if (pPrinterName != null && pPrinterName.Length > 0)                             // the var have the print name
            {

                IntPtr hPrinter = System.IntPtr.Zero; // Handle to the printer
                IntPtr pDevModeOutput = System.IntPtr.Zero; // Buffer containing a DEVMODE structure that receives the driver's initialization and environment data.
                IntPtr pDevModeInput = System.IntPtr.Zero; // Buffer containing a DEVMODE structure
                IntPtr pDefault = System.IntPtr.Zero;

                OpenPrinter(pPrinterName, ref hPrinter, ref pDefault);
                // PrinterProperties shows the printer-wide property sheet rather than the
                // per-document settings used by OpenDocumentProperties.
                int pSizeNeeded = PrinterProperties(Handle, hPrinter);
                ClosePrinter(hPrinter);

            }
        }
        #endregion
    }
}
