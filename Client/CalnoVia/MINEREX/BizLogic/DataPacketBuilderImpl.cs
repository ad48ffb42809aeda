/*
 * Builds per-solution data containers, each wrapping a new SolutionDataReaderImpl created over the
 * owning module's DbHelper, and turns some of them into byte arrays through
 * ExGZip.SerializerObject. The lesson methods call LessonMng.SyncLessonInfo for the solution
 * before reading anything. ListLessonAct also deletes some stored rows before it returns its list.
 */
using System.Collections;
using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Framework;
using TorsaRen.Framework.Criterion;

namespace CalnoVia.MINEREX.BizLogic
{
    public class DataPacketBuilderImpl
    {
        /// <summary>
        /// Owning module, set once in the constructor; every method reaches the database and
        /// LessonMng through it.
        /// </summary>
        private readonly BizLogicImpl br;

        public DataPacketBuilderImpl(BizLogicImpl thisModule)
        {
            br = thisModule;
        }
        public BizLogicImpl ThisModule { get { return br; } }


        public DataContainerBaseData GetBaseData(long solutionId)
        {
            return new DataContainerBaseData(new SolutionDataReaderImpl(ThisModule.DbHelper, solutionId));
        }

        /// <summary>
        /// Returns the bare reader, without wrapping it in a container.
        /// </summary>
        public SolutionDataReaderImpl SolutionDataReaderImpl(long solutionId)
        {
            return new SolutionDataReaderImpl(ThisModule.DbHelper, solutionId);
        }
        public byte[] GetBaseDataStream(long solutionId)
        {
            var o = GetBaseData(solutionId);
            return ExGZip.SerializerObject(o);
        }

        public DataContainerLesson GetLessonData(long solutionId, bool IsAdJust = false)
        {
            // Syncing first means the reader built next sees the updated lesson info.
            ThisModule.LessonMng.SyncLessonInfo(solutionId);
            return new DataContainerLesson(new SolutionDataReaderImpl(ThisModule.DbHelper, solutionId),IsAdJust);
        }

		public System.Collections.Generic.IList<EnVCLessonAct> ListLessonAct(long solutionId)
		{
			ThisModule.LessonMng.SyncLessonInfo(solutionId);
			WhereList where = new WhereList();
			where.Add(new WhereNodeInt(nameof(EnVCLessonAct.SolutionId), solutionId));

			var d = ThisModule.DbHelper.Query<EnVCLessonAct>(where);
			// Rows where LessonId or AutoId is 0 are collected here and deleted before the result
			// is built.
			var cache = d.Where(item => item.LessonId == 0 || item.AutoId == 0).ToList();
			if (cache.Count > 0)
				ThisModule.DbHelper.Delete_List(cache);
			// Queries again with the same filter, so the returned list no longer holds the deleted
			// rows.
			return ThisModule.DbHelper.Query<EnVCLessonAct>(where);
		}


        public DataContainerRlnAndRule GetRuleGroupData(long solutionId)
        {
            return new DataContainerRlnAndRule(new SolutionDataReaderImpl(ThisModule.DbHelper, solutionId));
        }
        public byte[] GetRuleGroupDataStream(long solutionId)
        {
            var o = GetRuleGroupData(solutionId);
            return ExGZip.SerializerObject(o);
        }

        public DataContainerRlnAndRule GetRuleValueData(long solutionId)
        {
            // Built exactly as in GetRuleGroupData, so both methods return the same kind of
            // container.
            return new DataContainerRlnAndRule(new SolutionDataReaderImpl(ThisModule.DbHelper, solutionId));
        }
        public byte[] GetRuleValueDataStream(long solutionId)
        {
            var o = GetRuleValueData(solutionId);
            return ExGZip.SerializerObject(o);
        }


    }
}
