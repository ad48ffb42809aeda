namespace CalnoVia.MINEREX.Model
{
    /// <summary>
    /// 实体物理关系类型，不可更改现有解析以及新增类型
    /// </summary>
    public enum EntityRelationKind
    {
        /// <summary>
        /// "无效"
        /// </summary>
        [EnumExtension(0)]
        Invalid = 0,
        /// <summary>
        /// 班主任教师
        /// </summary>
        [EnumExtension(1)]
        SquadManger = 1,
        /// <summary>
        /// 班级教室
        /// </summary>
        [EnumExtension(2)]
        ClassroomManger = 2,
        /// <summary>
        /// The stored numbers must not change, as the type's summary requires. Existing records are
        /// read back by these values, and each EnumExtension number matches its enum value.
        /// </summary>
        [EnumExtension(3)]
        ResourceManger = 3,
        [EnumExtension(4)]
        AreaLsn = 4,
        /// <summary>
        /// 班级教师
        /// </summary>
        [EnumExtension(5)]
        GroupMember = 5
    }
}
