using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace TorsaRen.Hzpy
{
	/// <summary>
	/// 拼音测试窗体：选一种映射实现（由拼音数据文件载入），输入文字或拼音，显示转换结果
	/// </summary>
	public class TestForm : Form
	{
		private ComboBox MapperCb;
		private TextBox TextTb;
		private TextBox PyTb;
		private Button ConvertBtn;
		private TextBox ResultTb;
		private IHzPyConvert Convert;

		public TestForm()
		{
			InitializeComponent();
			MapperCb.Items.AddRange(new object[] { nameof(HzPyMapperImpl), nameof(HzPyMapperImpl_Array), nameof(HzPyMapperImpl_Dictionary) });
			MapperCb.SelectedIndex = 0;
		}

		private void InitializeComponent()
		{
			MapperCb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 12), Width = 240 };
			TextTb = new TextBox { Location = new Point(90, 42), Width = 400, Text = "汉字拼音" };
			PyTb = new TextBox { Location = new Point(90, 72), Width = 150, Text = "zhong" };
			ConvertBtn = new Button { Location = new Point(250, 70), Width = 80, Text = "转换" };
			ResultTb = new TextBox { Location = new Point(12, 104), Size = new Size(478, 250), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
			Controls.Add(new Label { Location = new Point(12, 15), AutoSize = true, Text = "映射实现" });
			Controls.Add(new Label { Location = new Point(12, 45), AutoSize = true, Text = "文字" });
			Controls.Add(new Label { Location = new Point(12, 75), AutoSize = true, Text = "拼音" });
			Controls.AddRange(new Control[] { MapperCb, TextTb, PyTb, ConvertBtn, ResultTb });
			MapperCb.SelectedIndexChanged += MapperCb_SelectedIndexChanged;
			ConvertBtn.Click += ConvertBtn_Click;
			AcceptButton = ConvertBtn;
			ClientSize = new Size(502, 366);
			Text = "TestForm";
		}

		private void MapperCb_SelectedIndexChanged(object sender, EventArgs e)
		{
			string file = HzPyCommon.cUnicodeFileName;
			IHzPyMapper mapper;
			switch (MapperCb.SelectedIndex)
			{
				case 1: mapper = new HzPyMapperImpl_Array(file); break;
				case 2: mapper = new HzPyMapperImpl_Dictionary(file); break;
				default: mapper = new HzPyMapperImpl(file); break;
			}
			Convert = new HzPyConvertImpl(mapper);
			ConvertBtn_Click(sender, e);
		}

		private void ConvertBtn_Click(object sender, EventArgs e)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in TextTb.Text)
			{
				IList<string> pys = Convert.GetPy(c);
				sb.AppendLine(c + "  IsHz=" + Convert.IsHz(c) + "  " + (pys == null ? "" : string.Join(" ", pys)));
			}
			sb.AppendLine("GetPy: " + Convert.GetPy(TextTb.Text));
			sb.AppendLine("GetPyFstChar: " + Convert.GetPyFstChar(TextTb.Text, true));
			IList<char> hzs = Convert.GetHz(PyTb.Text);
			sb.AppendLine(PyTb.Text + ": " + (hzs == null ? "" : new string(new List<char>(hzs).ToArray())));
			ResultTb.Text = sb.ToString();
		}
	}
}
