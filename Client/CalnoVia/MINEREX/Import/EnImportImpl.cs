/*
 * Describes one importable entry as a grid row, where each GridBindColumn attribute sets the
 * column title and width in pixels.
 */
using System;
using TorsaRen.Framework.GridBind;

namespace CalnoVia.MINEREX.Import
{
    public class EnImportImpl
    {
        /// <summary>
        /// Id has no GridBindColumn attribute, unlike the other three properties.
        /// </summary>
        public string Id { get; set; }

        [GridBindColumn(Title = "排课产品名称", Width = 100)]
        public string Name { get; set; }

        [GridBindColumn(Title = "适用的版本范围", Width = 120)]
        public string Version { get; set; }

        [GridBindColumn(Title = "说明", Width = 240)]
        public string Remark { get; set; }
    }
}
