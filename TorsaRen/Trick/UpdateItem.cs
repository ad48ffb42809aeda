namespace TorsaRen.Trick
{
    /// <summary>
    /// 修改数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class UpdateItem<T>
    {
        /// <summary>
        /// 原数据
        /// </summary>
        public T oldValue
        {
            // Holds the item being replaced; it comes from WillBeRemoved.
            get;
            set;
        }
        /// <summary>
        /// 新数据
        /// </summary>
        public T newValue
        {
            // Holds the replacing item; it comes from WillBeAdd.
            get;
            set;
        }
    }
}
