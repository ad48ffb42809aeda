/*
 * Keeps a size-capped list that drops its oldest items. Add puts new items at the end, or at the
 * front when Desc is true. It then reapplies Capacity, which trims items from the opposite end.
 */
using System.Collections.Generic;
using System.Web;

namespace TorsaRen.Extend
{
    /// <summary>
    /// 锚定队列
    /// </summary>
    public class AnchorQueue<T> : List<T>
    {
        bool _desc;
        int _capacity;
        /// <summary>
        /// 队列编写方式
        /// </summary>
        public bool Desc { get { return _desc; } set { _desc = value; } }

        /// <summary>
        /// 队列最大容量
        /// </summary>
        public new int Capacity
        {
            get { return _capacity; }
            set
            {
                // Values outside 0 to 999 are ignored, and the previous limit stays in place.
                if (value >= 0 && value < 1000)
                {
                    _capacity = value;

                    // Trimming runs before base.Capacity is set, so Count never exceeds the new
                    // capacity. For example, with a limit of 3 and Desc false, the list 1,2,3,4
                    // loses the 1.
                    while (Count > _capacity)
                        if (Desc)
                            RemoveAt(Count - 1);
                        else
                            RemoveAt(0);

                    base.Capacity = value;
                }
            }
        }

        /// <summary>
        /// 锚定队列
        /// </summary>
        public AnchorQueue()
            : this(10, false)
        {
        }

        /// <summary>
        /// 锚定队列
        /// </summary>
        public AnchorQueue(int capacity, bool desc)
            : base()
        {
            Desc = desc;
            Capacity = capacity;
        }

        public new void Add(T t)
        {
            if (Desc)
                base.Insert(0, t);
            else
                base.Add(t);

            Capacity = Capacity;    //防止超出队列容量最大值
        }

        public new void AddRange(IEnumerable<T> collection)
        {
            // In Desc mode each item is inserted at the front, so the collection's last item ends
            // up first.
            foreach (T t in collection)
                Add(t);

            Capacity = Capacity;    //防止超出队列容量最大值
        }
    }
}
