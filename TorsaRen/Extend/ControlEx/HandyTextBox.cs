/*
 * A text box that holds a separate object, Value, and shows text derived from it. The text comes
 * from EvtGetKeyStr handlers when any are attached, otherwise from Value's ToString. Pressing
 * HandyKey or double-clicking raises EvtSelect so a handler can supply a new value. Leaving the
 * box with edited text raises EvtBlurrySelect to turn that text into a value. Setting Value raises
 * EvtValueChange first, then refreshes the text and checks it against the value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PRyNfW6mjuaTGj2S0j;
using System.Drawing;

namespace TorsaRen.Extend.ControlEx
{
    [DefaultEvent("EvtSelect")]
    public class HandyTextBox : TextBox
    {
        /// <summary>
        /// Static, so changing it affects every instance at once.
        /// </summary>
        public static Keys HandyKey = Keys.F4;

        private IContainer components;

        private event EventHandler<ValueEventArgs> evtValueChange;
        public event EventHandler<ValueEventArgs> EvtValueChange
        {
            add { evtValueChange += value; }
            remove { evtValueChange -= value; }
        }

        private event EventHandler<ValueEventArgs> evtSelect;
        public event EventHandler<ValueEventArgs> EvtSelect
        {
            add { evtSelect += value; }
            remove { evtSelect -= value; }
        }

        private event EventHandler<KeyStrEventArgs> evtBlurrySelect;
        public event EventHandler<KeyStrEventArgs> EvtBlurrySelect
        {
            add { evtBlurrySelect += value; }
            remove { evtBlurrySelect -= value; }
        }

        private event EventHandler<KeyStrEventArgs> evtGetKeyStr;
        public event EventHandler<KeyStrEventArgs> EvtGetKeyStr
        {
            add { evtGetKeyStr += value; }
            remove { evtGetKeyStr -= value; }
        }

        /// <summary>
        /// Raw backing store; writing it directly skips the change event and the text refresh, so
        /// other code goes through Value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private object value;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                // Handlers run before Text is refreshed, so during this event Text still shows the
                // previous value's text.
                if (evtValueChange != null)
                    evtValueChange(this, new ValueEventArgs(value));
                Text = GetText();
                // A null value must show empty text and a non-null value non-empty text; the
                // exception is thrown after the field and Text have already changed.
                if (value == null && !string.IsNullOrEmpty(Text))
                    throw new Exception(x2e4SAFyXo7xT4t2H1.x18ZyIKtY( 22432));
                if (value != null && string.IsNullOrEmpty(Text))
                    throw new Exception(x2e4SAFyXo7xT4t2H1.x18ZyIKtY( 22454));
            }
        }

        public HandyTextBox()
        {
            BackColor = Color.SkyBlue;
            InitializeComponent();
        }

        private string GetText()
        {
            // With no formatter attached, null shows as "" and any other value as its ToString.
            if (evtGetKeyStr == null)
                return value == null ? "" : value.ToString();

            KeyStrEventArgs arg = new KeyStrEventArgs(value);
            evtGetKeyStr(this, arg);
            // The result is passed through SafeTrim so it can be compared with the trimmed Text in
            // OnLeave.
            return arg.KeyStr.SafeTrim();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (e.KeyCode == Keys.Return)
            {
                this.ToNextTab(true);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                // Escape drops the user's typing and restores the text for the current Value.
                Text = GetText();
            }
            else if (e.KeyCode == HandyKey)
            {
                if (evtSelect != null)
                {
                    // The handler sees the current value; leaving arg.Value null means nothing was
                    // picked, so Value is kept.
                    ValueEventArgs arg = new ValueEventArgs(Value);
                    evtSelect(this, arg);
                    if (arg.Value != null)
                        Value = arg.Value;
                }
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (evtSelect != null)
            {
                // Same selection flow as HandyKey in OnKeyDown.
                ValueEventArgs arg = new ValueEventArgs(Value);
                evtSelect(this, arg);
                if (arg.Value != null)
                    Value = arg.Value;
            }
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);

            Text = Text.Trim();

            // Emptying the text of a box that had a value clears Value and skips the lookup.
            if (Value != null && string.IsNullOrEmpty(Text))
            {
                Value = null;
                return;
            }
            // Nothing to resolve when the text is empty (Value is already null here) or still
            // matches what Value shows.
            if (string.IsNullOrEmpty(Text) || Text == GetText())
                return;

            if (evtBlurrySelect == null)
                return;

            Control c = this.GetTopBrotherCtlAtPoint();
            // The lookup is skipped when the control returned here is a button whose DialogResult
            // is Cancel.
            if (c is Button && (c as Button).DialogResult == DialogResult.Cancel)
                return;

            // Value starts null and stays null unless a handler finds a match for KeyStr.
            KeyStrEventArgs arg = new KeyStrEventArgs(null);
            arg.KeyStr = Text;
            evtBlurrySelect(this, arg);
            if (arg.Value != null)
                Value = arg.Value;
            else
            {
                // No match: the typed text and the old Value stay, and focus returns with all text
                // selected so the user can retype.
                ExUI.ShowInfo(PRyNfW6mjuaTGj2S0j.x2e4SAFyXo7xT4t2H1.x18ZyIKtY(22478));
                SelectAll();
                Focus();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is created only in InitializeComponent, so it can be null if that call
            // never ran.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
