/*
 * Holds one entity's scheduling figures: its identifier, lesson and double-lesson counts with
 * their capacities, an analysis result and a per-time matrix of rule entries. Every member is a
 * plain stored value that callers read and write; nothing here computes or checks the numbers.
 */
using System;
using System.Windows.Forms;
using TorsaRen.Extend;
using System.Runtime.CompilerServices;
using CalnoVia.MINEREX.Model;

/// <summary>
/// Setters accept any value, so nothing keeps LsnActCount within LsnActCapacity or DblLsnActCount
/// within DblLsnActCapacity; a caller comparing them must do it itself.
/// </summary>
internal class EntityTimeState
{
    // 实体标识
    private CalnoVia.MINEREX.Model.EntityIdf entity;
    // 班级课程总课时数量
    private Int32 lsnActCount;
    // 班级课程总两联课时数量
    private Int32 dblLsnActCount;
    // 班级课程可插入时间点个数
    private Int32 lsnActCapacity;
    // 班级课程双联课时可插入时间点个数
    private Int32 dblLsnActCapacity;
    // 这个班级的教学可移动课时统计
    private RuleAnalysisResult analysisResult;
    // 一周中每个时间点的课时插入情况
    private VcTimeMatrix<RuleEntry> timeMatrix;

    // 实体标识
    public CalnoVia.MINEREX.Model.EntityIdf Entity
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.entity;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.entity = value;
        }
    }

    // 班级课时数量
    public Int32 LsnActCount
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.lsnActCount;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.lsnActCount = value;
        }
    }

    // 双联课时数量
    public Int32 DblLsnActCount
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.dblLsnActCount;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.dblLsnActCount = value;
        }
    }

    // 可容纳的课时数量
    public Int32 LsnActCapacity
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.lsnActCapacity;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.lsnActCapacity = value;
        }
    }

    // 可容纳的双联课时
    public Int32 DblLsnActCapacity
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.dblLsnActCapacity;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.dblLsnActCapacity = value;
        }
    }

    // 这个班的教学日程安排分析
    public RuleAnalysisResult AnalysisResult
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get
        {
            return this.analysisResult;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            this.analysisResult = value;
        }
    }

    /// <summary>
    /// The time matrix is reached through a get/set method pair rather than a property, and holds
    /// the default value of VcTimeMatrix&lt;RuleEntry&gt; until SetTimeMatrix is called.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public VcTimeMatrix<RuleEntry> GetTimeMatrix()
    {
        return this.timeMatrix;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetTimeMatrix(VcTimeMatrix<RuleEntry> value)
    {
        this.timeMatrix = value;
    }

    /// <summary>
    /// The constructor assigns nothing, so the four counts start at zero and Entity and
    /// AnalysisResult start at their type defaults until set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EntityTimeState()
    {
    }
}
