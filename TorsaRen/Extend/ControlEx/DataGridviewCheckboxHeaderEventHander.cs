/*
 * Event arguments that carry one bool, CheckedState, which stays false until the code raising the
 * event sets it.
 */
using System;
using System.Windows.Forms;


namespace TorsaRen.Extend.ControlEx
{
    public class DataGridviewCheckboxHeaderEventHander : EventArgs
    {
        private bool checkedState;
        public bool CheckedState
        {
            get { return checkedState; }
            set { checkedState = value; }
        }
    }
}
