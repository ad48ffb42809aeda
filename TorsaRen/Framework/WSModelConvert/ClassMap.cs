/*
 * Pairs two types, TypeS and TypeT, with a list of PropertyMap entries that starts out empty.
 */
using System;
using System.Collections.Generic;

namespace TorsaRen.Framework.WSModelConvert
{
    class ClassMap
    {
        public IList<PropertyMap> PropertyMaps = new List<PropertyMap>();
        public Type TypeS { get; set; }
        public Type TypeT { get; set; }
    }
}
