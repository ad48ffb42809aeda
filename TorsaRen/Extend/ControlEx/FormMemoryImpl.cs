using System;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Framework.Config;

namespace TorsaRen.Extend.ControlEx
{
    /// <summary>
    /// 需要自己决定记忆内容的窗体实现此接口，FormMemoryImpl 会优先使用它
    /// </summary>
    public interface IMemoryForm
    {
        /// <summary>
        /// 窗体在配置中的标识
        /// </summary>
        string GetIdentify();

        /// <summary>
        /// 要记忆的内容，返回null时不保存
        /// </summary>
        string GetRemValue();

        /// <summary>
        /// 恢复记忆的内容
        /// </summary>
        void SetRemValue(string Value);
    }

    /// <summary>
    /// 缺省的窗体记忆：记忆窗体的状态、位置和大小
    /// </summary>
    public class MemoryFormImpl_Default
    {
        private Form fm;

        public MemoryFormImpl_Default(Form fm)
        {
            this.fm = fm;
        }

        /// <summary>
        /// 以窗体的类型全名作为标识
        /// </summary>
        public string GetIdentify()
        {
            return fm.GetType().FullName;
        }

        /// <summary>
        /// Saved form: window state, then left, top, width and height of the normal bounds, joined
        /// by ",". A minimized window is saved as normal.
        /// </summary>
        public string GetRemValue()
        {
            Rectangle bounds = fm.WindowState == FormWindowState.Normal ? fm.Bounds : fm.RestoreBounds;
            FormWindowState state = fm.WindowState == FormWindowState.Maximized ? FormWindowState.Maximized : FormWindowState.Normal;
            return (int)state + "," + bounds.Left + "," + bounds.Top + "," + bounds.Width + "," + bounds.Height;
        }

        /// <summary>
        /// 恢复窗体的状态和大小；restoreLocation 为真时同时恢复位置。
        /// Text that does not parse leaves the form as it is.
        /// </summary>
        public void SetRemValue(string Value, bool restoreLocation)
        {
            if (string.IsNullOrEmpty(Value))
                return;
            string[] items = Value.Split(',');
            if (items.Length != 5)
                return;
            int state = items[0].TryToInt32(-1);
            int left = items[1].TryToInt32(0);
            int top = items[2].TryToInt32(0);
            int width = items[3].TryToInt32(0);
            int height = items[4].TryToInt32(0);
            if (state < 0 || width <= 0 || height <= 0)
                return;

            if (restoreLocation)
            {
                fm.StartPosition = FormStartPosition.Manual;
                fm.Bounds = new Rectangle(left, top, width, height);
            }
            else
                fm.Size = new Size(width, height);
            if ((FormWindowState)state == FormWindowState.Maximized)
                fm.WindowState = FormWindowState.Maximized;
        }
    }

    /// <summary>
    /// 窗体记忆：创建时从配置中恢复窗体，窗体关闭时把窗体的记忆内容写回配置。
    /// 窗体实现了 IMemoryForm 时使用它的标识和记忆内容，否则使用 MemoryFormImpl_Default。
    /// </summary>
    public class FormMemoryImpl
    {
        /// <summary>
        /// 缺省的配置段名称
        /// </summary>
        public const string DefaultSection = "FormMemory";

        private Form fm;
        private IConfig config;
        private string section;

        public FormMemoryImpl(Form fm, IConfig config)
            : this(fm, config, null)
        {
        }

        /// <param name="itemName">配置段名称，为空时使用 DefaultSection</param>
        public FormMemoryImpl(Form fm, IConfig config, string itemName)
        {
            this.fm = fm;
            this.config = config;
            this.section = string.IsNullOrEmpty(itemName) ? DefaultSection : itemName;
            // Without a configuration there is nothing to restore or save.
            if (config == null)
                return;
            string value = config.ReadString(section, GetIdentify(), null);
            if (!string.IsNullOrEmpty(value))
            {
                if (fm is IMemoryForm)
                    (fm as IMemoryForm).SetRemValue(value);
                else
                    new MemoryFormImpl_Default(fm).SetRemValue(value, true);
            }
            fm.FormClosed += new FormClosedEventHandler(FormClosed);
        }

        private string GetIdentify()
        {
            if (fm is IMemoryForm)
                return (fm as IMemoryForm).GetIdentify();
            return new MemoryFormImpl_Default(fm).GetIdentify();
        }

        private void FormClosed(object sender, FormClosedEventArgs e)
        {
            string value = fm is IMemoryForm ? (fm as IMemoryForm).GetRemValue() : new MemoryFormImpl_Default(fm).GetRemValue();
            if (value != null)
                config.WriteString(section, GetIdentify(), value, null);
        }
    }
}
