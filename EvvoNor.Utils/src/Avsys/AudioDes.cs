/*
 * Mutable data holder with an integer index and a type string, without logic.
 */
namespace EvvoNor.Utils.Avsys
{
    public class AudioDes
    {
        public int outputLocationIndex { get; set; }
        public string outputType { get; set; }
    }
}
