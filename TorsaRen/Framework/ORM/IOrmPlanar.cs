/*
 * Declares a per-entity persistence contract for type T. It covers insert, delete, update, lookup,
 * count and query, filtered by a WhereList or a single IWhereNode and ordered by OrderNode lists.
 * It also covers raw SQL execution and maintenance of the backing table, its fields and its
 * indexes. OrmValueKind tags how a property is stored. IStringIndex is the read-only string lookup
 * exposed through Field.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using TorsaRen.Framework.Criterion;
using TorsaRen.DB;
using TorsaRen.Extend;

namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// 最低投入，最大收获ORM
    /// </summary>
    public interface IOrmPlanar<T>
    {
        /// <summary>
        /// The connection provider this mapper works against.
        /// </summary>
        IDbConnProvider DbConnProvider { get; }

        /// <summary>
        /// 表名
        /// </summary>
        string TableName { get;}

        /// <summary>
        /// String-keyed read-only lookup of type IStringIndex, declared at the end of this file.
        /// </summary>
        IStringIndex Field { get; }

        /// <summary>
        /// 添加实体
        /// </summary>
        KeyValuePair<bool, string> Add(T value);

        /// <summary>
        /// Same result shape as Add, but runs as part of a transaction.
        /// </summary>
        KeyValuePair<bool, string> AddForTransaction(T value);

        /// <summary>
        /// Batch insert, returning an int paired with a message rather than Add's bool.
        /// </summary>
        KeyValuePair<int, string> Add_List(IList<T> values);

        /// <summary>
        /// Batch insert through a bulk-copy path, with the same result shape as Add_List.
        /// </summary>
        KeyValuePair<int, string> Add_List_BulkCopy(IList<T> values);

        bool Delete_Id(object id);

        bool Delete(T value);

        int Delete_List(IList<T> values);

        int Delete_Where(WhereList where);

        /// <summary>
        /// The properties array limits which properties are written.
        /// </summary>
        KeyValuePair<bool, string> Update(T value, params string[] properties);


        KeyValuePair<int, string> Update_List(IList<T> values, params string[] properties);


        /// <summary>
        /// Assigns the given property-name and value pairs to matching rows instead of writing
        /// whole entities.
        /// </summary>
        KeyValuePair<int, string> Update_Where(WhereList where, params KeyValue<string, object>[] propertyNameValueList);

        T GetEntity(object id);

        /// <summary>
        /// 执行Where条件语句，无省略字段
        /// </summary>
        T GetEntity_Where(WhereList where, IList<OrderNode> order);

        int GetCount(WhereList where);

        /// <summary>
        /// Takes one condition node in place of a WhereList, as the other WhereNode overloads do.
        /// </summary>
        int GetCount_WhereNode(IWhereNode whereNode);

        T GetEntity_WhereNode(IWhereNode whereNode);


        object GetMax(String propretyName, WhereList where);
      
        IList<T> Query(WhereList where);
        IList<T> Query(WhereList where, IList<OrderNode> order);
        IList<T> Query_WhereNode(IWhereNode whereNode);
     
        /// <summary>
        /// 执行Where条件语句，查询指定字段，其他字段为默认值
        /// </summary>
        IList<T> Query_Property(WhereList where, IList<OrderNode> order, params string[] propertis);
     
        /// <summary>
        /// pageIndex and pageSize select one page of the filtered, ordered result.
        /// </summary>
        IList<T> Query_Paging(WhereList where, IList<OrderNode> order, int pageIndex, int pageSize);

        bool IdIsEmpty(T t);

        /// <summary>
        /// 测试ORM定义的表是否与数据库相一致
        /// </summary>
        bool TestTableExist();
        
        /// <summary>
        /// 执行任何不返回结果集的 SQL 语句。对于 INSERT、UPDATE 或 DELETE 语句，返回值为该命令所影响
        /// 的行数。对于所有其他类型的语句，返回值为 -1。
        /// </summary>
        int ExecuteNonQuery(String sql, IList<KeyValue<string, object>> Paras);

        /// <summary>
        /// 与<code>ExecuteNonQuery</code>的功能一样，只是此方法支持事务
        /// </summary>
        int ExecuteNonQueryForTransaction(String sql, IList<KeyValue<String, Object>> Paras);

        /// <summary>
        /// Params-array overload of the list-based ExecuteNonQuery.
        /// </summary>
        int ExecuteNonQuery(String sql, params KeyValue<string, object>[] Paras);

        /// <summary>
        /// 返回结果集中的第一行第一列，非常适合于聚合函数的运用
        /// </summary>
        Object ExecuteScalar(String sql, IList<KeyValue<string, object>> Paras);

        /// <summary>
        /// 即<code>ExecuteScalar</code>的重载函数，提供不定数目参数
        /// </summary>
        Object ExecuteScalar(String sql, params KeyValue<string, object>[] Paras);

        /// <summary>
        /// Runs caller-supplied SQL and returns the results as T instances.
        /// </summary>
        IList<T> SQLQuery(String sql, params KeyValue<String, Object>[] Paras);

        /// <summary>
        /// 发现T对应的表不存在时，生成之，存在不会被覆盖
        /// </summary>
        /// <param name="sb">若不为null，则不是自动执行属性，而是将执行脚本放到此字符串流中</param>
        void TryCreateTable(StringBuilder sb = null);

        /// <summary>
        /// 发现T对应的表存在时，删除之
        /// </summary>
        void TryDeleteTable();

        /// <summary>
        /// Empties the table behind T.
        /// </summary>
        void TryTrunCateTable();
        /// <summary>
        /// Creates the columns for the named properties.
        /// </summary>
        void TryCreateField(params string[] propertis);

        /// <summary>
        /// 当字段未创建的时候创建索引
        /// </summary>
        void TryCreateIndex(params String[] propertis);

        /// <summary>
        /// 释放连接池
        /// </summary>
        void CloseAllConn();

        

    }


    /// <summary>
    /// 标识属性的类型
    /// </summary>
    public enum OrmValueKind
    {
        /// <summary>
        /// Common is the first member, so a default-initialised OrmValueKind is Common.
        /// </summary>
        Common,
        OnlyDate,
        Money,
        Memo,
        ByteArray,
        InterdictStrAutoCut,//字符串属性，若写入数据库时超长，则抛错，而非自动截取
    }




    /// <summary>
    /// Read-only indexer that maps a string key to a string; Field exposes one.
    /// </summary>
    public interface IStringIndex
    {
        string this[string idx] { get; }
    }
}
