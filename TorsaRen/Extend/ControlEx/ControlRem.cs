using System;
using System.Windows.Forms;
using TorsaRen.Framework.Config;

namespace TorsaRen.Extend.ControlEx
{
	/// <summary>
	/// 控件的扩展方法类
	/// </summary>
	public static class ControlRem
	{
		/// <summary>
		/// 获取指定控件的哈希码
		/// </summary>
		/// <param name="ctl">指定控件</param>
		/// <returns>哈系码</returns>
		public static string GetControlHashCode(Control ctl)
		{
			// The key is built from the control name up through every parent, so renaming or
			// moving a control loses its saved value.
			string tlt = "";
			while (ctl != null)
			{
				tlt += ctl.Name + " ";
				ctl = ctl.Parent;
			}
			// 限定一下字符串长度
			if (tlt.Length > 50) tlt = tlt.Substring(0, 32) + tlt.Substring(32).GetHashCode();
			return tlt;
		}

		/// <summary>
		/// 保存指定的组合框的选中项
		/// </summary>
		/// <param name="config"></param>
		/// <param name="comboBox"></param>
		public static void SaveComboBoxSelectedIndex(IConfig config, ComboBox comboBox)
		{
			config.WriteInt32("Config", GetControlHashCode(comboBox), comboBox.SelectedIndex);
		}

		/// <summary>
		/// 加载指定的组合框的选中项
		/// </summary>
		/// <param name="config"></param>
		/// <param name="comboBox"></param>
		public static void LoadComboBoxSelectedIndex(IConfig config, ComboBox comboBox)
		{
			LoadComboBoxSelectedIndex(config, comboBox, -1);
		}

		/// <summary>
		/// 加载指定的组合框的选中项
		/// </summary>
		/// <param name="config"></param>
		/// <param name="comboBox"></param>
		/// <param name="defIdx">默认索引较合框指定项</param>
		public static void LoadComboBoxSelectedIndex(IConfig config, ComboBox comboBox, int defIdx)
		{
			int n = config.ReadInt32("Config", GetControlHashCode(comboBox), defIdx);
			// Out-of-range stored indexes are ignored so a shorter item list keeps its current
			// selection; -1 clears the selection.
			if (n >= -1 && n < comboBox.Items.Count) comboBox.SelectedIndex = n;
		}
	}
}
