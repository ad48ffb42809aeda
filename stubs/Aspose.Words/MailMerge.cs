// Stand-in for Aspose.Words.MailMerge (a paid library): a simple mail merge over the MERGEFIELD fields of the
// document body, both w:fldSimple and begin/separate/end fields, done with the Open XML SDK.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Aspose.Words.Reporting;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    public class MailMerge
    {
        private Body body;

        internal MailMerge(Body body)
        {
            this.body = body;
        }

        /// <summary>
        /// Raised for each field about to be filled; the handler may change the text written.
        /// </summary>
        public event EventHandler<MergeFieldEventArgs> MergeField;

        /// <summary>
        /// The body is repeated once per row, each copy a section of its own, and each copy's fields are
        /// filled from its row. A field with no column of its name stays as it is. No row leaves the
        /// document as it was.
        /// </summary>
        public void Execute(DataTable table)
        {
            if (table.Rows.Count == 0)
                return;
            SectionProperties section = this.body.Elements<SectionProperties>().LastOrDefault();
            List<OpenXmlElement> template = this.body.ChildElements.Where(item => !(item is SectionProperties)).ToList();
            foreach (OpenXmlElement element in template)
            {
                element.Remove();
            }
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataRow row = table.Rows[i];
                List<OpenXmlElement> copy = template.Select(item => item.CloneNode(true)).ToList();
                foreach (OpenXmlElement element in copy)
                {
                    ReplaceFields(element, name => this.FieldText(row, name));
                }
                if (i < table.Rows.Count - 1)
                {
                    // The copy ends its section at its last paragraph, which takes the page setup of the
                    // document's own section.
                    Paragraph last = copy.Count > 0 ? copy[copy.Count - 1] as Paragraph : null;
                    if (last == null)
                    {
                        last = new Paragraph();
                        copy.Add(last);
                    }
                    if (last.ParagraphProperties == null)
                        last.ParagraphProperties = new ParagraphProperties();
                    last.ParagraphProperties.SectionProperties = section == null ? new SectionProperties() : (SectionProperties)section.CloneNode(true);
                }
                foreach (OpenXmlElement element in copy)
                {
                    if (section == null)
                        this.body.AppendChild(element);
                    else
                        section.InsertBeforeSelf(element);
                }
            }
        }

        /// <summary>
        /// Removes every merge field still in the body, with its shown text.
        /// </summary>
        public void DeleteFields()
        {
            ReplaceFields(this.body, name => "");
        }

        private string FieldText(DataRow row, string name)
        {
            if (!row.Table.Columns.Contains(name))
                return null;
            object value = row[name] == DBNull.Value ? null : row[name];
            MergeFieldEventArgs e = new MergeFieldEventArgs(value);
            if (this.MergeField != null)
                this.MergeField(this, e);
            return e.Text ?? "";
        }

        /// <summary>
        /// Puts in place of each merge field under root the text textOf gives for its name: an empty text
        /// removes the field, null leaves it.
        /// </summary>
        private static void ReplaceFields(OpenXmlElement root, Func<string, string> textOf)
        {
            foreach (SimpleField field in root.Descendants<SimpleField>().ToList())
            {
                string name = FieldName(field.Instruction == null ? null : field.Instruction.Value);
                string text = name == null ? null : textOf(name);
                if (text == null)
                    continue;
                if (text.Length > 0)
                    field.InsertBeforeSelf(TextRun(field.Descendants<RunProperties>().FirstOrDefault(), text));
                field.Remove();
            }
            List<Paragraph> paragraphs = root.Descendants<Paragraph>().ToList();
            if (root is Paragraph)
                paragraphs.Insert(0, (Paragraph)root);
            foreach (Paragraph paragraph in paragraphs)
            {
                List<Run> runs = paragraph.Descendants<Run>().ToList();
                for (int i = 0; i < runs.Count; i++)
                {
                    if (!IsMark(runs[i], FieldCharValues.Begin))
                        continue;
                    // The field runs from its begin mark to the matching end mark; its code lies before
                    // the separate mark, its shown text after it.
                    int depth = 0;
                    int separate = -1;
                    int end = -1;
                    StringBuilder code = new StringBuilder();
                    for (int j = i; j < runs.Count && end < 0; j++)
                    {
                        if (IsMark(runs[j], FieldCharValues.Begin))
                            depth++;
                        else if (IsMark(runs[j], FieldCharValues.Separate) && depth == 1)
                            separate = j;
                        else if (IsMark(runs[j], FieldCharValues.End) && --depth == 0)
                            end = j;
                        if (depth == 1 && separate < 0)
                        {
                            foreach (FieldCode part in runs[j].Elements<FieldCode>())
                            {
                                code.Append(part.Text);
                            }
                        }
                    }
                    if (end < 0)
                        break;
                    string name = FieldName(code.ToString());
                    string text = name == null ? null : textOf(name);
                    if (text != null)
                    {
                        Run shown = separate >= 0 && separate + 1 < end ? runs[separate + 1] : runs[i];
                        if (text.Length > 0)
                            runs[i].InsertBeforeSelf(TextRun(shown.RunProperties, text));
                        for (int j = i; j <= end; j++)
                        {
                            runs[j].Remove();
                        }
                    }
                    i = end;
                }
            }
        }

        private static bool IsMark(Run run, FieldCharValues type)
        {
            FieldChar mark = run.GetFirstChild<FieldChar>();
            return mark != null && mark.FieldCharType != null && mark.FieldCharType.Value == type;
        }

        /// <summary>
        /// The name in "MERGEFIELD name \* MERGEFORMAT" or "MERGEFIELD "a name"", null for another field.
        /// </summary>
        private static string FieldName(string code)
        {
            string s = code == null ? "" : code.Trim();
            if (!s.StartsWith("MERGEFIELD", StringComparison.OrdinalIgnoreCase))
                return null;
            s = s.Substring(10).Trim();
            if (s.StartsWith("\""))
            {
                int quote = s.IndexOf('"', 1);
                return quote < 0 ? s.Substring(1) : s.Substring(1, quote - 1);
            }
            int stop = s.IndexOfAny(new char[] { ' ', '\\' });
            return stop < 0 ? s : s.Substring(0, stop);
        }

        /// <summary>
        /// A run with the given formatting; line breaks in the text become breaks in the run.
        /// </summary>
        private static Run TextRun(RunProperties properties, string text)
        {
            Run run = new Run();
            if (properties != null)
                run.AppendChild(properties.CloneNode(true));
            string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                    run.AppendChild(new Break());
                run.AppendChild(new Text(lines[i]) { Space = SpaceProcessingModeValues.Preserve });
            }
            return run;
        }
    }
}
