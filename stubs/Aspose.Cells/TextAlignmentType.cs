// Stand-in for Aspose.Cells.TextAlignmentType (a paid library): the alignments the client sets on cells and
// text boxes.
namespace Aspose.Cells
{
    public enum TextAlignmentType
    {
        Center,
        Left,
        Right,
        Top,
        Bottom
    }
}
