/*
 * Defines the entity classes that store one solution's data. Each class is mapped by OrmEntity to
 * a table with F-prefixed columns, and by JsonProperty to matching F-prefixed JSON keys. Every
 * class has an AutoId, an indexed SolutionId and cTime/mTime longs, so all rows are grouped by the
 * solution they belong to. Rows refer to each other only through long ids, or through a type-name
 * string paired with an id. Helper getters work out their values again from the stored fields on
 * every read, and every class offers a shallow Clone.
 */
using TorsaRen.Framework.ORM;

namespace Data.RecoveryData
{
    #region

    /// <summary>
    /// One named setting of a solution: Key names it, and a single row can hold both a StringValue
    /// and an Int32Value. BooleanValue is not a stored column. It reads Int32Value == 1 and writes
    /// 1 or 0 back, so an Int32Value of 2 reads as false, and setting BooleanValue overwrites any
    /// integer kept there. It has no JsonProperty, so Newtonsoft writes it under its own name
    /// through BoolConvert, next to FInt32Value. When JSON holding both is read, whichever of the
    /// two is assigned last decides Int32Value.
    /// </summary>
    [global::System.Serializable]
    [OrmEntity(TableName = "TVCSolutionCfg", FieldDefaultPrefix = "F")]
    public class REnVCSolutionCfg : CalnoVia.MINEREX.Model.ISlnEntity
    {
        #region 持久属性

        /// <summary>
        /// 自动编号
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 方案Id
        /// </summary>
        [OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FKey")]
        public string Key { get; set; }

        /// <summary>
        /// 文本值
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FStringValue")]
        public string StringValue { get; set; }

        /// <summary>
        /// 整数值
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FInt32Value")]
        public int Int32Value { get; set; }

        /// <summary>
        /// 布尔值
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [Newtonsoft.Json.JsonConverter(typeof(CalnoVia.MINEREX.Model.BoolConvert))]
        public bool BooleanValue { get { return Int32Value == 1; } set { Int32Value = value ? 1 : 0; } }

        /// <summary>
        /// 设置创建时间
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FcTime")]
        public long cTime { get; set; }

        /// <summary>
        /// 设置修改时间
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FmTime")]
        public long mTime { get; set; }

        #endregion

        #region 辅助属性

        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回属性的目标</returns>
        public REnVCSolutionCfg Clone()
        {
            // MemberwiseClone copies each field shallowly. Every field here is a number or a
            // string, so the copy can be edited without changing the original. The copy has this
            // object's runtime type, so the as cast cannot yield null.
            return this.MemberwiseClone() as REnVCSolutionCfg;
        }

        #endregion
    }

    /// <summary>
    /// A root row that carries only a name, an order key and an optional OutAppId. The Title, Width
    /// and Size values on Name and Sequence set its grid heading, a width of 150 and a size of 40.
    /// Sequence is stored as a string, so any ordering by it compares text: "10" comes before "9"
    /// unless the values are padded. TheTypeText always returns "校区". Newtonsoft writes it as
    /// "TheTypeText" and skips it on read, because it has no setter. ToString formats AutoId with
    /// "N0", so AutoId 1234 and Name "A" give "1,234 A" under a culture that uses commas. A null
    /// Name leaves a trailing space.
    /// </summary>
    [global::System.Serializable]
    [OrmEntity(TableName = "TVCArea", FieldDefaultPrefix = "F")]
    public class REnVCArea : CalnoVia.MINEREX.Model.IRootEntity
    {
        #region 持久属性

        /// <summary>
        /// 自动编号
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 方案Id
        /// </summary>
        [OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 境外Id
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FOutAppId")]
        public string OutAppId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue(Title = "名称", Width = 150, Size = 40)]
        [Newtonsoft.Json.JsonProperty("FName")]
        public string Name { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [OrmValue(Title = "排序号", Size = 40)]
        [Newtonsoft.Json.JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// 获取绑定的类型
        /// </summary>
        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "类型")]
        public string TheTypeText { get { return "校区"; } }

