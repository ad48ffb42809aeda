/*
 * Marks a property as a stored-procedure parameter and carries its name, size and direction.
 * StoredProcedureBase reads it by reflection and clones it. It then fills a blank name or a zero
 * direction with defaults and attaches the PropertyInfo used to read and write the property.
 */
using System;
using System.Data;
using System.Reflection;

namespace TorsaRen.DB
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public class StoredProcParaAttribute: Attribute
    {

        /// <summary>
        /// 参数名称
        /// </summary>
        private string _parameterName;

        /// <summary>
        /// 参数名称
        /// </summary>
        public string ParameterName
        {
            get { return _parameterName; }
            set { _parameterName = value; }
        }

        /// <summary>
        /// Zero, the default, means no size is put on the command parameter and no string-length
        /// check is made; only positive values take effect.
        /// </summary>
        private int _size;

        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }

        /// <summary>
        /// 存储过程参数方向
        /// </summary>
        private ParameterDirection _direction;
        /// <summary>
        /// 存储过程参数方向
        /// </summary>
        public ParameterDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }

        /// <summary>
        /// 参数对应的属性
        /// </summary>
        private PropertyInfo _propertyInfo;

        /// <summary>
        ///  参数对应的属性
        /// </summary>
        internal PropertyInfo PropertyInfo
        {
            get { return _propertyInfo; }
            set { _propertyInfo = value; }
        }

        /// <summary>
        /// 以浅表副本的形式返回当前属性对象
        /// </summary>
        public StoredProcParaAttribute Clone()
        {
            // MemberwiseClone gives a shallow copy, so ParameterName, Direction and PropertyInfo
            // can be set on the copy without changing the instance that reflection returned.
            return this.MemberwiseClone() as StoredProcParaAttribute;
        }
    }
}
