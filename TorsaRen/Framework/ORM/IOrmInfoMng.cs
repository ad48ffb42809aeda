using System;
using System.Collections.Generic;

namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// 实体映射信息管理
    /// </summary>
    public interface IOrmInfoMng
    {
        /// <summary>
        /// 实体类型
        /// </summary>
        Type EntityType { get; }

        /// <summary>
        /// 实体标记
        /// </summary>
        OrmEntityAttribute EntityAttribute { get; }

        /// <summary>
        /// 表别名
        /// </summary>
        string TableAlias { get; }

        /// <summary>
        /// 主键映射信息
        /// </summary>
        OrmPKInfoAndPropertyMap PKOrmInfo { get; }

        /// <summary>
        /// 非主键属性映射信息
        /// </summary>
        IList<OrmInfoAndPropertyMap> PropertyOrmInfoList { get; }

        OrmInfoAndPropertyMap GetOrmInfoFormFieldName(string fieldName);

        OrmInfoAndPropertyMap GetOrmInfoFormPropertyName(string propertyName);
    }
}
