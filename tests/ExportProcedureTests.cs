using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ExportProcedure;
using MySqlConnector;
using Xunit;

/// <summary>
/// The ExportProcedure tool's MainFm, driven through its own controls under Xvfb, against the dba_source view
/// (dba_source.sql) over two procedures made in MariaDB.
/// </summary>
public class ExportProcedureTests
{
    const string Owner = "t_exportprocedure";
    readonly string connStr = TestDb.Create(Owner);
    readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public ExportProcedureTests()
    {
        Directory.CreateDirectory(dir);
        using (var conn = new MySqlConnection(connStr))
        {
            conn.Open();
            string sql = Path.Combine(Path.GetDirectoryName(typeof(MainFm).Assembly.Location), "dba_source.sql");
            new MySqlCommand(File.ReadAllText(sql), conn).ExecuteNonQuery();
            new MySqlCommand("CREATE PROCEDURE p_b(IN who VARCHAR(20))\nBEGIN\n  SELECT who;\n\n  SELECT 'b:2';\nEND", conn).ExecuteNonQuery();
            new MySqlCommand("CREATE PROCEDURE p_a()\nBEGIN\n  SELECT 1;\nEND", conn).ExecuteNonQuery();
        }
    }

    [Fact]
    public void CreateOrReplace_WritesEachProcedureWithItsOwnerAndSlash_AndTheList()
    {
        string script = Path.Combine(dir, "p.sql"), list = Path.Combine(dir, "list.sql");
        Assert.Equal("导出完成", Export(connStr, Owner, true, script, list));
        Assert.Equal(
            "create or replace procedure " + Owner + ".p_a()\r\nBEGIN\r\n  SELECT 1;\r\nEND\r\n/\r\n\r\n\r\n" +
            "create or replace procedure " + Owner + ".p_b(IN who varchar(20))\r\nBEGIN\r\n  SELECT who;\r\n\r\n  SELECT 'b:2';\r\nEND\r\n/\r\n\r\n\r\n" +
            Environment.NewLine, File.ReadAllText(script));
        Assert.Equal("p_a\r\np_b\r\n" + Environment.NewLine, File.ReadAllText(list));
    }

    [Fact]
    public void WithoutCreateOrReplace_WritesTheLinesAsTheyAre()
    {
        string script = Path.Combine(dir, "p.sql");
        Assert.Equal("导出完成", Export(connStr, Owner, false, script, ""));
        Assert.Equal(
            "PROCEDURE p_a()\r\nBEGIN\r\n  SELECT 1;\r\nEND\r\n\r\n\r\n" +
            "PROCEDURE p_b(IN who varchar(20))\r\nBEGIN\r\n  SELECT who;\r\n\r\n  SELECT 'b:2';\r\nEND\r\n\r\n\r\n" +
            Environment.NewLine, File.ReadAllText(script));
    }

    [Fact]
    public void CreateOrReplace_KeepsALineThatIsOnlyAs()
    {
        using (var conn = new MySqlConnection(connStr))
        {
            conn.Open();
            new MySqlCommand("CREATE PROCEDURE p_c()\nBEGIN\n  SELECT 1\n  AS\n  x;\nEND", conn).ExecuteNonQuery();
        }
        string script = Path.Combine(dir, "p.sql");
        Assert.Equal("导出完成", Export(connStr, Owner, true, script, ""));
        Assert.Contains(
            "create or replace procedure " + Owner + ".p_c()\r\nBEGIN\r\n  SELECT 1\r\n  AS\r\n  x;\r\nEND\r\n/\r\n",
            File.ReadAllText(script));
    }

    [Fact]
    public void EmptyOwner_WritesEachSchemasProcedureOfOneNameAsABlockOfItsOwn()
    {
        using (var conn = new MySqlConnection(TestDb.Create(Owner + "2")))
        {
            conn.Open();
            new MySqlCommand("CREATE PROCEDURE p_a()\nBEGIN\n  SELECT 2;\nEND", conn).ExecuteNonQuery();
        }
        string script = Path.Combine(dir, "p.sql");
        Assert.Equal("导出完成", Export(connStr, "", true, script, ""));
        Assert.Contains("create or replace procedure p_a()\r\nBEGIN\r\n  SELECT 1;\r\nEND\r\n/\r\n", File.ReadAllText(script));
        Assert.Contains("create or replace procedure p_a()\r\nBEGIN\r\n  SELECT 2;\r\nEND\r\n/\r\n", File.ReadAllText(script));
    }

    [Fact]
    public void EmptyConnectionString_IsRefused()
    {
        string script = Path.Combine(dir, "p.sql");
        Assert.Equal("请输出连接字符串", Export(" ", Owner, true, script, ""));
        Assert.False(File.Exists(script));
    }

    /// <summary>Fills MainFm's controls, runs its Export button's handler and returns the text of the message box it
    /// shows (a timer reads and closes it). The form is not shown: its Load takes a test host for a web application.</summary>
    static string Export(string connectionString, string owner, bool toCreateOrReplace, string exportTo, string listTo)
    {
        using (var fm = new MainFm())
        using (var timer = new Timer { Interval = 50 })
        {
            Control<TextBox>(fm, "ConnectionStringTb").Text = connectionString;
            Control<TextBox>(fm, "OWNERTb").Text = owner;
            Control<TextBox>(fm, "ExportToFileTb").Text = exportTo;
            Control<TextBox>(fm, "ProcdureListToFileTb").Text = listTo;
            Control<CheckBox>(fm, "ToCreateOrReplaceCb").Checked = toCreateOrReplace;
            string said = null;
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.OfType<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToArray())
                {
                    said = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                }
            };
            timer.Start();
            typeof(MainFm).GetMethod("ExportBtn_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fm, new object[] { null, null });
            return said;
        }
    }

    static T Control<T>(MainFm fm, string name) =>
        (T)typeof(MainFm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fm);
}
