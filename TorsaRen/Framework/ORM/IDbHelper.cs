using System.Collections.Generic;
using System.Data;
using TorsaRen.DB;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;

namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// 按实体类型进行数据库操作的帮助器
    /// </summary>
    public interface IDbHelper
    {
        IDbConnProvider DbConnProvider { get; }

        IOrmPlanar<T> GetORM<T>() where T : class, new();

        KeyValuePair<bool, string> Add<T>(T value) where T : class, new();

        KeyValuePair<bool, string> AddForTransaction<T>(T value) where T : class, new();

        KeyValuePair<int, string> Add_List<T>(IList<T> values) where T : class, new();

        KeyValuePair<int, string> Add_List_TryBulkCopy<T>(IList<T> values) where T : class, new();

        KeyValuePair<bool, string> Update<T>(T value, params string[] properties) where T : class, new();

        KeyValuePair<int, string> Update_List<T>(IList<T> values, params string[] properties) where T : class, new();

        bool Delete<T>(T value) where T : class, new();

        int Delete_List<T>(IList<T> values) where T : class, new();

        int Delete_Where<T>(WhereList where) where T : class, new();

        DataTable SQLQuery(string sql, params KeyValue<string, object>[] paraList);

        T Get<T>(object id) where T : class, new();

        T Get_Where<T>(WhereList where, IList<OrderNode> order) where T : class, new();

        T Get_WhereNode<T>(IWhereNode whereNode) where T : class, new();

        int GetCount_WhereNode<T>(IWhereNode whereNode) where T : class, new();

        int GetCount<T>(WhereList where) where T : class, new();

        object GetMax<T>(string propretyName, WhereList where) where T : class, new();

        IList<T> Query<T>(WhereList where) where T : class, new();

        IList<T> Query<T>(WhereList where, IList<OrderNode> order) where T : class, new();

        IList<T> Query_Property<T>(WhereList where, IList<OrderNode> order, params string[] propertis) where T : class, new();

        IList<T> Query_Paging<T>(WhereList where, IList<OrderNode> order, int pageIndex, int pageSize) where T : class, new();

        KeyValuePair<int, string> Update_Where<T>(WhereList where, params KeyValue<string, object>[] propertyNameValueList) where T : class, new();

        IList<T> SQLQuery<T>(string sql, params KeyValue<string, object>[] Paras) where T : class, new();

        void TryCreateTable<T>() where T : class, new();

        void TryDeleteTable<T>() where T : class, new();

        void TryTrunCateTable<T>() where T : class, new();

        void TryCreateField<T>(params string[] propertis) where T : class, new();

        void TryCreateIndex<T>(params string[] propertis) where T : class, new();

        void CloseAllConn<T>() where T : class, new();
    }
}
