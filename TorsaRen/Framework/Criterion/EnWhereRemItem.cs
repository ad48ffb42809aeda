/*
 * Persisted record of a remembered search condition: the ORM attributes map each property to a
 * column, with Id as the primary key in FId. Besides the user id, key and name, it holds a default
 * flag, an integer index and the condition text itself in FWhere, which is stored as a memo value
 * instead of a sized column.
 */
using TorsaRen.Framework.ORM;

namespace TorsaRen.Framework.Criterion
{
    /// <summary>
    /// 搜索条件远程项
    /// </summary>
    /// <remarks>2010-3-18创建类；</remarks>
    [TorsaRen.Framework.ORM.OrmEntity()]
    public class EnWhereRemItem
    {
        /// <summary>
        /// 记录的ID号
        /// </summary>
        /// <remarks>
        /// 2010-03-18创建属性;
        /// </remarks>
        [TorsaRen.Framework.ORM.OrmPK(FieldName = "FId")]
        public long Id { get; set; }

        #region  用户编号
        /// <summary>
        /// Backing field for UserId, mapped to column FUserId with Size 150; the same pattern of a
        /// private field wrapped by a property repeats for Key and Name.
        /// </summary>
        private string FUserId;
        /// <summary>
        /// 用户编号属性
        /// </summary>
        [OrmValue(FieldName = "FUserId", Size = 150)]
        public string UserId { get { return FUserId; } set { FUserId = value; } }
        #endregion

        #region  记录键
        private string FKey;
        /// <summary>
        /// 记录键
        /// </summary>
        [OrmValue(FieldName = "FKey", Size = 150)]
        public string Key { get { return FKey; } set { FKey = value; } }
        #endregion

        #region  记录名
        private string FName;
        /// <summary>
        /// 记录名
        /// </summary>
        [OrmValue(FieldName = "FName", Size = 150)]
        public string Name { get { return FName; } set { FName = value; } }
        #endregion

        #region  值是否默认
        private bool FIsDefault;
        /// <summary>
        /// 值是否默认
        /// </summary>
        /// <remarks>
        /// 2010-3-18创建属性;
        /// </remarks>
        [OrmValue(FieldName = "FIsDefault")]
        public bool IsDefault { get { return FIsDefault; } set { FIsDefault = value; } }
        #endregion

        #region  配置值索引
        /// <summary>
        /// Mapped to FMaxResultIdx with no Size, like the bool FIsDefault column above.
        /// </summary>
        private int FMaxResultIdx;
        /// <summary>
        /// 最大值的索引
        /// </summary>
        /// <remarks>
        /// 2010-3-18创建属性;
        /// </remarks>
        [OrmValue(FieldName = "FMaxResultIdx")]
        public int MaxResultIdx { get { return FMaxResultIdx; } set { FMaxResultIdx = value; } }
        #endregion

        #region  配置值
        /// <summary>
        /// Holds the condition text; it is marked OrmValueKind.Memo, so unlike the 150-sized string
        /// columns it carries no Size.
        /// </summary>
        private string FWhere;
        /// <summary>
        /// 配置值
        /// </summary>
        /// <remarks>
        /// 2010-3-18创建属性;
        /// </remarks>
        [OrmValue(FieldName = "FWhere", ValueKind = OrmValueKind.Memo)]
        public string Where { get { return FWhere; } set { FWhere = value; } }
        #endregion

    }
}
