/*
 * Shows a dialog where the user picks a template document and an output file, and ticks squads in
 * a three-level tree (root, class, squad). The checked squads are grouped by class and passed to
 * TimetableExporter. LoadTree fills allTreeNode with the squad nodes. CheckValid reads that list
 * through GetSelectedSquads to enable or disable both build buttons, so the tree must be loaded
 * before any CheckValid call. The last template and output paths sit in static fields, so they
 * carry over between instances of the form within the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CalnoVia.MINEREX5.SolutionEngine;
using TorsaRen.Extend;
using CalnoVia.MINEREX;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX.BizLogic;
using CalnoVia.MINEREX4.ClientUI;

/// <summary>
/// 导出到Word文档的窗口
/// </summary>
internal class ExportToWordSqdFm : Form
{
    private IContainer components = null;
    private TextBox TemplateFileNameTb;
    private Label label2;
    private Panel panel1;
    private Button CloseBtn;
    private Button BuildBtn;
    private TextBox ExportFileNameTb;
    private Label label1;
    private Button TemplateFileNameBtn;
    private Button ExportFileNameBtn;
    private TreeView SquadTree;
    private Button BuildAndOpenBtn;
    private TextBox InfoTb;
    private Panel panel2;
    private Panel panel3;
    private GroupBox groupBox1;
    private Button SetDefaultPathBtn;
    private ToolStrip TreeTs;
    private ToolStripButton TreeExpandTx;
    private ToolStripButton TreeCollapseTs;

    /// <summary>
    /// 构造函数
    /// </summary>
    public ExportToWordSqdFm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// 加载窗口
    /// </summary>
    private void ExportToWordSqdFm_Load(object sender, EventArgs e)
    {
        // LoadTree must run first. Setting the text boxes below raises TextChanged, which calls
        // CheckValid, and CheckValid iterates allTreeNode, which stays null until LoadTree assigns
        // it.
        LoadTree();

        if (SquadTree.Nodes != null && SquadTree.Nodes.Count > 0)
        {
            SquadTree.SelectedNode = SquadTree.Nodes[0];
        }

        // 模板文件
        if (!string.IsNullOrEmpty(TemplateFileName) && ExIO.FileExist(TemplateFileName))
        {
            TemplateFileNameTb.Text = TemplateFileName;
        }

        // 输出文件
        if (!string.IsNullOrEmpty(ExportFileName) && ExIO.FileExist(ExportFileName))
        {
            ExportFileNameTb.Text = ExportFileName;
        }

        TorsaRen.Extend.ControlEx.FormMemoryImpl frmMem = new TorsaRen.Extend.ControlEx.FormMemoryImpl(this, VCClientAppCommon.ClientAppConfig);
        // Runs last so the button state matches the restored paths and the initial unchecked tree.
        CheckValid();
    }

    /// <summary>
    /// Holds only the squad (leaf) nodes, never the root or class nodes, so GetSelectedSquads
    /// counts squads only.
    /// </summary>
    private IList<TreeNode> allTreeNode { get; set; }

    /// <summary>
    /// 加载树形结构
    /// </summary>
    private void LoadTree()
    {
        TreeNode allList = new TreeNode() { Text = "Ȩ" };
        SquadTree.Nodes.Add(allList);
        allTreeNode = new List<TreeNode>();
        EntityTreeNode treeNode = VC4WinFmApp.SolutionEngine.GetEntityTreeBulderImpl().BuileSquadTree(EntityTreeTarget.Export, null);
        foreach (EntityTreeNode classChild in treeNode.Nodes)
        {
            // Class nodes are tagged with the EntityTreeNode, not an EnVCSquad, so ExportWordDoc's
            // type test skips them.
            var classTreeNode = new TreeNode() { Text = classChild.Name, Tag = classChild };
            allList.Nodes.Add(classTreeNode);
            foreach (var squadChild in classChild.MemberList)
            {
                // The squad node's Tag is the squad entity looked up by EntityId, and the export
                // reads it back from there.
                var schoolTreeNode = new TreeNode() { Text = squadChild.Name, Tag = VC4WinFmApp.SolutionEngine.GetDataProviderBaseData().TryGetSquad(squadChild.EntityId) };
                classTreeNode.Nodes.Add(schoolTreeNode);
                allTreeNode.Add(schoolTreeNode);
            }
        }

        //展开
        SquadTree.ExpandAll();
    }

    /// <summary>
    /// 模板文件名
    /// </summary>
    private static string s_templateFileName;

    /// <summary>
    /// 获取最近打开的模板文件名
    /// </summary>
    private static string TemplateFileName
    {
        get { return s_templateFileName; }
    }

    /// <summary>
    /// 设置最近打开的模板文件名
    /// </summary>
    private static void SetTemplateFileName(string templateFileName)
    {
        s_templateFileName = templateFileName;
    }

    /// <summary>
    /// 保存的文件名
    /// </summary>
    private static string s_exportFileName;

    /// <summary>
    /// 获取最近保存的文件名
    /// </summary>
    private static string ExportFileName
    {
        get { return s_exportFileName; }
    }

    /// <summary>
    /// 设置最近保存的文件名
    /// </summary>
    private static void SetExportFileName(string exportFileName)
    {
        s_exportFileName = exportFileName;
    }

    /// <summary>
    /// 选择模板文件
    /// </summary>
    private void TemplateFileNameBtn_Click(object sender, EventArgs e)
    {
        // Starts from the last template and the template folder. A cancelled dialog returns empty
        // and keeps the previous choice.
        string templateFileName = ExFileDialog.GetOpenFileName("Wps文档(*.wps)|*.wps|MS Word文档(*.doc;*.docx)|*.doc;*.docx|所有文件(*.*)|*.*",
            TemplateFileName, VC4WinFmApp.Path_SchedulePrintTemplate);
        if (!string.IsNullOrEmpty(templateFileName))
        {
            TemplateFileNameTb.Text = templateFileName;
            SetTemplateFileName(templateFileName);
        }
        CheckValid();
    }

    /// <summary>
    /// 选择保存的文件名
    /// </summary>
    private void ExportFileNameBtn_Click(object sender, EventArgs e)
    {
        // Dots become underscores in the suggested name. For example, solution "A.B" suggests
        // "A_B_行政班课表". A null name concatenates as empty and gives "_行政班课表".
        string solutionName = VC4WinFmApp.SolutionEngine.Solution.Name;
        if (!string.IsNullOrEmpty(solutionName))
        {
            solutionName = solutionName.Replace('.', '_');
        }
        string exportFileName = ExFileDialog.GetSaveFileName("Wps文档(*.wps)|*.wps|MS Word文档(*.doc;*.docx)|*.doc;*.docx|所有文件(*.*)|*.*",
            solutionName + "_行政班课表", VC4WinFmApp.Path_ScheduleOutput);
        if (!string.IsNullOrEmpty(exportFileName))
        {
            ExportFileNameTb.Text = exportFileName;
            SetExportFileName(exportFileName);
        }
        CheckValid();
    }

    /// <summary>
    /// 检验可否导出
    /// </summary>
    private void CheckValid()
    {
        // Requires both paths to be non-blank and at least one squad ticked. File existence is not
        // checked here.
        bool isValid = !string.IsNullOrEmpty(TemplateFileNameTb.Text.Trim()) 
            && !string.IsNullOrEmpty(ExportFileNameTb.Text.Trim()) 
            && GetSelectedSquads().Count > 0;
        BuildBtn.Enabled = isValid;
        BuildAndOpenBtn.Enabled = isValid;
    }

    /// <summary>
    /// 导出
    /// </summary>
    private KeyText<bool> ExportWordDoc(string templateFileName, string exportFileName)
    {
        // The tree is walked in pre-order, so each class's squads come out together. A new group
        // starts whenever the parent text changes. For example, ticking A1 and A2 under class A
        // and B1 under class B gives [("A",[A1,A2]),("B",[B1])]. Sibling class nodes with the same
        // text would merge into one group.
        HashSet20<long> squadIdHashSet = new HashSet20<long>();
        List<Values<string, IList<EntityIdf>>> classSquadIdListList = new List<Values<string, IList<EntityIdf>>>();
        Values<string, IList<EntityIdf>> tempClassSquadList = null;
        foreach (TreeNode tn in GetCheckedNodes(SquadTree.Nodes))
        {
            // GetCheckedNodes yields every node, so this condition does the filtering. The hash
            // set drops a squad whose AutoId was already taken.
            if (tn.Tag != null && tn.Checked && tn.Tag is EnVCSquad 
                && !squadIdHashSet.Contains((tn.Tag as EnVCSquad).AutoId))
            {
                squadIdHashSet.Add((tn.Tag as EnVCSquad).AutoId);
                string className = tn.Parent == null ? null : tn.Parent.Text;
                if (tempClassSquadList == null || tempClassSquadList.V0 != className)
                {
                    tempClassSquadList = new Values<string, IList<EntityIdf>>()
                    {
                        V0 = className,
                        V1 = new List<EntityIdf>()
                    };
                    classSquadIdListList.Add(tempClassSquadList);
                }
                tempClassSquadList.V1.Add(new EntityIdf(tn.Tag as EnVCSquad));
            }
        }
        // Nothing usable was ticked, so a failure result (Key false) is returned instead of
        // calling the exporter.
        if (classSquadIdListList.Count == 0)
        {
            return new KeyText<bool>(false, "没有选中任何班级！");
        }

        TimetableExporter exporter = new TimetableExporter(VC4WinFmApp.SolutionEngine);
        return exporter.ExportSquadDocument(exportFileName, templateFileName, classSquadIdListList, null);
    }

    /// <summary>
    /// 已选中的班级
    /// </summary>
    private IList<EnVCSquad> GetSelectedSquads()
    {
        // Adds every checked leaf, in tree order.
        List<EnVCSquad> result = new List<EnVCSquad>();
        foreach (TreeNode tn in allTreeNode)
        {
            if (tn.Checked)
            {
                result.Add(tn.Tag as EnVCSquad);
            }
        }
        return result;
    }

    /// <summary>
    /// 选中节点
    /// </summary>
    private void SquadTree_AfterCheck(object sender, TreeViewEventArgs e)
    {
        // Only user actions (keyboard or mouse) are handled. Setting Checked from code raises
        // AfterCheck with Action Unknown, so the cascading sets below do not re-enter this
        // handler.
        if (e.Action > TreeViewAction.Unknown)
        {
            lock (this)
            {
                SquadTree.SelectedNode = e.Node;
                if (e.Node.Nodes.Count > 0)
                {
                    // Children are pushed to the new state first, then ancestors are recomputed
                    // from them.
                    SetChildNodeChecked(e.Node);
                }
                SetParentNodeChecked(e.Node);

                CheckValid();
            }
        }
    }

    /// <summary>
    /// 父节点改变时设置子节点状态
    /// </summary>
    private void SetChildNodeChecked(TreeNode treeNode)
    {
        // Gives every descendant, at any depth, the parent's current state.
        foreach (TreeNode tn in treeNode.Nodes)
        {
            tn.Checked = treeNode.Checked;
            if (tn.Nodes.Count > 0)
            {
                SetChildNodeChecked(tn);
            }
        }
    }

    /// <summary>
    /// 子节点改变时设置父节点状态
    /// </summary>
    private void SetParentNodeChecked(TreeNode treeNode)
    {
        // A parent is checked only when all of its children are. For example, with 2 of 3 squads
        // ticked the class is unchecked; ticking the third checks the class, and then the root if
        // every class is checked. The recursion climbs up to the root.
        if (treeNode.Parent != null)
        {
            int checkCount = 0;
            foreach (TreeNode tn in treeNode.Parent.Nodes)
            {
                if (tn.Checked)
                {
                    checkCount++;
                }
            }
            treeNode.Parent.Checked = treeNode.Parent.Nodes.Count == checkCount;
            SetParentNodeChecked(treeNode.Parent);
        }
    }

    /// <summary>
    /// 生成Word文档
    /// </summary>
    private void BuildBtn_Click(object sender, EventArgs e)
    {
        string templateFileName = TemplateFileNameTb.Text.Trim();
        // This local shadows the static ExportFileName property, so the typed path is used, not
        // the remembered one.
        string ExportFileName = ExportFileNameTb.Text.Trim();
        KeyText<bool> result = ExportWordDoc(templateFileName, ExportFileName);
        if (result.Key)
        {
            ExUI.ShowInfo("导出成功：" + ExportFileName);
        }
        else
        {
            ExUI.ShowErrInfo("导出失败：" + result.Text);
        }
    }

    /// <summary>
    /// 生成Word文档并打开文档
    /// </summary>
    private void BuildAndOpenBtn_Click(object sender, EventArgs e)
    {
        string templateFileName = TemplateFileNameTb.Text.Trim();
        string ExportFileName = ExportFileNameTb.Text.Trim();
        KeyText<bool> result = ExportWordDoc(templateFileName, ExportFileName);
        if (result.Key)
        {
            // On success the output is handed to Process.Start, so the shell opens it with its
            // associated program instead of showing a message.
            System.Diagnostics.Process.Start(ExportFileName);
        }
        else
        {
            ExUI.ShowErrInfo("导出失败：" + result.Text);
        }
    }

    /// <summary>
    /// 导出的文件名修改
    /// </summary>
    private void ExportFileNameTb_TextChanged(object sender, EventArgs e)
    {
        // Both path text boxes are wired to this handler, so editing either one re-evaluates the
        // build buttons.
        CheckValid();
    }

    /// <summary>
    /// 设置输出默认路径按钮
    /// </summary>
    private void SetDefaultPathBtn_Click(object sender, EventArgs e)
    {
        HandleBaseHelper.ExecuteOpenForm(9006);
    }

    private void TreeExpandTx_Click(object sender, EventArgs e)
    {
        SquadTree.ExpandAll();
    }

    private void TreeCollapseTs_Click(object sender, EventArgs e)
    {
        SquadTree.CollapseAll();
    }

    /// <summary>
    /// 遍历树形结构
    /// </summary>
    private IEnumerable<TreeNode> GetCheckedNodes(TreeNodeCollection treeNodeCollection)
    {
        // Depth-first pre-order: each node is yielded before its descendants, whether it is
        // checked or not.
        foreach (TreeNode treeNode in treeNodeCollection)
        {
            yield return treeNode;
            if (treeNode.Nodes != null && treeNode.Nodes.Count > 0)
            {
                foreach (TreeNode tn in GetCheckedNodes(treeNode.Nodes))
                {
                    yield return tn;
                }
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// groupBox1 is added first, so it is docked last and its Fill takes whatever space the bottom,
    /// top and right panels leave. CloseBtn has no click handler; its Cancel DialogResult closes
    /// the dialog when it is shown modally.
    /// </summary>
    private void InitializeComponent()
    {
        TemplateFileNameTb = new TextBox();
        label2 = new Label();
        panel1 = new Panel();
        InfoTb = new TextBox();
        CloseBtn = new Button();
        BuildBtn = new Button();
        ExportFileNameTb = new TextBox();
        label1 = new Label();
        TemplateFileNameBtn = new Button();
        ExportFileNameBtn = new Button();
        SquadTree = new TreeView();
        BuildAndOpenBtn = new Button();
        panel2 = new Panel();
        SetDefaultPathBtn = new Button();
        panel3 = new Panel();
        groupBox1 = new GroupBox();
        TreeTs = new ToolStrip();
        TreeExpandTx = new ToolStripButton();
        TreeCollapseTs = new ToolStripButton();
        panel1.SuspendLayout();
        panel2.SuspendLayout();
        panel3.SuspendLayout();
        groupBox1.SuspendLayout();
        TreeTs.SuspendLayout();
        SuspendLayout();
        // 
        // TemplateFileNameTb
        // 
        TemplateFileNameTb.Location = new Point(87, 12);
        TemplateFileNameTb.Name = "TemplateFileNameTb";
        TemplateFileNameTb.Size = new Size(415, 21);
        TemplateFileNameTb.TabIndex = 66;
        TemplateFileNameTb.TextChanged += new EventHandler(ExportFileNameTb_TextChanged);
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new Point(16, 16);
        label2.Name = "label2";
        label2.Size = new Size(65, 12);
        label2.TabIndex = 69;
        label2.Text = "模板文件：";
        // 
        // panel1
        // 
        panel1.Controls.Add(InfoTb);
        panel1.Controls.Add(CloseBtn);
        panel1.Dock = DockStyle.Bottom;
        panel1.Location = new Point(0, 303);
        panel1.Name = "panel1";
        panel1.Size = new Size(594, 72);
        panel1.TabIndex = 68;
        // 
        // InfoTb
        // 
        InfoTb.BackColor = SystemColors.Control;
        InfoTb.BorderStyle = BorderStyle.None;
        InfoTb.Dock = DockStyle.Left;
        InfoTb.Font = new Font("宋体", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 134);
        InfoTb.ForeColor = Color.Blue;
        InfoTb.Location = new Point(0, 0);
        InfoTb.Multiline = true;
        InfoTb.Name = "InfoTb";
        InfoTb.ReadOnly = true;
        InfoTb.Size = new Size(427, 72);
        InfoTb.TabIndex = 78;
        InfoTb.TabStop = false;
        InfoTb.Text = "提示：请先选择模板文件和输出文件，再勾选需要导出的班级，然后点击生成。";
        // 
        // CloseBtn
        // 
        CloseBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        CloseBtn.DialogResult = DialogResult.Cancel;
        CloseBtn.Location = new Point(496, 26);
        CloseBtn.Name = "CloseBtn";
        CloseBtn.Size = new Size(75, 23);
        CloseBtn.TabIndex = 2;
        CloseBtn.Text = "关闭";
        CloseBtn.UseVisualStyleBackColor = true;
        // 
        // BuildBtn
        // 
        BuildBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        BuildBtn.Location = new Point(24, 43);
        BuildBtn.Name = "BuildBtn";
        BuildBtn.Size = new Size(103, 54);
        BuildBtn.TabIndex = 3;
        BuildBtn.Text = "生成";
        BuildBtn.UseVisualStyleBackColor = true;
        BuildBtn.Click += new EventHandler(BuildBtn_Click);
        // 
        // ExportFileNameTb
        // 
        ExportFileNameTb.Location = new Point(87, 47);
        ExportFileNameTb.Name = "ExportFileNameTb";
        ExportFileNameTb.Size = new Size(415, 21);
        ExportFileNameTb.TabIndex = 70;
        ExportFileNameTb.TextChanged += new EventHandler(ExportFileNameTb_TextChanged);
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Location = new Point(16, 51);
        label1.Name = "label1";
        label1.Size = new Size(65, 12);
        label1.TabIndex = 71;
        label1.Text = "输出文件：";
        // 
        // TemplateFileNameBtn
        // 
        TemplateFileNameBtn.Location = new Point(509, 11);
        TemplateFileNameBtn.Name = "TemplateFileNameBtn";
        TemplateFileNameBtn.Size = new Size(32, 23);
        TemplateFileNameBtn.TabIndex = 72;
        TemplateFileNameBtn.Text = "...";
        TemplateFileNameBtn.UseVisualStyleBackColor = true;
        TemplateFileNameBtn.Click += new EventHandler(TemplateFileNameBtn_Click);
        // 
        // ExportFileNameBtn
        // 
        ExportFileNameBtn.Location = new Point(509, 46);
        ExportFileNameBtn.Name = "ExportFileNameBtn";
        ExportFileNameBtn.Size = new Size(32, 23);
        ExportFileNameBtn.TabIndex = 73;
        ExportFileNameBtn.Text = "...";
        ExportFileNameBtn.UseVisualStyleBackColor = true;
        ExportFileNameBtn.Click += new EventHandler(ExportFileNameBtn_Click);
        // 
        // SquadTree
        // 
        SquadTree.CheckBoxes = true;
        SquadTree.Dock = DockStyle.Fill;
        SquadTree.Font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Point, 134);
        SquadTree.ItemHeight = 20;
        SquadTree.Location = new Point(3, 42);
        SquadTree.Name = "SquadTree";
        SquadTree.Size = new Size(438, 140);
        SquadTree.TabIndex = 74;
        SquadTree.AfterCheck += new TreeViewEventHandler(SquadTree_AfterCheck);
        // 
        // BuildAndOpenBtn
        // 
        BuildAndOpenBtn.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        BuildAndOpenBtn.Location = new Point(24, 114);
        BuildAndOpenBtn.Name = "BuildAndOpenBtn";
        BuildAndOpenBtn.Size = new Size(103, 54);
        BuildAndOpenBtn.TabIndex = 76;
        BuildAndOpenBtn.Text = "生成并打开";
        BuildAndOpenBtn.UseVisualStyleBackColor = true;
        BuildAndOpenBtn.Click += new EventHandler(BuildAndOpenBtn_Click);
        // 
        // panel2
        // 
        panel2.Controls.Add(SetDefaultPathBtn);
        panel2.Controls.Add(TemplateFileNameTb);
        panel2.Controls.Add(label2);
        panel2.Controls.Add(label1);
        panel2.Controls.Add(ExportFileNameTb);
        panel2.Controls.Add(ExportFileNameBtn);
        panel2.Controls.Add(TemplateFileNameBtn);
        panel2.Dock = DockStyle.Top;
        panel2.Location = new Point(0, 0);
        panel2.Name = "panel2";
        panel2.Size = new Size(594, 118);
        panel2.TabIndex = 77;
        // 
        // SetDefaultPathBtn
        // 
        SetDefaultPathBtn.Location = new Point(87, 82);
        SetDefaultPathBtn.Name = "SetDefaultPathBtn";
        SetDefaultPathBtn.Size = new Size(113, 23);
        SetDefaultPathBtn.TabIndex = 74;
        SetDefaultPathBtn.Text = "设置默认输出路径";
        SetDefaultPathBtn.UseVisualStyleBackColor = true;
        SetDefaultPathBtn.Click += new EventHandler(SetDefaultPathBtn_Click);
        // 
        // panel3
        // 
        panel3.Controls.Add(BuildBtn);
        panel3.Controls.Add(BuildAndOpenBtn);
        panel3.Dock = DockStyle.Right;
        panel3.Location = new Point(444, 118);
        panel3.Name = "panel3";
        panel3.Size = new Size(150, 185);
        panel3.TabIndex = 78;
        // 
        // groupBox1
        // 
        groupBox1.Controls.Add(SquadTree);
        groupBox1.Controls.Add(TreeTs);
        groupBox1.Dock = DockStyle.Fill;
        groupBox1.Location = new Point(0, 118);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new Size(444, 185);
        groupBox1.TabIndex = 79;
        groupBox1.TabStop = false;
        groupBox1.Text = "Ȩ";
        // 
        // TreeTs
        // 
        TreeTs.Items.AddRange(new ToolStripItem[] { TreeExpandTx, TreeCollapseTs });
        TreeTs.Location = new Point(3, 17);
        TreeTs.Name = "TreeTs";
        TreeTs.Size = new Size(438, 25);
        TreeTs.TabIndex = 88;
        TreeTs.Text = "toolStrip1";
        // 
        // TreeExpandTx
        // 
        TreeExpandTx.DisplayStyle = ToolStripItemDisplayStyle.Text;
        TreeExpandTx.ImageTransparentColor = Color.Magenta;
        TreeExpandTx.Name = "TreeExpandTx";
        TreeExpandTx.Size = new Size(33, 22);
        TreeExpandTx.Text = "展开";
        TreeExpandTx.Click += new EventHandler(TreeExpandTx_Click);
        // 
        // TreeCollapseTs
        // 
        TreeCollapseTs.DisplayStyle = ToolStripItemDisplayStyle.Text;
        TreeCollapseTs.ImageTransparentColor = Color.Magenta;
        TreeCollapseTs.Name = "TreeCollapseTs";
        TreeCollapseTs.Size = new Size(33, 22);
        TreeCollapseTs.Text = "折叠";
        TreeCollapseTs.Click += new EventHandler(TreeCollapseTs_Click);
        // 
        // ExportToWordSqdFm
        // 
        AutoScaleDimensions = new SizeF(6f, 12f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(594, 375);
        Controls.Add(groupBox1);
        Controls.Add(panel3);
        Controls.Add(panel2);
        Controls.Add(panel1);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MinimizeBox = false;
        MinimumSize = new Size(600, 400);
        Name = "ExportToWordSqdFm";
        Text = "导出行政班课表到Word文档";
        Load += new EventHandler(ExportToWordSqdFm_Load);
        panel1.ResumeLayout(false);
        panel1.PerformLayout();
        panel2.ResumeLayout(false);
        panel2.PerformLayout();
        panel3.ResumeLayout(false);
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        TreeTs.ResumeLayout(false);
        TreeTs.PerformLayout();
        ResumeLayout(false);
    }
}
