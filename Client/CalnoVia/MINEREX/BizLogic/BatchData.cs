/*
 * Collects objects for batch operations in a static dictionary keyed by string, held separately
 * for each element type; each entry pairs a table name with its list.
 */
using System.Collections.Generic;
using TorsaRen.Framework.Criterion;


namespace CalnoVia.MINEREX.BizLogic
{
   public class BatchData<T> where T:class,new()
    {
       //批量操作数据总集合
       public static Dictionary<string, BullckData<T>> batchDict = new Dictionary<string, BullckData<T>>();
       /// <summary>
       /// Appends only when the key exists and its entry is non-null; otherwise obj is silently
       /// dropped.
       /// </summary>
       public static void AddDict(string key,T obj)
       {
           if(BatchData<T>.batchDict.ContainsKey(key))
           {
              BullckData<T> b= BatchData<T>.batchDict[key];
              if (b != null)
              {
                  b.List.Add(obj); 
              }
           }
       }

    }

   public class BullckData<T> where T:class,new()
    {
       /// <summary>
       /// 表名
       /// </summary>
       public string TabeleName;

       /// <summary>
       /// 批量操作数据集合
       /// </summary>
       public List<T> List;
    }
}
