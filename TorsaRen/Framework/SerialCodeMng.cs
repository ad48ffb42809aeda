/*
 * Hands out increasing serial numbers per kind, stored in a serial_code table through an OrmPlanar
 * of EnSerialCode. Each attempt reads the kind's row, then either inserts it at 1 or bumps it with
 * an update that only matches while serial still holds the value just read. A concurrent change
 * makes the attempt return null, and GetSerialCode keeps retrying until it gets a value.
 * ResetSerialCode sets the kind back to 0, so the next call yields 1.
 */
using TorsaRen.Framework.ORM;
using TorsaRen.Framework.Criterion;
using TorsaRen.Extend;
using TorsaRen.DB;

namespace TorsaRen.Framework
{
    /// <summary>
    /// 按类型产生序列号的序列号产生器。
    /// </summary>
    public class SerialCodeMng
	{
        internal OrmPlanar<EnSerialCode> Orm { get; private set; }

        public SerialCodeMng(IDbConnProvider connProvider)
        {
            Orm = new OrmPlanar<EnSerialCode>(connProvider);
            // Table creation is attempted as soon as the manager is built, so queries below have a
            // table to read.
            Orm.TryCreateTable(null);
        }

        /// <summary>
        /// 获取指定类型的下一个序列号
        /// </summary>
        /// <param name="serialKind">序列类型</param>
        /// <returns></returns>
        public string GetSerialCode(string serialKind)
        {
            string result;
            do
            {
                // There is no retry limit; the loop continues as long as an attempt returns null
                // or empty.
                result = TryGetSerialCode(serialKind);
            } while (string.IsNullOrEmpty(result));
            return result;
        }

        private string TryGetSerialCode(string serialKind)
        {
            var whereNode = new WhereNodeString("SerialKind", serialKind);
            var whereNodeParam = new KeyValue<string, object>("SerialKind", serialKind);
            var whereList = new WhereList() { whereNode };
            var list = Orm.Query(whereList);
            if (list.Count == 0)
            {
                string sql = "insert into serial_code(serialkind,serial) values(@SerialKind,1)";
                // A new kind starts at 1, and that value is returned directly.
                if (Orm.ExecuteNonQuery(sql, whereNodeParam) >= 1)
                    return "1";
                else
                    return null;
            }
            else
            {
                var orderModel = list[0];
                // Example: reading serial 7, the update matches only if the row still holds 7; it
                // sets the row to 8 and returns "8". If another caller already moved it on, zero
                // rows change and the null return triggers a retry.
                string sql = "update serial_code set serial=serial+1 where serialkind=@SerialKind and serial=@Serial";
                if (Orm.ExecuteNonQuery(sql, whereNodeParam, new KeyValue<string, object>("Serial", orderModel.Serial)) >= 1)
                    return (orderModel.Serial + 1).ToString();
                else
                    return null;
            }
        }

        /// <summary>
        /// 重置指定类型的序列号。
        /// </summary>
        /// <param name="serialKind"></param>
        public void ResetSerialCode(string serialKind)
        {
            // After the reset, the next GetSerialCode updates 0 to 1 and returns "1".
            Orm.ExecuteNonQuery("update " + Orm.TableName + " set serial=0 where " + Orm.Field["SerialKind"] + "=@SerialKind",
                new KeyValue<string, object>("SerialKind", serialKind));
        }
    }
}
