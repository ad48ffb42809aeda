/*
 * Clears what refers to one timetabling entity within its solution: relation rows where it is the
 * source or the target, and its absolute time rules. When the entity is a grade lesson, it also
 * finds the lesson series groups that name it in either lesson column. It then deletes those
 * groups along with their own relations and time rules. Every delete is limited to the entity's
 * SolutionId and goes through the helper passed to the constructor.
 */
using TorsaRen.Framework.ORM;
using TorsaRen.Framework.Criterion;
using CalnoVia.MINEREX.Model;
using TorsaRen.Extend;

namespace TorsaRen.Action.Biz
{
    class DeleteLessonBiz
    {

        /// <summary>
        /// Helper supplied by the caller; every query and delete in Execute runs through it.
        /// </summary>
        ORMDbHelperImpl ormdbHelperImpl;

        public DeleteLessonBiz(ORMDbHelperImpl ormdbHelperImpl)
        {
            this.ormdbHelperImpl = ormdbHelperImpl;
        }

        internal void Execute(ISlnEntity islnEntity)
        {
            // The type name and id taken here are matched against the From, To and plain entity
            // columns alike, so one entity is found wherever it appears.
            var entityIdf = new EntityIdf(islnEntity);

            //删除实体关系
            //删除源实体
            ormdbHelperImpl.Delete_Where<EnVCEntityRelation>(new WhereList
                {
                    new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                    new WhereNodeString("FromEntityTypeName", entityIdf.EntityTypeName),
                    new WhereNodeInt("FromEntityId", entityIdf.EntityId)
                });

            //删除目标实体
            ormdbHelperImpl.Delete_Where<EnVCEntityRelation>(new WhereList
                {
                    new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                    new WhereNodeString("ToEntityTypeName", entityIdf.EntityTypeName),
                    new WhereNodeInt("ToEntityId", entityIdf.EntityId)
                });

            //删除实体时间规则
            ormdbHelperImpl.Delete_Where<EnVCEntityTimeAbsRule>(new WhereList
                {
                    new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                    new WhereNodeString("EntityTypeName", entityIdf.EntityTypeName),
                    new WhereNodeInt("EntityId", entityIdf.EntityId)
                });

            //删除教材章节课次定义S
            if (islnEntity is EnVCGradeLesson)
            {
                // A series group names two grade lessons, so a multiattribute match finds groups
                // that hold this id in either column.
                var enVCGroupOfLsnSeriesList = ormdbHelperImpl.Query<EnVCGroupOfLsnSeries>(new WhereList
                    {
                        new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                        new WhereNodeIntMultiattribute("GradeLesson1Id,GradeLesson2Id", entityIdf.EntityId)
                    });

                // With no matching groups nothing more is deleted. Otherwise group relations are
                // removed only where the group is the source, keyed by group AutoId, and the
                // groups themselves go last.
                if (enVCGroupOfLsnSeriesList.Count > 0)
                {
                    //关系表
                    ormdbHelperImpl.Delete_Where<EnVCEntityRelation>(new WhereList
                        {
                            new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                            new WhereNodeString("FromEntityTypeName", typeof(EnVCGroupOfLsnSeries).Name),
                            new WhereNodeIntIn("FromEntityId", enVCGroupOfLsnSeriesList.Select(GetAutoId))
                        });

                    //实体时间规则
                    ormdbHelperImpl.Delete_Where<EnVCEntityTimeAbsRule>(new WhereList
                        {
                            new WhereNodeInt("SolutionId", islnEntity.SolutionId),
                            new WhereNodeString("EntityTypeName", typeof(EnVCGroupOfLsnSeries).Name),
                            new WhereNodeIntIn("EntityId", enVCGroupOfLsnSeriesList.Select(GetAutoId))
                        });

                    //教材章节课次定义S
                    ormdbHelperImpl.Delete_List(enVCGroupOfLsnSeriesList);
                }
            }

        }

        /// <summary>
        /// Supplies the group ids for the IN filters on the relation and time rule deletes.
        /// </summary>
        private static long GetAutoId(EnVCGroupOfLsnSeries enVCGroupOfLsnSeries)
        {
            return enVCGroupOfLsnSeries.AutoId;
        }
    }
}
