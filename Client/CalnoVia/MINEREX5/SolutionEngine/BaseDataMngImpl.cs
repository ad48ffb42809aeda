/*
 * Holds a client-side cache of one solution's base data, together with the managers that work on
 * it. The constructor creates each sub-manager with a back reference to this object and builds
 * CommonData from the module. Only after that does it load the cache, so the buffer is filled by
 * the time construction finishes. ReLoadClientDataBuf replaces the whole buffer with data for the
 * current solution's AutoId. It then copies grade and area names and sequences onto squads and
 * classrooms, and clears IsModified.
 */
using System.Windows.Forms;

using TorsaRen.Action;
using TorsaRen.Extend;
using TorsaRen.Framework.Criterion;
using TorsaRen.Framework.ORM;
using CalnoVia.MINEREX.Model;

using Data.Common;

namespace CalnoVia.MINEREX5.SolutionEngine
{
    public class BaseDataMngImpl
    {
        public ISolutionEngine ThisModule { get; private set; }

        public BaseDataMngImpl_AreaAndClassroom AreaAndClassroomMng { get; private set; }

        public CommonDataImpl CommonData { get; private set; }

        public BaseDataMngImpl_Subject SubjectMng { get; private set; }
        public BaseDataMngImpl_GradeAndSquad GradeAndSquadMng { get; private set; }
        public BaseDataMngImpl_Resource ResourceMng { get; private set; }
        public BaseDataMngImpl_Teacher TeacherMng { get; private set; }
        public Core.ExaminationMngImpl ExaminationMng { get; private set; }

        /// <summary>
        /// Replaced as a whole on each reload rather than updated in place; only this class can
        /// assign it.
        /// </summary>
        internal DataContainerBaseData ClientDataBuf { get; private set; }
        /// <summary>
        /// 此标记为true时需重新调用GetBaseData以确保ClientDataBuf与数据库同步
        /// </summary>
        public bool IsModified { get; set; }

        public BaseDataMngImpl(ISolutionEngine thisModule)
        {
            this.ThisModule = thisModule;
            AreaAndClassroomMng = new BaseDataMngImpl_AreaAndClassroom(this);
            SubjectMng = new BaseDataMngImpl_Subject(this);
            GradeAndSquadMng = new BaseDataMngImpl_GradeAndSquad(this);
            ResourceMng = new BaseDataMngImpl_Resource(this);
            TeacherMng = new BaseDataMngImpl_Teacher(this);
            ExaminationMng = new Core.ExaminationMngImpl(this);
            CommonData = new CommonDataImpl(thisModule);

            #region 装载一次
            ReLoadClientDataBuf();
            #endregion
        }

        #region public方法 - 处理客户端ClientDataBuf

        /// <summary>
        /// 获取当前客户端DataBuf拷贝
        /// </summary>
        /// <returns></returns>
        public DataProviderBaseData GetDataProvider()
        {
            // Builds a new provider on every call, over whichever buffer ClientDataBuf references
            // at that moment.
            return new DataProviderBaseData(ClientDataBuf, true);
        }

        /// <summary>
        /// 刷新ClientDataBuf
        /// </summary>
        public void ReLoadClientDataBuf()
        {
            //重新获取数据
            ClientDataBuf = ThisModule.BizLogic.DataPacketBuilder.GetBaseData(ThisModule.Solution.AutoId);

            //*填充缓存
            //*填充Squad的GradeName
            if (ClientDataBuf.SquadList != null && ClientDataBuf.SquadList.Count > 0)
            {
                foreach (EnVCSquad enVCSquad in ClientDataBuf.SquadList)
                {
                    // A non-positive GradeId counts as no grade link, so the squad keeps whatever
                    // grade fields the loaded data gave it.
                    if (enVCSquad.GradeId <= 0)
                        continue;

                    // Linear search that takes the first match; for example, a squad with GradeId
                    // 3 and a grade with AutoId 3 and Sequence 2 ends with that grade's Name and
                    // GradeSequence 2.
                    EnVCGrade enVCGrade = ClientDataBuf.GradeList.FirstOrDefault(s => s.AutoId == enVCSquad.GradeId);
                    if (enVCGrade == null)
                        continue;

                    enVCSquad.GradeName = enVCGrade.Name;
                    enVCSquad.GradeSequence=enVCGrade.Sequence;
                }
            }
            #region 教室填充缓存
            //*填充Classroom的AreaName
            if (ClientDataBuf.ClassroomList != null && ClientDataBuf.ClassroomList.Count > 0)
            {
                foreach (EnVCClassroom enVCClassroom in this.ClientDataBuf.ClassroomList)
                {
                    if (enVCClassroom.AreaId <= 0)
                        continue;

                    // Same lookup as for squads: the first area whose AutoId equals the
                    // classroom's AreaId supplies the name and sequence, and an unmatched id
                    // leaves the classroom unchanged.
                    EnVCArea enVCArea = ClientDataBuf.AreaList.FirstOrDefault(s => s.AutoId == enVCClassroom.AreaId);
                    if (enVCArea == null)
                        continue;

                    enVCClassroom.AreaName = enVCArea.Name;
                    enVCClassroom.AreaSequence = enVCArea.Sequence;
                }
            }
            #endregion

            //清除判断标志
            IsModified = false;
        }
        #endregion
    }
}
