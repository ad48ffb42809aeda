/*
 * Holds four settable values describing a window control: its handle, numeric control ID, window
 * class name and text; the class neither fills nor checks them.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace TorsaRen.Extend {
    public class ControlInfo {

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ControlInfo() {
        }
        
        /// <summary>
        /// IntPtr.Zero until assigned; the two strings start as null and CtrlID as 0.
        /// </summary>
        public IntPtr Hwnd {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int CtrlID {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string ClassName {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string Text {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

    }

}
