using System.Reflection;

namespace TorsaRen.Framework.WSModelConvert
{
    /// <summary>
    /// Pairs a property of the source type with the property of the target type it converts to.
    /// </summary>
    class PropertyMap
    {
        public PropertyInfo PropertyS;
        public PropertyInfo PropertyT;
    }
}
