/*
 * Records one snapshot of a solution: its id, the solution id, when it was taken, whether it is a
 * rollback log, how many acts were modified, and a description. The four attributed properties
 * appear as titled grid columns.
 */
using System;
using System.Xml.Serialization;

namespace CalnoVia.MINEREX.Model
{
    public class DtSolutionSnapshot : ISlnEntity
    {
        public long AutoId { get; set; }
        public long SolutionId { get; set; }

        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "时间")]
        public DateTime SnapshotTime { get; set; }

        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "日志")]
        public bool IsLogOfRollback { get; set; }

        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "保存数")]
        public int CountOfActModified { get; set; }

        [TorsaRen.Framework.GridBind.GridBindColumn(Title = "描述")]
        public string Description { get; set; }
    }
}
