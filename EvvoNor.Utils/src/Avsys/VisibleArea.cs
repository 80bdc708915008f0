/*
 * Rectangle given by x, y, width and height, plus a flag defaulting to true.
 */
namespace EvvoNor.Utils.Avsys
{
    public class VisibleArea
    {
        public bool useVisibleArea { get; set; } = true;
        public int height { get; set; }
        public int width { get; set; }
        public int x { get; set; }
        public int y { get; set; }
    }
}