        /// <summary>
        /// 设置创建时间
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FcTime")]
        public long cTime { get; set; }

        /// <summary>
        /// 设置修改时间
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FmTime")]
        public long mTime { get; set; }

        #endregion

        #region 辅助属性
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回属性的目标</returns>
        public REnVCArea Clone()
        {
            // A shallow copy is enough here because every field is a value type or an immutable
            // string; the copy keeps the same AutoId.
            return this.MemberwiseClone() as REnVCArea;
        }

        /// <summary>
        /// 转换为易读性文本
        /// </summary>
        /// <returns>返回相关的易读文本</returns>
        public override string ToString() { return AutoId.ToString("N0") + " " + this.Name; }

        #endregion
    }

    /// <summary>
    /// A teaching place that belongs to a solution and points to its area through AreaId. AreaName
    /// and AreaSequence have JsonProperty but no OrmValue, so they travel in JSON without being
    /// marked as stored columns. TheTypeText picks its label from IsShare: true gives CStr_IsShare
    /// and false gives CStr_IsSpecial. The four strings are const, so assemblies that use them
    /// compile the values in and must be rebuilt if the values change. ToString adds AreaId without
    /// "N0". For AutoId 1234, Name "R1" and AreaId 5678, it gives "1,234 R1 areaId: 5678", so only
    /// the first number gets group separators.
    /// </summary>
    [global::System.Serializable]
    [TorsaRen.Framework.ORM.OrmEntity(TableName = "TVCClassroom", FieldDefaultPrefix = "F")]
    public class REnVCClassroom : CalnoVia.MINEREX.Model.IRootEntity, CalnoVia.MINEREX.Model.IViewEntity
    {
        #region 常量

        /// <summary>
        /// 是否共享 - 共享教学场所
        /// </summary>
        public const string CStr_IsShare = "共享教学场所";
        /// <summary>
        /// 是否共享 - 专用教学场所
        /// </summary>
        public const string CStr_IsSpecial = "专用教学场所";

        /// <summary>
        /// 是否容量约束 - 参考
        /// </summary>
        public const string CStr_Reference = "参考";
        /// <summary>
        /// 是否容量约束 - 约束
        /// </summary>
        public const string CStr_Promise = "约束";

        #endregion

        #region 持久属性

        /// <summary>
        /// 自动编号
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 方案Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 境外Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FOutAppId")]
        public string OutAppId { get; set; }

        /// <summary>
        /// 校区名称
        /// </summary>
        [Newtonsoft.Json.JsonProperty("FAreaName")]
        public string AreaName { get; set; }
        /// <summary>
        /// 校区排序号
        /// </summary>
        [Newtonsoft.Json.JsonProperty("FAreaSequence")]
        public string AreaSequence { get; set; }
        /// <summary>
        /// 校区Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FAreaId")]
        public long AreaId { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Title = "名称", Width = 150, Size = 40)]
        [Newtonsoft.Json.JsonProperty("FName")]
        public string Name { get; set; }

