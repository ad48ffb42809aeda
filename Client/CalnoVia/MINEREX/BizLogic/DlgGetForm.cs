/*
 * Declares a delegate type for methods that take no arguments and return a Windows Forms Form.
 */
using System.Windows.Forms;

namespace CalnoVia.MINEREX.BizLogic
{
    public delegate Form DlgGetForm();
}
