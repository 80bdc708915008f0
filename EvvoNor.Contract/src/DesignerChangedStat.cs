/*
 * Names the two kinds of designer change: an addition or a removal.
 */
namespace EvvoNor.Contract
{
    public enum DesignerChangedStat
    {
        Add,
        Remove,
    }
}
