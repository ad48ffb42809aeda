/*
 * Class-level attribute holding an entity's description, table name and default field prefix; a
 * class carries at most one, and subclasses inherit it.
 */
using System;
using TorsaRen.Extend;

namespace TorsaRen.Framework.ORM
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class OrmEntityAttribute : Attribute
    {
        private string description;
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        private string tableName;
        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        private string fieldDefaultPrefix;
        public string FieldDefaultPrefix
        {
            get { return fieldDefaultPrefix; }
            set { fieldDefaultPrefix = value; }
        }

        /// <summary>
        /// MemberwiseClone makes a shallow copy. Since all fields are strings, setting properties
        /// on the copy leaves the original attribute unchanged.
        /// </summary>
        public OrmEntityAttribute Clone()
        {
            return this.MemberwiseClone() as OrmEntityAttribute;
        }
    }

}