        /// <summary>
        /// 简称
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Title = "简称", Size =40)]
        [Newtonsoft.Json.JsonProperty("FShortName")]
        public string ShortName { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Title = "排序号", Size = 40)]
        [Newtonsoft.Json.JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// 是否共享场地
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FIsShare")]
        [Newtonsoft.Json.JsonConverter(typeof(CalnoVia.MINEREX.Model.BoolConvert))]
        public bool IsShare { get; set; }
        /// <summary>
        /// 获取绑定的类型
        /// </summary>
        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "类型")]
        public string TheTypeText { get { return IsShare ? CStr_IsShare : CStr_IsSpecial; } }
        /// <summary>
        /// 最大共享班级数
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FMaxShareSquadCount")]
        public int MaxShareSquadCount { get; set; }
        /// <summary>
        /// 容量是否仅作参考
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FCountIsReference")]
        [Newtonsoft.Json.JsonConverter(typeof(CalnoVia.MINEREX.Model.BoolConvert))]
        public bool CountIsReference { get; set; }

        /// <summary>
        /// 设置创建时间
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FcTime")]
        public long cTime { get; set; }

        /// <summary>
        /// 设置修改时间
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FmTime")]
        public long mTime { get; set; }
        #endregion

        #region IViewEntity 成员

        /// <summary>
        /// An explicit interface member, so Value is only reachable through an IViewEntity
        /// reference. It returns the classroom itself. That conversion compiles only because one of
        /// the declared interfaces brings in ISlnEntity.
        /// </summary>
        CalnoVia.MINEREX.Model.ISlnEntity CalnoVia.MINEREX.Model.IViewEntity.Value { get { return this; } }

        #endregion

        #region 辅助属性

        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回属性的目标</returns>
        public REnVCClassroom Clone() { return this.MemberwiseClone() as REnVCClassroom; }

        /// <summary>
        /// 转换为易读性文本
        /// </summary>
        /// <returns>返回相关的易读文本</returns>
        public override string ToString() { return AutoId.ToString("N0") + " " + this.Name + " areaId: " + this.AreaId; }
        #endregion
    }

    /// <summary>
    /// A time rule that ties two entities together. Each entity is named by a type-name string plus
    /// an id, and all four of those columns are indexed along with Kind. Kind is a plain int here,
    /// unlike the enum Kind in the single-entity rule. RuleValue is marked InterdictNull. Time
    /// wraps TimeValue in a new VcTime on every read. Entity1 and Entity2 build a fresh EntityIdf
    /// each time, and both copy this row's SolutionId, so changing the returned value does not
    /// write back to the row. Unlike the classroom, this class carries no Serializable attribute.
    /// </summary>
    [TorsaRen.Framework.ORM.OrmEntity(TableName = "TVCEntityCombTimeAbsRule", FieldDefaultPrefix = "F")]
    public class REnVCEntityCombTimeAbsRule : CalnoVia.MINEREX.Model.ISlnEntity
    {
        #region 持久属性

        /// <summary>
        /// 自动编号
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 方案Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 规则类型
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FKind")]
        public int Kind { get; set; }

        /// <summary>
        /// 关联实体类型Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FEntity1TypeName")]
        public string Entity1TypeName { get; set; }

        /// <summary>
        /// 关联实体Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FEntity1Id")]
        public long Entity1Id { get; set; }
        /// <summary>
        /// 关联实体类型Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FEntity2TypeName")]
        public string Entity2TypeName { get; set; }

        /// <summary>
        /// 关联实体Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FEntity2Id")]
        public long Entity2Id { get; set; }

        /// <summary>
        /// 时间值
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FTimeValue")]
        public int TimeValue { get; set; }
        /// <summary>
        /// 规则编码
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(InterdictNull = true)]
        [Newtonsoft.Json.JsonProperty("FRuleValue")]
        public CalnoVia.MINEREX.Model.AbsRule RuleValue { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FRemark")]
        public string Remark { get; set; }

        /// <summary>
        /// 设置创建时间
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FcTime")]
        public long cTime { get; set; }

        /// <summary>
        /// 设置修改时间
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FmTime")]
        public long mTime { get; set; }
        #endregion

        #region 辅助属性

        /// <summary>
        /// 获取时间
        /// </summary>
        public CalnoVia.MINEREX.Model.VcTime Time { get { return new CalnoVia.MINEREX.Model.VcTime(TimeValue); } }
        /// <summary>
        /// 获取实体1
        /// </summary>
        public CalnoVia.MINEREX.Model.EntityIdf Entity1 { get { return new CalnoVia.MINEREX.Model.EntityIdf() { SolutionId = this.SolutionId, EntityTypeName = this.Entity1TypeName, EntityId = this.Entity1Id }; } }
        /// <summary>
        /// 获取实体2
        /// </summary>
        public CalnoVia.MINEREX.Model.EntityIdf Entity2 { get { return new CalnoVia.MINEREX.Model.EntityIdf() { SolutionId = this.SolutionId, EntityTypeName = this.Entity2TypeName, EntityId = this.Entity2Id }; } }

        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回属性的目标</returns>
        public REnVCEntityCombTimeAbsRule Clone() { return this.MemberwiseClone() as REnVCEntityCombTimeAbsRule; }
        #endregion
    }

    /// <summary>
    /// Marks a single entity, named by EntityTypeName and EntityId within a solution, as locked.
    /// The row has no state beyond that identity and its timestamps. The EntityIdf getter builds a
    /// new descriptor from the three identity fields on each read, so code that compares locks with
    /// other rows gets the same shape as the From, To, Entity1 and Entity2 getters elsewhere in
    /// this file. The matching of a lock row to a live entity depends on EntityTypeName being
    /// spelled exactly as the other rows spell it.
    /// </summary>
    [TorsaRen.Framework.ORM.OrmEntity(TableName = "TVCEntityLock", FieldDefaultPrefix = "F")]
    public class REnVCEntityLock : CalnoVia.MINEREX.Model.ISlnEntity
    {
        #region 持久属性

        /// <summary>
        /// 自动编号
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 方案Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 锁实体类型
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FEntityTypeName")]
        public string EntityTypeName { get; set; }

        /// <summary>
        /// 实体Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FEntityId")]
        public long EntityId { get; set; }

        /// <summary>
        /// 设置创建时间
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FcTime")]
        public long cTime { get; set; }

        /// <summary>
        /// 设置修改时间
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FmTime")]
        public long mTime { get; set; }
        #endregion

        #region 辅助属性

        /// <summary>
        /// 获取锁定实体描述
        /// </summary>
        public CalnoVia.MINEREX.Model.EntityIdf EntityIdf { get { return new CalnoVia.MINEREX.Model.EntityIdf() { EntityTypeName = this.EntityTypeName, EntityId = this.EntityId, SolutionId = this.SolutionId }; } }

        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回属性的目标</returns>
        public REnVCEntityLock Clone() { return this.MemberwiseClone() as REnVCEntityLock; }

        #endregion
    }

    /// <summary>
    /// A directed link of the given Kind from one entity to another. Each end is stored as a
    /// type-name string plus an id, and every identity column is indexed. From and To are not
    /// stored. They rebuild an EntityIdf from the From* or To* fields each time and take this row's
    /// SolutionId, so both ends always report the same solution. Swapping the From and To fields
    /// reverses the direction of the link, not just its display.
    /// </summary>
    [TorsaRen.Framework.ORM.OrmEntity(TableName = "TVCEntityRelation", FieldDefaultPrefix = "F")]
    public class REnVCEntityRelation : CalnoVia.MINEREX.Model.ISlnEntity
    {
        #region 持久属性

        /// <summary>
        /// 自动编号
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 方案Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 关系类别
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FKind")]
        public CalnoVia.MINEREX.Model.EntityRelationKind Kind { get; set; }

        /// <summary>
        /// 来实体类型
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FFromEntityTypeName")]
        public string FromEntityTypeName { get; set; }

        /// <summary>
        /// 来实体Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FFromEntityId")]
        public long FromEntityId { get; set; }

        /// <summary>
        /// 目标实体类型
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FToEntityTypeName")]
        public string ToEntityTypeName { get; set; }

        /// <summary>
        /// 目标实体Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FToEntityId")]
        public long ToEntityId { get; set; }

        /// <summary>
        /// 设置创建时间
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FcTime")]
        public long cTime { get; set; }

        /// <summary>
        /// 设置修改时间
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FmTime")]
        public long mTime { get; set; }
        #endregion

        #region 辅助属性

        /// <summary>
        /// 主要来的实体
        /// </summary>
        public CalnoVia.MINEREX.Model.EntityIdf From { get { return new CalnoVia.MINEREX.Model.EntityIdf() { SolutionId = this.SolutionId, EntityTypeName = this.FromEntityTypeName, EntityId = this.FromEntityId }; } }
        /// <summary>
        /// 主要去的实体
        /// </summary>
        public CalnoVia.MINEREX.Model.EntityIdf To { get { return new CalnoVia.MINEREX.Model.EntityIdf() { SolutionId = this.SolutionId, EntityTypeName = this.ToEntityTypeName, EntityId = this.ToEntityId }; } }

        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回属性的目标</returns>
        public REnVCEntityRelation Clone() { return this.MemberwiseClone() as REnVCEntityRelation; }

        #endregion
    }

    /// <summary>
    /// A time rule for one entity: Kind picks the kind of time cell, and TimeValue and RuleValue
    /// give the time and the rule. EntityTypeName, EntityId and RuleValue are all marked
    /// InterdictNull. Time sits among the stored properties but has no OrmValue or JsonProperty. It
    /// rebuilds a VcTime from TimeValue on each read, so changing TimeValue changes the next Time
    /// returned. Unlike the two-entity rule, this class has no getter that returns its entity as an
    /// EntityIdf.
    /// </summary>
    [TorsaRen.Framework.ORM.OrmEntity(TableName = "TVCEntityTimeAbsRule", FieldDefaultPrefix = "F")]
    public class REnVCEntityTimeAbsRule : CalnoVia.MINEREX.Model.ISlnEntity
    {
        #region 持久属性

        /// <summary>
        /// 自动编号
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 方案Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 规则类型
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FKind")]
        public CalnoVia.MINEREX.Model.EntityTimeCellKind Kind { get; set; }

        /// <summary>
        /// 关联实体类型Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true, InterdictNull = true)]
        [Newtonsoft.Json.JsonProperty("FEntityTypeName")]
        public string EntityTypeName { get; set; }

        /// <summary>
        /// 关联实体Id
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(Index = true, InterdictNull = true)]
        [Newtonsoft.Json.JsonProperty("FEntityId")]
        public long EntityId { get; set; }

        /// <summary>
        /// 时间值
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FTimeValue")]
        public int TimeValue { get; set; }
        /// <summary>
        /// 规则编码
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue(InterdictNull = true)]
        [Newtonsoft.Json.JsonProperty("FRuleValue")]
        public CalnoVia.MINEREX.Model.AbsRule RuleValue { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FRemark")]
        public string Remark { get; set; }

        /// <summary>
        /// 获取时间
        /// </summary>
        public CalnoVia.MINEREX.Model.VcTime Time { get { return new CalnoVia.MINEREX.Model.VcTime(TimeValue); } }

        /// <summary>
        /// 设置创建时间
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FcTime")]
        public long cTime { get; set; }

        /// <summary>
        /// 设置修改时间
        /// </summary>
        [TorsaRen.Framework.ORM.OrmValue]
        [Newtonsoft.Json.JsonProperty("FmTime")]
        public long mTime { get; set; }
        #endregion

        #region 辅助属性

        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回属性的目标</returns>
        public REnVCEntityTimeAbsRule Clone() { return this.MemberwiseClone() as REnVCEntityTimeAbsRule; }

        #endregion
    }

    /// <summary>
    /// A root row for a grade. Unlike the area and the classroom, its Name column is marked Index =
    /// true as well as carrying a grid title, a width of 150 and a size of 40. TheTypeText always
    /// returns "年级专业". ToString gives AutoId in "N0" form followed by the name, for example "1,234
    /// G1" under a culture that uses commas.
    /// </summary>
    [global::System.Serializable]
    [OrmEntity(TableName = "TVCGrade", FieldDefaultPrefix = "F")]
    public class REnVCGrade : CalnoVia.MINEREX.Model.IRootEntity, CalnoVia.MINEREX.Model.IViewEntity
    {
        #region 持久属性

        /// <summary>
        /// 自动编号
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 方案Id
        /// </summary>
        [OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 境外Id
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FOutAppId")]
        public string OutAppId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue(Title = "名称", Index = true, Width = 150, Size = 40)]
        [Newtonsoft.Json.JsonProperty("FName")]
        public string Name { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [OrmValue(Title = "排序号", Size = 40)]
        [Newtonsoft.Json.JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// 获取绑定的类型
        /// </summary>
        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "类型")]
        public string TheTypeText { get { return "年级专业"; } }

        /// <summary>
        /// 设置创建时间
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FcTime")]
        public long cTime { get; set; }

        /// <summary>
        /// 设置修改时间
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FmTime")]
        public long mTime { get; set; }
        #endregion

        #region IViewEntity 成员
        /// <summary>
        /// Same pattern as the classroom: reachable only through an IViewEntity reference, and it
        /// returns this row itself as an ISlnEntity.
        /// </summary>
        CalnoVia.MINEREX.Model.ISlnEntity CalnoVia.MINEREX.Model.IViewEntity.Value { get { return this; } }
        #endregion

        #region 辅助属性

        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回属性的目标</returns>
        public REnVCGrade Clone() { return this.MemberwiseClone() as REnVCGrade; }

        /// <summary>
        /// 转换为易读性文本
        /// </summary>
        /// <returns>返回相关的易读文本</returns>
        public override string ToString() { return AutoId.ToString("N0") + " " + this.Name; }
        #endregion
    }

    /// <summary>
    /// Ties a grade to a subject and a lesson category, with lesson counts. LessonCategoryId is an
    /// OrmJoinKey to EnVCLessonCategory. LessonCategoryName names that key by the string
    /// "LessonCategoryId" and takes the joined entity's "Name". Renaming either property therefore
    /// needs the strings changed too, because the compiler does not check them. IsOutOfSync uses
    /// the BoolConverts converter, not the BoolConvert used by the other flags, so changes to one
    /// converter do not reach it. GroupForBalance is a string column of size 40.
    /// </summary>
    [global::System.Serializable]
    [OrmEntity(TableName = "TVCGradeLesson", FieldDefaultPrefix = "F")]
    public class REnVCGradeLesson : CalnoVia.MINEREX.Model.ISlnEntity
    {
        #region 持久属性

        /// <summary>
        /// 自动编号
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 方案Id
        /// </summary>
        [OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 课务类型Id
        /// </summary>
        [OrmJoinKey(JoinToEntity = typeof(CalnoVia.MINEREX.Model.EnVCLessonCategory))]
        [Newtonsoft.Json.JsonProperty("FLessonCategoryId")]
        public long LessonCategoryId { get; set; }

        /// <summary>
        /// 课务类型名称
        /// </summary>
        [OrmJoinValue(JoinKeyPropertyName = "LessonCategoryId", JoinToPropertyName = "Name")]
        [Newtonsoft.Json.JsonProperty("FLessonCategoryName")]
        public string LessonCategoryName { get; set; }

        /// <summary>
        /// 年级Id
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FGradeId")]
        public long GradeId { get; set; }

        /// <summary>
        /// 科目Id
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FSubjectId")]
        public long SubjectId { get; set; }

        /// <summary>
        /// 是否时间混排在一起
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FIsOutOfSync")]
        [Newtonsoft.Json.JsonConverter(typeof(CalnoVia.MINEREX.Model.BoolConverts))]
        public bool IsOutOfSync { get; set; }

        /// <summary>
        /// 课时数
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FLessonActCount")]
        public int LessonActCount { get; set; }

        /// <summary>
        /// 连堂课时数
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FDblLessonActCount")]
        public int DblLessonActCount { get; set; }

        /// <summary>
        /// 均衡组
        /// </summary>
        [OrmValue(Size = 40)]
        [Newtonsoft.Json.JsonProperty("FGroupForBalance")]
        public string GroupForBalance { get; set; }

        /// <summary>
        /// 设置创建时间
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FcTime")]
        public long cTime { get; set; }

        /// <summary>
        /// 设置修改时间
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FmTime")]
        public long mTime { get; set; }
        #endregion

        #region 辅助属性

        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回属性的目标</returns>
        public REnVCGradeLesson Clone() { return this.MemberwiseClone() as REnVCGradeLesson; }

        #endregion
    }

    /// <summary>
    /// A rule that links two grade-lesson rows by their ids, with IsSequence and IsNear flags and a
    /// RuleResponse. OutAppId always returns null. It has no OrmValue and no setter, so Newtonsoft
    /// writes "FOutAppId": null and ignores any value in JSON on read. Remark carries a grid title
    /// and a size of 50. TheTypeText always returns "课务序列". GradeLesson1Id and GradeLesson2Id are
    /// two separate columns, so swapping them gives a different row.
    /// </summary>
    [global::System.Serializable]
    [OrmEntity(TableName = "TVCGroupOfLsnSeries", FieldDefaultPrefix = "F")]
    public class REnVCGroupOfLsnSeries : CalnoVia.MINEREX.Model.IRootEntity
    {
        #region 持久属性

        /// <summary>
        /// 自动编号
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        /// <summary>
        /// 方案Id
        /// </summary>
        [OrmValue(Index = true)]
        [Newtonsoft.Json.JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }

        /// <summary>
        /// 线下Id
        /// </summary>
        [Newtonsoft.Json.JsonProperty("FOutAppId")]
        public string OutAppId { get { return null; } }
        /// <summary>
        /// 名称
        /// </summary>
        [OrmValue(Title = "名称", Width = 150, Size = 40)]
        [Newtonsoft.Json.JsonProperty("FName")]
        public string Name { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        [OrmValue(Title = "排序号", Size = 40)]
        [Newtonsoft.Json.JsonProperty("FSequence")]
        public string Sequence { get; set; }

        /// <summary>
        /// 获取绑定的类型
        /// </summary>
        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "类型")]
        public string TheTypeText { get { return "课务序列"; } }

        /// <summary>
        /// 年级课务1Id
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FGradeLesson1Id")]
        public long GradeLesson1Id { get; set; }
        /// <summary>
        /// 年级课务2Id
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FGradeLesson2Id")]
        public long GradeLesson2Id { get; set; }
        /// <summary>
        /// 是否序列
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FIsSequence")]
        [Newtonsoft.Json.JsonConverter(typeof(CalnoVia.MINEREX.Model.BoolConvert))]
        public bool IsSequence { get; set; }
        /// <summary>
        /// 是否相邻
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FIsNear")]
        [Newtonsoft.Json.JsonConverter(typeof(CalnoVia.MINEREX.Model.BoolConvert))]
        public bool IsNear { get; set; }

        /// <summary>
        /// 应对策略
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FResponse")]
        public CalnoVia.MINEREX.Model.RuleResponse Response { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [OrmValue(Title = "备注", Size = 50)]
        [Newtonsoft.Json.JsonProperty("FRemark")]
        public string Remark { get; set; }

        /// <summary>
        /// 设置创建时间
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FcTime")]
        public long cTime { get; set; }

        /// <summary>
        /// 设置修改时间
        /// </summary>
        [OrmValue]
        [Newtonsoft.Json.JsonProperty("FmTime")]
        public long mTime { get; set; }
        #endregion

        #region 辅助属性
        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <returns>返回属性的目标</returns>
        public REnVCGroupOfLsnSeries Clone() { return this.MemberwiseClone() as REnVCGroupOfLsnSeries; }

        #endregion
    }

    #endregion
}
