namespace TorsaRen.DB
{
    /// <summary>
    /// 数据库类型（顺序与ExSql中各数组的下标一致）
    /// </summary>
    public enum DbKind
    {
        MicrosoftAccess,
        MicrosoftSqlServer,
        Oracle,
        Unknow,
        MySQL,
    }
}
