/*
 * Finds the first top-level window whose title satisfies the caller's predicate. All the work
 * happens in the constructor, which enumerates windows through Win32Api and stops at the first
 * match. The result is then read from WindowsHwnd and WindowsText.
 */
using System;
using System.Text;
using System.Runtime.CompilerServices;
namespace TorsaRen.Extend
{
    public class FindWindows
    {
        PKFunc<string, bool> TextPredicate;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FindWindows(PKFunc<string, bool> textPredicate)
        {
            TextPredicate = textPredicate;
            Win32Api.EnumWindowProc ewp = new Win32Api.EnumWindowProc(this.EnumWindowsProc);
            // The enumeration runs synchronously, calling EnumWindowsProc for each window before
            // the constructor returns.
            Win32Api.EnumWindows(ewp, IntPtr.Zero);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool EnumWindowsProc(IntPtr hWnd, IntPtr parameter)
        {
            // Titles are read into a 1024-character buffer, so longer titles are cut short before
            // the predicate sees them.
            StringBuilder title = new StringBuilder(1024);
            Win32Api.GetWindowText(hWnd, title, 1024);
            String titleStr = title.ToString();
            if (TextPredicate(titleStr))
            {
                WindowsHwnd = hWnd;
                WindowsText = titleStr;
                // Returning false stops the enumeration, so only the first match is kept. With no
                // match, WindowsHwnd stays IntPtr.Zero and WindowsText stays null.
                return false;
            }
            return true;
        }

        public IntPtr WindowsHwnd { get; private set; }
        public string WindowsText { get; private set; }
    }
}
