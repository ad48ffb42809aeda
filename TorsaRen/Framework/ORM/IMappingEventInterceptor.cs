namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// 实体实现此接口时，ORM在保存(新增、更新)前调用BeforeSave，在读出每个实体后调用AfterLoad
    /// </summary>
    public interface IMappingEventInterceptor
    {
        void BeforeSave();

        void AfterLoad();
    }
}
