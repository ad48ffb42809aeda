/*
 * Builds the ORM mapping of one entity class by reflection: its table name, the key property (at
 * most one is allowed), its value and join properties, lookups by property name and by upper-cased
 * field name, and its join tree. The constructor runs every step in a fixed order, and each step
 * relies on the state left by the steps before it. For each join key that has join values, a
 * nested manager is built for the joined entity under its own table alias. Each join value is then
 * resolved to the map that finally supplies its data, following chains of joins across entities.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// 实体映射信息管理
    /// </summary>
    public class OrmInfoMngImpl : IOrmInfoMng
    {
        #region 字段定义

        /// <summary>
        /// 主键字段名(大写)
        /// </summary>
        protected string PKFieldName;

        /// <summary>
        /// 属性名到映射信息
        /// </summary>
        public IDictionary<string, OrmInfoAndPropertyMap> PropertyName2OrmInfo;

        /// <summary>
        /// 字段名(大写)到映射信息
        /// </summary>
        public IDictionary<string, OrmInfoAndPropertyMap> FieldName2OrmInfo;

        /// <summary>
        /// Entity types whose managers are being built on this thread, outermost first
        /// </summary>
        [ThreadStatic]
        private static List<Type> buildingTypes;
        #endregion

        #region 属性定义

        /// <summary>
        /// 实体类型
        /// </summary>
        public Type EntityType
        {
            get;
            private set;
        }

        /// <summary>
        /// 实体标记
        /// </summary>
        public OrmEntityAttribute EntityAttribute
        {
            get;
            private set;
        }

        /// <summary>
        /// 表别名
        /// </summary>
        public string TableAlias
        {
            get;
            private set;
        }

        /// <summary>
        /// 主键映射信息
        /// </summary>
        public OrmPKInfoAndPropertyMap PKOrmInfo
        {
            get;
            private set;
        }

        /// <summary>
        /// 非主键属性映射信息
        /// </summary>
        public IList<OrmInfoAndPropertyMap> PropertyOrmInfoList
        {
            get;
            private set;
        }
        #endregion

        #region 构造

        /// <summary>
        /// Takes the table name from the entity's attribute, or else from the type name.
        /// </summary>
        public OrmInfoMngImpl(Type entityType)
            : this(entityType, null, null)
        {
        }

        /// <summary>
        /// A non-empty tableName, after SafeTrim, overrides the table name from the attribute or
        /// the type name.
        /// </summary>
        public OrmInfoMngImpl(Type entityType, string tableName)
            : this(entityType, tableName, null)
        {
        }

        /// <summary>
        /// BuildTree also calls this to build managers for joined entities, each with its own alias
        /// such as "a0".
        /// </summary>
        private OrmInfoMngImpl(Type entityType, string tableName, string tableAlias)
        {
            // A null or empty alias becomes "a", so that every column and join can be qualified
            // with TableAlias.
            if (string.IsNullOrEmpty(tableAlias))
                TableAlias = "a";
            else
                TableAlias = tableAlias;
            EntityType = entityType;
            // Checked before any loading step, since every step reads EntityType.
            if (entityType == null)
                throw new Exception("");
            // Must run first, because LoadPropertyOrmInfo reads FieldDefaultPrefix and
            // PickupPKOrmInfo reads TableName.
            LoadEntityAttribute(tableName);
            LoadPropertyOrmInfo();
            // Takes the key out of PropertyOrmInfoList, so the checks, dictionaries and flags that
            // follow see only non-key maps and handle the key apart.
            PickupPKOrmInfo();
            CheckPKOrmInfo();
            CheckPropertyOrmInfo();
            // Needs the join names already trimmed by CheckPropertyOrmInfo; LinkJoinDict then
            // resolves join keys through these dictionaries.
            LoadOrmInfoDict();
            SetByReadWrite();
            CheckTitle();
            LinkJoinDict();
            // Runs last because it needs each join value's Parent, which LinkJoinDict sets.
            BuildTree();
        }
        #endregion

        /// <summary>
        /// Names the entity and property in exception messages.
        /// </summary>
        private string GetPropertyFullName(OrmInfoAndPropertyMap ormInfo)
        {
            return EntityType.Name + "" + ormInfo.PropertyInfo.Name;
        }

        private void LoadEntityAttribute(string tableName)
        {
            EntityAttribute = GetOrmEntityAttribute(EntityType);
            if (EntityAttribute == null)
                EntityAttribute = new OrmEntityAttribute() { TableName = EntityType.Name, Description = EntityType.Name };
            EntityAttribute.TableName = TorsaRen.Extend.ExString.SafeTrim(EntityAttribute.TableName);
            EntityAttribute.FieldDefaultPrefix = TorsaRen.Extend.ExString.SafeTrim(EntityAttribute.FieldDefaultPrefix);
            tableName = TorsaRen.Extend.ExString.SafeTrim(tableName);
            // Precedence is the tableName argument, then the attribute's TableName, then the type
            // name: attribute "T_ORDER" with a null argument gives "T_ORDER", and an argument
            // "ORDER_HIS" gives "ORDER_HIS".
            if (string.IsNullOrEmpty(EntityAttribute.TableName))
                EntityAttribute.TableName = EntityType.Name;
            if (!string.IsNullOrEmpty(tableName))
                EntityAttribute.TableName = tableName;
        }

        private OrmEntityAttribute GetOrmEntityAttribute(Type entityType)
        {
            // Ends the walk at object with null, after which LoadEntityAttribute creates a default
            // attribute named after the type.
            if (entityType == typeof(object))
                return null;
            foreach (Attribute attribute in EntityType.GetCustomAttributes(true))
            {
                if (attribute is OrmEntityAttribute)
                    return (attribute as OrmEntityAttribute).Clone();
            }
            return GetOrmEntityAttribute(entityType.BaseType);
        }

        protected virtual OrmPropertyAttribute GetOrmProperty(PropertyInfo propertyInfo)
        {
            // A key marked as a value too stays the key, in whatever order the attributes come.
            foreach (Attribute attribute in propertyInfo.GetCustomAttributes(typeof(OrmPKAttribute), true))
                return attribute as OrmPropertyAttribute;
            // Otherwise the first OrmPropertyAttribute found is used; a property that has none is
            // not mapped.
            foreach (Attribute attribute in propertyInfo.GetCustomAttributes(true))
            {
                if (attribute is OrmPropertyAttribute)
                    return attribute as OrmPropertyAttribute;
            }
            return null;
        }

        private void LoadPropertyOrmInfo()
        {
            PropertyOrmInfoList = new List<OrmInfoAndPropertyMap>();
            // GetProperties() returns only public properties, so non-public ones are never mapped.
            foreach (PropertyInfo propertyInfo in EntityType.GetProperties())
            {
                OrmPropertyAttribute ormProperty = GetOrmProperty(propertyInfo);
                if (ormProperty == null)
                    continue;

                OrmInfoAndPropertyMap ormInfo;
                if (ormProperty is OrmPKAttribute)
                {
                    ormInfo = new OrmPKInfoAndPropertyMap();
                    (ormInfo as OrmPKInfoAndPropertyMap).PkAttribute = ormProperty as OrmPKAttribute;
                }
                else if (ormProperty is OrmValueAttribute)
                {
                    ormInfo = new OrmValueInfoAndPropertyMap();
                    (ormInfo as OrmValueInfoAndPropertyMap).ValueAttribute = ormProperty as OrmValueAttribute;
                    ormInfo.InterdictNull = (ormInfo as OrmValueInfoAndPropertyMap).ValueAttribute.InterdictNull;
                }
                else if (ormProperty is OrmJoinKeyAttribute)
                {
                    ormInfo = new OrmJoinKeyInfoAndPropertyMap();
                    (ormInfo as OrmJoinKeyInfoAndPropertyMap).JoinFKAttribute = ormProperty as OrmJoinKeyAttribute;
                    ormInfo.InterdictNull = (ormInfo as OrmJoinKeyInfoAndPropertyMap).JoinFKAttribute.InterdictNull;
                }
                else if (ormProperty is OrmJoinValueAttribute)
                {
                    ormInfo = new OrmJoinValueInfoAndPropertyMap();
                    (ormInfo as OrmJoinValueInfoAndPropertyMap).JoinPropertyAttribute = ormProperty as OrmJoinValueAttribute;
                }
                else
                {
                    // An OrmPropertyAttribute subclass other than the four handled kinds stops the
                    // build.
                    throw new Exception(EntityType.Name + "" + propertyInfo.Name + "" + ormProperty.GetType().Name);
                }

                ormInfo.PropertyInfo = propertyInfo;
                ormInfo.OrmAttribute = ormProperty;
                ormInfo.OrmAttribute.FieldName = TorsaRen.Extend.ExString.SafeTrim(ormInfo.OrmAttribute.FieldName);
                // An unnamed field defaults to FieldDefaultPrefix plus the property name; for
                // example, prefix "F_" and property "Price" give field "F_Price". The attribute
                // itself is changed, so later steps and lookups see the final name.
                if (string.IsNullOrEmpty(ormInfo.OrmAttribute.FieldName))
                    ormInfo.OrmAttribute.FieldName = EntityAttribute.FieldDefaultPrefix + ormInfo.PropertyInfo.Name;
                ormInfo.Owner = this;
                PropertyOrmInfoList.Add(ormInfo);
            }

            // When no property carries an ORM attribute, every public property is mapped as a
            // common value column named after the property, and the entity has no key.
            if (PropertyOrmInfoList.Count == 0)
            {
                foreach (PropertyInfo propertyInfo in EntityType.GetProperties())
                {
                    OrmValueInfoAndPropertyMap valueInfo = new OrmValueInfoAndPropertyMap() { PropertyInfo = propertyInfo };
                    valueInfo.ValueAttribute = new OrmValueAttribute() { FieldName = propertyInfo.Name, ValueKind = OrmValueKind.Common };
                    valueInfo.OrmAttribute = valueInfo.ValueAttribute;
                    PropertyOrmInfoList.Add(valueInfo);
                }
            }
        }

        /// <summary>
        /// A quote in a title or description would end the N'...' literal in which OrmPlanar writes
        /// them into the SQL Server table comments, so it is refused.
        /// </summary>
        private void CheckTitle()
        {
            // Runs after PickupPKOrmInfo, so the key's title is checked apart from
            // PropertyOrmInfoList.
            if (EntityAttribute == null)
                return;
            if (!string.IsNullOrEmpty(EntityAttribute.Description) && EntityAttribute.Description.IndexOf("'") >= 0)
                throw new Exception("" + EntityType.Name);
            if (PKOrmInfo != null && !string.IsNullOrEmpty(PKOrmInfo.OrmAttribute.Title) && PKOrmInfo.OrmAttribute.Title.IndexOf("'") >= 0)
                throw new Exception("" + EntityType.Name + "" + PKOrmInfo.PropertyInfo.Name);
            foreach (OrmInfoAndPropertyMap ormInfo in PropertyOrmInfoList)
            {
                if (!string.IsNullOrEmpty(ormInfo.OrmAttribute.Title) && ormInfo.OrmAttribute.Title.IndexOf("'") >= 0)
                    throw new Exception("" + EntityType.Name + "" + ormInfo.PropertyInfo.Name);
            }
        }

        private void PickupPKOrmInfo()
        {
            // Walks backwards so that RemoveAt does not shift items not yet visited.
            for (int i = PropertyOrmInfoList.Count - 1; i >= 0; i--)
            {
                if (PropertyOrmInfoList[i] is OrmPKInfoAndPropertyMap)
                {
                    // A second key property is rejected.
                    if (PKOrmInfo != null)
                        throw new Exception("" + EntityType.Name + "" + PKOrmInfo.PropertyInfo.Name + "" + PropertyOrmInfoList[i].PropertyInfo.Name);
                    PKOrmInfo = PropertyOrmInfoList[i] as OrmPKInfoAndPropertyMap;
                    PropertyOrmInfoList.RemoveAt(i);
                }
            }
            if (PKOrmInfo != null)
            {
                // Upper-cased so that GetOrmInfoFormFieldName can match field names without regard
                // to case.
                PKFieldName = PKOrmInfo.OrmAttribute.FieldName.ToUpper();
                // An unset OracleSequenceName defaults to the table name.
                if (string.IsNullOrEmpty(PKOrmInfo.PkAttribute.OracleSequenceName))
                    PKOrmInfo.PkAttribute.OracleSequenceName = EntityAttribute.TableName + "";
            }
        }

        private void CheckPKOrmInfo()
        {
            if (PKOrmInfo == null)
                return;
            Type pkType = PKOrmInfo.PropertyInfo.PropertyType;
            // Only long, Guid, int and string keys are accepted; the comparison is exact, so
            // nullable forms such as long? are refused.
            if (pkType != typeof(long) && pkType != typeof(Guid) && pkType != typeof(int) && pkType != typeof(string))
                throw new Exception(GetPropertyFullName(PKOrmInfo) + "");
            // String keys always get IsCustomerBuild set, whatever the attribute says.
            if (pkType == typeof(string))
                PKOrmInfo.PkAttribute.IsCustomerBuild = true;
        }

        private void CheckPropertyOrmInfo()
        {
            foreach (OrmInfoAndPropertyMap ormInfo in PropertyOrmInfoList)
            {
                // Runs after PickupPKOrmInfo has removed every key map, so a key map found here is
                // treated as an error, as is any other unknown map type.
                if (ormInfo is OrmValueInfoAndPropertyMap)
                    CheckValueOrmInfo(ormInfo as OrmValueInfoAndPropertyMap);
                else if (ormInfo is OrmJoinKeyInfoAndPropertyMap)
                    CheckJoinOrmInfo(ormInfo as OrmJoinKeyInfoAndPropertyMap);
                else if (ormInfo is OrmJoinValueInfoAndPropertyMap)
                    CheckJoinPropertyOrmInfo(ormInfo as OrmJoinValueInfoAndPropertyMap);
                else if (ormInfo is OrmPKInfoAndPropertyMap)
                    throw new Exception("");
                else
                    throw new Exception(GetPropertyFullName(ormInfo) + "" + ormInfo.GetType().Name);
            }
        }

        private void CheckValueOrmInfo(OrmValueInfoAndPropertyMap ormInfo)
        {
            Type propertyType = ormInfo.PropertyInfo.PropertyType;
            // Only these kinds restrict the property type, and other kinds pass unchecked. The
            // comparisons are exact, so DateTime? fails OnlyDate and double fails Money.
            switch (ormInfo.ValueAttribute.ValueKind)
            {
                case OrmValueKind.OnlyDate:
                    if (propertyType != typeof(DateTime))
                        throw new Exception(GetPropertyFullName(ormInfo) + "");
                    break;
                case OrmValueKind.Money:
                    if (propertyType != typeof(int) && propertyType != typeof(long) && propertyType != typeof(float) && propertyType != typeof(decimal))
                        throw new Exception(GetPropertyFullName(ormInfo) + "");
                    break;
                case OrmValueKind.Memo:
                case OrmValueKind.InterdictStrAutoCut:
                    if (propertyType != typeof(string))
                        throw new Exception(GetPropertyFullName(ormInfo) + "");
                    break;
            }
        }

        private void CheckJoinOrmInfo(OrmJoinKeyInfoAndPropertyMap ormInfo)
        {
            // A join key must name the entity it joins to; its JoinToPropertyName is only trimmed
            // and may stay empty.
            if (ormInfo.JoinFKAttribute.JoinToEntity == null)
                throw new Exception(GetPropertyFullName(ormInfo) + "");
            ormInfo.JoinFKAttribute.JoinToPropertyName = TorsaRen.Extend.ExString.SafeTrim(ormInfo.JoinFKAttribute.JoinToPropertyName);
        }

        private void CheckJoinPropertyOrmInfo(OrmJoinValueInfoAndPropertyMap ormInfo)
        {
            ormInfo.JoinPropertyAttribute.JoinKeyPropertyName = TorsaRen.Extend.ExString.SafeTrim(ormInfo.JoinPropertyAttribute.JoinKeyPropertyName);
            // A join value must name its join key property; LinkJoinDict later requires that
            // property to be a join key on this entity.
            if (string.IsNullOrEmpty(ormInfo.JoinPropertyAttribute.JoinKeyPropertyName))
                throw new Exception(GetPropertyFullName(ormInfo) + "");
            ormInfo.JoinPropertyAttribute.JoinToPropertyName = TorsaRen.Extend.ExString.SafeTrim(ormInfo.JoinPropertyAttribute.JoinToPropertyName);
            // For example, a property CustomerName with no JoinToPropertyName reads CustomerName
            // from the joined entity.
            if (string.IsNullOrEmpty(ormInfo.JoinPropertyAttribute.JoinToPropertyName))
                ormInfo.JoinPropertyAttribute.JoinToPropertyName = ormInfo.PropertyInfo.Name;
        }

        private void LoadOrmInfoDict()
        {
            PropertyName2OrmInfo = new Dictionary<string, OrmInfoAndPropertyMap>();
            FieldName2OrmInfo = new Dictionary<string, OrmInfoAndPropertyMap>();
            foreach (OrmInfoAndPropertyMap ormInfo in PropertyOrmInfoList)
            {
                // Dictionary.Add throws on a duplicate key, so two maps with the same property
                // name, or with field names equal apart from case, stop the build.
                PropertyName2OrmInfo.Add(ormInfo.PropertyInfo.Name, ormInfo);
                if (!string.IsNullOrEmpty(ormInfo.OrmAttribute.FieldName))
                    FieldName2OrmInfo.Add(ormInfo.OrmAttribute.FieldName.ToUpper(), ormInfo);
            }
        }

        /// <summary>
        /// 依据字段名取映射信息
        /// </summary>
        public OrmInfoAndPropertyMap GetOrmInfoFormFieldName(string fieldName)
        {
            fieldName = TorsaRen.Extend.ExString.SafeTrim(fieldName);
            if (string.IsNullOrEmpty(fieldName))
                return null;
            // Upper-cased to match the keys of FieldName2OrmInfo and PKFieldName; a blank or
            // unknown name gives null.
            fieldName = fieldName.ToUpper();
            if (fieldName == PKFieldName)
                return PKOrmInfo;
            OrmInfoAndPropertyMap ormInfo;
            FieldName2OrmInfo.TryGetValue(fieldName, out ormInfo);
            return ormInfo;
        }

        /// <summary>
        /// 依据属性名取映射信息
        /// </summary>
        public OrmInfoAndPropertyMap GetOrmInfoFormPropertyName(string propertyName)
        {
            propertyName = TorsaRen.Extend.ExString.SafeTrim(propertyName);
            if (string.IsNullOrEmpty(propertyName))
                return null;
            // The key is checked apart because it is not in PropertyName2OrmInfo; property names
            // match case-sensitively, unlike field names.
            if (PKOrmInfo != null && PKOrmInfo.PropertyInfo.Name == propertyName)
                return PKOrmInfo;
            OrmInfoAndPropertyMap ormInfo;
            PropertyName2OrmInfo.TryGetValue(propertyName, out ormInfo);
            return ormInfo;
        }

        private void SetByReadWrite()
        {
            if (PKOrmInfo != null)
            {
                PKOrmInfo.ByDBRead = true;
                PKOrmInfo.ByDBWrite = true;
            }
            foreach (OrmInfoAndPropertyMap ormInfo in PropertyOrmInfoList)
            {
                if (ormInfo is OrmValueInfoAndPropertyMap)
                {
                    ormInfo.ByDBRead = true;
                    // Value columns are written unless IgnoreWrite is set.
                    ormInfo.ByDBWrite = !(ormInfo as OrmValueInfoAndPropertyMap).ValueAttribute.IgnoreWrite;
                }
                else if (ormInfo is OrmJoinKeyInfoAndPropertyMap)
                {
                    ormInfo.ByDBRead = true;
                    ormInfo.ByDBWrite = true;
                }
                else if (ormInfo is OrmJoinValueInfoAndPropertyMap)
                {
                    ormInfo.ByDBRead = true;
                    // Join values are only read, since their data comes from the joined entity.
                    ormInfo.ByDBWrite = false;
                }
            }
        }

        private void LinkJoinDict()
        {
            foreach (OrmInfoAndPropertyMap ormInfo in PropertyOrmInfoList)
            {
                if (!(ormInfo is OrmJoinValueInfoAndPropertyMap))
                    continue;
                OrmJoinValueInfoAndPropertyMap joinValue = ormInfo as OrmJoinValueInfoAndPropertyMap;
                // Must run after LoadOrmInfoDict, because this lookup uses PropertyName2OrmInfo.
                OrmInfoAndPropertyMap joinKey = GetOrmInfoFormPropertyName(joinValue.JoinPropertyAttribute.JoinKeyPropertyName);
                // Throws when the named key property is missing or is not a join key.
                if (joinKey == null)
                    throw new Exception(GetPropertyFullName(joinValue) + "");
                if (!(joinKey is OrmJoinKeyInfoAndPropertyMap))
                    throw new Exception(GetPropertyFullName(joinValue) + "");
                joinValue.Parent = joinKey as OrmJoinKeyInfoAndPropertyMap;
            }
        }

        private void BuildTree()
        {
            foreach (OrmInfoAndPropertyMap ormInfo in PropertyOrmInfoList)
            {
                if (!(ormInfo is OrmJoinValueInfoAndPropertyMap))
                    continue;
                OrmJoinValueInfoAndPropertyMap joinValue = ormInfo as OrmJoinValueInfoAndPropertyMap;
                // Groups each join value under its join key. DataSource starts as the join value
                // itself, so BuileJoinOrmInfo can read its JoinToPropertyName on the first
                // resolution step.
                if (joinValue.Parent.Sons == null)
                    joinValue.Parent.Sons = new List<OrmJoinValueInfoAndPropertyMap>();
                joinValue.Parent.Sons.Add(joinValue);
                joinValue.DataSource = joinValue;
            }

            // Joined managers get aliases starting at TableAlias plus "0", such as "a0" under "a",
            // and a manager built with "a0" names its own joins from "a00". Each following alias
            // comes from ExStringCode.GetNextStringCode.
            string tableAlias = TableAlias + "0";
            foreach (OrmInfoAndPropertyMap ormInfo in PropertyOrmInfoList)
            {
                if (!(ormInfo is OrmJoinKeyInfoAndPropertyMap))
                    continue;
                OrmJoinKeyInfoAndPropertyMap joinKey = ormInfo as OrmJoinKeyInfoAndPropertyMap;
                // Join keys with no join values get no joined manager.
                if (joinKey.Sons != null && joinKey.Sons.Count > 0)
                {
                    if (joinKey.JoinAttributeMng == null)
                    {
                        if (buildingTypes == null)
                            buildingTypes = new List<Type>();
                        // buildingTypes is a per-thread stack of the entity types whose managers
                        // are being built. A join to the entity's own type, or to any type on the
                        // stack, would recurse without end, so it throws. For example, building A
                        // pushes A and then builds B's manager; if B joins back to A, A is found
                        // on the stack.
                        if (joinKey.JoinFKAttribute.JoinToEntity == EntityType || buildingTypes.Contains(joinKey.JoinFKAttribute.JoinToEntity))
                            throw new Exception(GetPropertyFullName(joinKey) + "");
                        buildingTypes.Add(EntityType);
                        try
                        {
                            joinKey.JoinAttributeMng = new OrmInfoMngImpl(joinKey.JoinFKAttribute.JoinToEntity, null, tableAlias);
                        }
                        finally
                        {
                            // Popped in finally so that the stack stays balanced when the nested
                            // build throws.
                            buildingTypes.RemoveAt(buildingTypes.Count - 1);
                        }
                        tableAlias = GetNewTableAlias(tableAlias);
                    }
                    BuileJoinOrmInfo(joinKey);
                }
            }
        }

        private void BuileJoinOrmInfo(OrmJoinKeyInfoAndPropertyMap parent)
        {
            foreach (OrmJoinValueInfoAndPropertyMap son in parent.Sons)
            {
                // Looks up, in the joined manager, the property named by the JoinToPropertyName of
                // the son's current DataSource. That DataSource is the son itself on the first
                // call and a join value of a joined entity on deeper calls.
                OrmInfoAndPropertyMap source = parent.JoinAttributeMng.GetOrmInfoFormPropertyName((son.DataSource as OrmJoinValueInfoAndPropertyMap).JoinPropertyAttribute.JoinToPropertyName);
                if (source == null)
                    throw new Exception(GetPropertyFullName(son) + "");
                son.DataSource = source;
                // A join value in the joined entity means a chain: the son is queued under that
                // value's join key and resolved one entity further. For example, Order.CityName
                // joins through CustomerId to Customer.CityName, which joins through CityId to
                // City.Name, so Order.CityName ends with DataSource City.Name.
                if (source is OrmJoinValueInfoAndPropertyMap)
                {
                    OrmJoinValueInfoAndPropertyMap joinValue = source as OrmJoinValueInfoAndPropertyMap;
                    if (joinValue.Parent.Sons == null)
                        joinValue.Parent.Sons = new List<OrmJoinValueInfoAndPropertyMap>();
                    joinValue.Parent.Sons.Add(son);
                    BuileJoinOrmInfo(joinValue.Parent);
                }
            }
            // Empties Sons afterwards, so a later call for the same join key, made when an outer
            // entity chains through it, walks only the sons newly queued there.
            for (int i = parent.Sons.Count - 1; i >= 0; i--)
            {
                if (parent.Sons[i] != null)
                    parent.Sons.RemoveAt(i);
            }
        }

        private string GetNewTableAlias(string nowTableAlias)
        {
            return TorsaRen.Extend.ExStringCode.GetNextStringCode(nowTableAlias, null);
        }
    }
}
