using TorsaRen.Pub;
using System.Windows.Forms;
namespace View.ClientUI.New.Exam
{
	public partial class CopyToOtherSquadFm : Form
	{
		public CopyToOtherSquadFm()
		{
			this.InitializeComponent();
		}

		public CalnoVia.MINEREX.Model.EntityIdf Squad;

		private System.ComponentModel.IContainer components;

		private Panel panel1;

		private Label label1;

		private Panel panel2;

		private Panel panel4;

		private Panel panel7;

		private Panel panel6;

		private Panel panel5;

		private Panel panel3;

		private Button btnCancel;

		private Button btnOk;

		private Label label2;

		private Label label3;

		private Button btnRemove;

		private Button btnAdd;

		private Label labSourceName;

		private Label label4;

		private TreeViewEnhanced tvSourceSquad;

		private TreeViewEnhanced tvCopyerSquad;
	}
}
