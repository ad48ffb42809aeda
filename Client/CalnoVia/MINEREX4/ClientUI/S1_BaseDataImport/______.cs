/*
 * Holds row models for two Excel sheets, titled 教学场所 and 班级, and for each a merge wrapper that
 * pairs an imported row with an existing one for grid display. The Etp row classes carry
 * ExcelColumn-tagged string fields that map to sheet columns, plus an Order and a model Value that
 * are not sheet columns. Each Merge class holds NewValue, OldValue and a DataMergeResult. Its
 * GridBindColumn getters are computed from those two rows: an unchanged field shows the old text,
 * a changed one shows "old ==> new", and a missing side falls back to the other. Infomation is the
 * only grid column set from outside.
 */
using TorsaRen.Excel;
using CalnoVia.MINEREX.Model;
using TorsaRen.Framework.GridBind;
using TorsaRen.Extend;


namespace CalnoVia.MINEREX4.ClientUI.S1_BaseDataImport
{
    /// <summary>
    /// 原始的教学场所
    /// </summary>
    [ExcelSheet( Name = "教学场所")]
    public class EtpClassroom
    {
        /// <summary>
        /// 序号
        /// </summary>
        public int Order
        {
            // Not tagged as a sheet column; the merge wrapper shows it in its 行号 column.
            get;
            set;
        }

        /// <summary>
        /// 教学场所
        /// </summary>
        public EnVCClassroom Value
        {
            // Model record paired with this row; no column attribute maps it to or from the sheet.
            get;
            set;
        }

        /// <summary>
        /// 教学场所名称
        /// </summary>
        [TorsaRen.Excel.ExcelColumn(Title = "教学场所名称")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 排序号
        /// </summary>
        [TorsaRen.Excel.ExcelColumn(Title = "排序号")]
        public string Sequence
        {
            // Kept as the sheet's text, so the merge compares it as a string: "1" and "01" count
            // as different.
            get;
            set;
        }


        /// <summary>
        /// 教学场所类型
        /// </summary>
        [TorsaRen.Excel.ExcelColumn(Title = "类型(填：专用教学场所 或 共享教学场所)")]
        public string TheTypeText
        {
            // Free text; the column title asks for one of two type words, but nothing here checks
            // the value.
            get;
            set;
        }

    }
    /// <summary>
    /// 教学场所信息更新
    /// </summary>
    public class EtpClassroomMerge
    {

        /// <summary>
        /// 新的值
        /// </summary>
        public EtpClassroom NewValue
        {
            // Imported row; when null, Order returns null and the other grid getters read
            // OldValue.
            get;
            set;
        }

        /// <summary>
        /// 旧的值
        /// </summary>
        public EtpClassroom OldValue
        {
            // Existing row; null for a newly added row. At least one of NewValue and OldValue must
            // be set, because the compare getters read OldValue whenever NewValue is null.
            get;
            set;
        }

        /// <summary>
        /// 合并结果
        /// </summary>
        public DataMergeResult MergeResult
        {
            // Outcome of the merge, shown to the grid only through MergeResultText.
            get;
            set;
        }

        /// <summary>
        /// 序号
        /// </summary>
        [GridBindColumn(Title = "行号")]
        public string Order
        {
            get
            {
                // Row number comes from the imported side only, passed to ToUniform_LFill with
                // width 6 and a space fill so the column lines up, e.g. Order 7 becomes a
                // six-character cell; rows with no new side show blank.
                if (NewValue != null)
                    return ExString.ToUniform_LFill(NewValue.Order.ToString(), 6, ' ');
                else
                    return null;
            }
        }

        /// <summary>
        /// 操作
        /// </summary>
        [GridBindColumn(Title = "操作")]
        public string MergeResultText
        {
            get
            {
                // Shows the description text attached to the current MergeResult value rather than
                // its raw name.
                return TorsaRen.Extend.ExEnum.GetDescription(MergeResult);
            }
        }

        /// <summary>
        /// 信息
        /// </summary>
        [GridBindColumn(Title = "信息")]
        public string Infomation
        {
            // The only grid column not derived from the two rows; the caller sets the per-row
            // message.
            get;
            set;
        }

        /// <summary>
        /// 教学场所名称
        /// </summary>
        [GridBindColumn(Title = "教学场所名称")]
        public string Name
        {
            get
            {
                // Null and "" compare equal here, so old null against new "" returns OldValue.Name
                // with no arrow. Differing names such as old "A101" and new "A102" give "A101 ==>
                // A102"; with one side missing, the present side's name is shown as is.
                if (NewValue != null && OldValue != null)
                    if ((OldValue.Name ?? "") != (NewValue.Name ?? ""))
                        return OldValue.Name + " ==> " + NewValue.Name;
                    else
                        return OldValue.Name;
                else
                    return NewValue == null ? OldValue.Name : NewValue.Name;
            }

        }

        /// <summary>
        /// 排序号
        /// </summary>
        [GridBindColumn(Title = "次序")]
        public string Sequence
        {
            get
            {
                // Same rule as Name, e.g. old "3" and new "5" gives "3 ==> 5", while equal text
                // gives the old value.
                if (NewValue != null && OldValue != null)
                    if ((OldValue.Sequence ?? "") != (NewValue.Sequence ?? ""))
                        return OldValue.Sequence + " ==> " + NewValue.Sequence;
                    else
                        return OldValue.Sequence;
                else
                    return NewValue == null ? OldValue.Sequence : NewValue.Sequence;
            }

        }


