namespace TorsaRen.Extend.ControlEx
{
    /// <summary>
    /// CollectionStrItems 的拥有者，列表变化前收到通知
    /// </summary>
    public interface IItemsParentStr
    {
        void ItemClear();

        void ItemInsert(int index, object value);

        void ItemRemove(int index, object value);

        void ItemSet(int index, object oldValue, object newValue);
    }

    /// <summary>
    /// CollectionIntItems 的拥有者，列表变化前收到通知
    /// </summary>
    public interface IItemsParentInt
    {
        void ItemClear();

        void ItemInsert(int index, object value);

        void ItemRemove(int index, object value);

        void ItemSet(int index, object oldValue, object newValue);
    }
}
