/*
 * Exposes a designer item's width, height, left and top as doubles, plus two untyped objects and
 * an item type string.
 */
namespace EvvoNor.Contract
{
    public interface IDesignerUC
    {
        double GetWidth();
        double GetHeight();
        double GetLeft();
        double GetTop();
        object GetUC();
        object GetInfo();
        string GetItemType();
    }
}
