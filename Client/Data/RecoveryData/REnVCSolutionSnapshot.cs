/*
 * Represents one snapshot row of table TVCSolutionSnapshot and packs lists of locks and acts into
 * its two Memo strings and back. The Build methods write colon-separated records, each ending in a
 * semicolon. The UnBuild methods split those strings into new lists and drop records that lack a
 * usable id.
 */
using CalnoVia.MINEREX.Model;
using Newtonsoft.Json;
using TorsaRen.Extend;
using TorsaRen.Framework.ORM;
using System;
using System.Collections.Generic;

namespace Data.RecoveryData
{
    [OrmEntity(TableName = "TVCSolutionSnapshot", FieldDefaultPrefix = "F")]
    public class REnVCSolutionSnapshot : ISlnEntity
    {
        [OrmValue, JsonProperty("FAutoId")]
        public long AutoId { get; set; }

        [OrmValue(Index = true)]
        [JsonProperty("FSolutionId")]
        public long SolutionId { get; set; }
        [OrmValue(Title = "时间")]
        [JsonProperty("FSnapshotTime")]
        public DateTime SnapshotTime { get; set; }
        [OrmValue(Title = "日志")]
        [JsonProperty("FIsLogOfRollback")]
        [JsonConverter(typeof(BoolConvert))]
        public bool IsLogOfRollback { get; set; }
        [OrmValue(Title = "保存数")]
        [JsonProperty("FCountOfActModified")]
        public int CountOfActModified { get; set; }
        [OrmValue(Title = "描述")]
        [JsonProperty("FDescription")]
        public string Description { get; set; }
        /// <summary>
        /// Memo kind because the packed list grows with the number of locks; the format is
        /// "Type:Id;" repeated.
        /// </summary>
        [OrmValue(ValueKind = OrmValueKind.Memo)]
        [JsonProperty("FEntityLockValues")]
        public string EntityLockValues { get; set; }
        /// <summary>
        /// Packed by BuildActValues as "AutoId:locked:TimeValue;" records, with locked written as 1
        /// or 0.
        /// </summary>
        [OrmValue(ValueKind = OrmValueKind.Memo)]
        [JsonProperty("FActValues")]
        public string ActValues { get; set; }
        [OrmValue]
        [JsonProperty("FcTime")]
        public long cTime { get; set; }

        [OrmValue]
        [JsonProperty("FmTime")]
        public long mTime { get; set; }

        #region  BuildValues

        public static string BuildEntityLockValues(IList<EnVCEntityLock> values)
        {
            // Starts as null, and += treats null as empty, so an empty list returns null rather
            // than an empty string; locks (A, 3) and (B, 8) give "A:3;B:8;".
            string retVal = null;
            foreach (EnVCEntityLock en in values)
            {
                retVal += en.EntityTypeName + ":" + en.EntityId + ";";
            }
            return retVal;
        }

        public static string BuildActValues(IList<EnVCLessonAct> values)
        {
            string retVal = null;
            foreach (EnVCLessonAct act in values)
            {
                // Skips acts that are neither locked nor timed: act 9, unlocked at time 0, is
                // dropped, while act 7, locked at time 0, becomes "7:1:0;" and act 11, unlocked at
                // 25, becomes "11:0:25;".
                if (act.IsLocked == false && act.TimeValue == 0)
                    continue;//新增加 没有被修改过的排课节


                retVal += act.AutoId + ":" + (act.IsLocked ? "1" : "0") + ":" + act.TimeValue + ";";
            }
            return retVal;
        }

        public static IList<EntityLock> UnBuildEntityLockValues(string values)
        {
            List<EntityLock> retVal = new List<EntityLock>();
            // Null or empty input yields an empty list, never null.
            if (string.IsNullOrEmpty(values))
                return retVal;
            // RemoveEmptyEntries drops the empty piece after the trailing semicolon.
            string[] els = values.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string el in els)
            {
                string txt = el;
                // txt is passed by ref, and what it holds afterwards is parsed as the id, with 0
                // passed as the default.
                string typeName = ExString.SafeCut(ref txt, ":");
                long id = txt.TryToInt64(0);

                EntityLock data = new EntityLock();
                data.Entity = new EntityIdf(typeName, id);
                // Every unpacked entry is marked locked, because the packed format carries no lock
                // flag.
                data.IsLocked = true;
                // Records whose EntityIdf reports no value are dropped.
                if (data.Entity.HasValue)
                    retVal.Add(data);
            }
            return retVal;
        }

        public static IList<EnVCLessonAct> UnBuildActValues(string values)
        {
            List<EnVCLessonAct> retVal = new List<EnVCLessonAct>();
            if (string.IsNullOrEmpty(values))
                return retVal;
            string[] els = values.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string el in els)
            {
                string txt = el;
                EnVCLessonAct data = new EnVCLessonAct();
                data.AutoId = ExString.SafeCut(ref txt, ":").TryToInt64(0);
                // Only the exact text 1 counts as locked; any other middle field reads as
                // unlocked.
                data.IsLocked = ExString.SafeCut(ref txt, ":") == "1";
                data.TimeValue = txt.TryToInt32(0);
                // Records whose id reads as 0 are dropped, and the other fields of each new act
                // keep their defaults.
                if (data.AutoId != 0)
                    retVal.Add(data);
            }
            return retVal;
        }

        #endregion

    }
}
