/*
 * Names the worksheet a class is read from; ImportData uses the class name instead when no
 * attribute is present.
 */
using System;

namespace TorsaRen.Excel
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class ExcelSheetAttribute : Attribute
    {
        private string _name;

        public string Name { get => _name; set => _name = value; }

        public ExcelSheetAttribute()
        {
        }

        public ExcelSheetAttribute(string name)
        {
            this.Name = name;
        }
    }
}
