/*
 * Pairs a property name with the column attribute that says how that property is shown, and
 * GridBindColumnMngImplV1 returns lists of these per business scene. The two-argument constructor
 * and Clone each give the map its own new GridBindColumnAttribute, filled by ExClone.CopyProperty.
 * The object initialisers used by the manager instead store the attribute reference as given.
 */
namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 表格列与属性对应
    /// </summary>
    public class GridBindColumnAndPropertyMap
    {
        private string _propertyName;
        /// <summary>
        /// 属性的名称
        /// </summary>
        public string PropertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; }
        }

        private GridBindColumnAttribute _columnAttribute;
        /// <summary>
        /// The column attribute object.
        /// </summary>
        public GridBindColumnAttribute ColumnAttribute
        {
            get { return _columnAttribute; }
            set { _columnAttribute = value; }
        }

        public GridBindColumnAndPropertyMap()
        {
        }

        public GridBindColumnAndPropertyMap(string propertyName, GridBindColumnAttribute columnAttribute)
        {
            this.PropertyName = propertyName;
            if (columnAttribute != null)
            {
                // The target is a plain GridBindColumnAttribute, so the copy has no place for
                // subclass-only values such as TrueString or Items.
                this.ColumnAttribute = new GridBindColumnAttribute();
                Extend.ExClone.CopyProperty(columnAttribute, this.ColumnAttribute);
            }
        }

        public override string ToString()
        {
            // ColumnAttribute must be set before this is called, because its Title is read.
            return PropertyName + "--" + ColumnAttribute.Title;
        }

        public GridBindColumnAndPropertyMap Clone()
        {
            GridBindColumnAndPropertyMap obj = new GridBindColumnAndPropertyMap();
            obj.PropertyName = this.PropertyName;
            if (this.ColumnAttribute != null)
            {
                obj.ColumnAttribute = new GridBindColumnAttribute();
                Extend.ExClone.CopyProperty(this.ColumnAttribute, obj.ColumnAttribute);
            }
            return obj;
        }
    }
}
