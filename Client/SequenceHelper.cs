using System.Collections.Generic;
using CalnoVia.MINEREX.Model;
using CalnoVia.MINEREX4.ClientUI;
using TorsaRen.Extend;

/// <summary>
/// 次序: 表格序号与上移/下移
/// </summary>
internal static class SequenceHelper
{
    public static IList<T> ReSequence<T>(this IList<T> list) where T : IReSequenceEntity
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].ReSequence = i + 1;
        }
        return list;
    }

    public static T GetChangeItem<T>(this T current, IList<T> list, bool isUp) where T : class, IRootEntity
    {
        int index = -1;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].AutoId == current.AutoId)
            {
                index = i;
                break;
            }
        }
        index = isUp ? index - 1 : index + 1;
        if (index < 0 || index >= list.Count)
            return current;
        return list[index];
    }

    public static KeyText<bool> UpdateSequence<T>(this T current, T next, IList<T> source = null) where T : class, IRootEntity, new()
    {
        string sequence = current.Sequence;
        current.Sequence = next.Sequence;
        next.Sequence = sequence;
        return VC4WinFmApp.SolutionMng.UpdateSequence<T>(current, next, source);
    }
}