        /// <summary>
        /// 教学场所类型
        /// </summary>
        [GridBindColumn(Title = "类型")]
        public string TheTypeText
        {
            get
            {
                // Same compare-and-arrow rule as Name, applied to the type text.
                if (NewValue != null && OldValue != null)
                    if ((OldValue.TheTypeText ?? "") != (NewValue.TheTypeText ?? ""))
                        return OldValue.TheTypeText + " ==> " + NewValue.TheTypeText;
                    else
                        return OldValue.TheTypeText;
                else
                    return NewValue == null ? OldValue.TheTypeText : NewValue.TheTypeText;
            }

        }
    }

    /// <summary>
    /// 原始的班级
    /// </summary>
    [ExcelSheet( Name = "班级")]
    public class EtpSquad
    {
        /// <summary>
        /// 序号
        /// </summary>
        public int Order
        {
            // As in EtpClassroom, not a sheet column; the merge wrapper shows it as the row
            // number.
            get;
            set;
        }

        /// <summary>
        /// 班级
        /// </summary>
        public EnVCSquad Value
        {
            get;
            set;
        }

        /// <summary>
        /// 年级专业
        /// </summary>
        [TorsaRen.Excel.ExcelColumn(Title = "年级专业")]
        public string GradeName
        {
            get;
            set;
        }

        /// <summary>
        /// 班级全称
        /// </summary>
        [TorsaRen.Excel.ExcelColumn(Title = "班级全称")]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 班级简称
        /// </summary>
        [TorsaRen.Excel.ExcelColumn(Title = "班级简称")]
        public string ShortName
        {
            get;
            set;
        }


        /// <summary>
        /// 排序号
        /// </summary>
        [TorsaRen.Excel.ExcelColumn(Title = "排序号")]
        public string Sequence
        {
            get;
            set;
        }

    }
    /// <summary>
    /// 班级信息更新
    /// </summary>
    public class EtpSquadMerge
    {

        /// <summary>
        /// 新的值
        /// </summary>
        public EtpSquad NewValue
        {
            get;
            set;
        }

        /// <summary>
        /// 旧的值
        /// </summary>
        public EtpSquad OldValue
        {
            get;
            set;
        }

        /// <summary>
        /// 合并结果
        /// </summary>
        public DataMergeResult MergeResult
        {
            get;
            set;
        }

        /// <summary>
        /// 序号
        /// </summary>
        [GridBindColumn(Title = "行号")]
        public string Order
        {
            get
            {
                // Same width-6 space-filled row number as the classroom merge; null when only the
                // old row exists.
                if (NewValue != null)
                    return ExString.ToUniform_LFill(NewValue.Order.ToString(), 6, ' ');
                else
                    return null;
            }
        }

        /// <summary>
        /// 操作
        /// </summary>
        [GridBindColumn(Title = "操作")]
        public string MergeResultText
        {
            get
            {
                return TorsaRen.Extend.ExEnum.GetDescription(MergeResult);
            }
        }

        /// <summary>
        /// 信息
        /// </summary>
        [GridBindColumn(Title = "信息")]
        public string Infomation
        {
            // Set by the caller; the only grid text not derived from NewValue and OldValue.
            get;
            set;
        }

        /// <summary>
        /// 年级专业
        /// </summary>
        [GridBindColumn(Title = "年级专业")]
        public string GradeName
        {
            get
            {
                // Gives the old text if unchanged (null and "" count as equal), "old ==> new" if
                // changed, or the present side's text if one row is missing.
                if (NewValue != null && OldValue != null)
                    if ((OldValue.GradeName ?? "") != (NewValue.GradeName ?? ""))
                        return OldValue.GradeName + " ==> " + NewValue.GradeName;
                    else
                        return OldValue.GradeName;
                else
                    return NewValue == null ? OldValue.GradeName : NewValue.GradeName;
            }

        }

        /// <summary>
        /// 班级全称
        /// </summary>
        [GridBindColumn(Title = "班级全称")]
        public string Name
        {
            get
            {
                // Same rule as GradeName, e.g. an unchanged full name shows once and a renamed
                // class shows both names joined by the arrow.
                if (NewValue != null && OldValue != null)
                    if ((OldValue.Name ?? "") != (NewValue.Name ?? ""))
                        return OldValue.Name + " ==> " + NewValue.Name;
                    else
                        return OldValue.Name;
                else
                    return NewValue == null ? OldValue.Name : NewValue.Name;
            }

        }

        /// <summary>
        /// 班级简称
        /// </summary>
        [GridBindColumn(Title = "班级简称")]
        public string ShortName
        {
            get
            {
                // Same rule as GradeName, applied to the short name.
                if (NewValue != null && OldValue != null)
                    if ((OldValue.ShortName ?? "") != (NewValue.ShortName ?? ""))
                        return OldValue.ShortName + " ==> " + NewValue.ShortName;
                    else
                        return OldValue.ShortName;
                else
                    return NewValue == null ? OldValue.ShortName : NewValue.ShortName;
            }

        }

        /// <summary>
        /// 排序号
        /// </summary>
        [GridBindColumn(Title = "次序")]
        public string Sequence
        {
            get
            {
                // Same rule as GradeName; the sequence is compared as text, so "2" against "02"
                // shows an arrow.
                if (NewValue != null && OldValue != null)
                    if ((OldValue.Sequence ?? "") != (NewValue.Sequence ?? ""))
                        return OldValue.Sequence + " ==> " + NewValue.Sequence;
                    else
                        return OldValue.Sequence;
                else
                    return NewValue == null ? OldValue.Sequence : NewValue.Sequence;
            }

        }

    }
}
