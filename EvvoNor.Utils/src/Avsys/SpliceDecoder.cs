/*
 * Per-decoder settings held in the SpliceWallAvsys decoders list; all integer fields default to
 * zero and the token to null.
 */
namespace EvvoNor.Utils.Avsys
{
	public class SpliceDecoder
	{
        //解码器位置
		public  int locationIndex { get; set; }
        //解码器编号
        public string deviceToken { get; set; }
        //高度
        public int height { get; set; }
        //宽度
        public int width { get; set; }
        //帧率
        public int frame { get; set; }
        
    }
}
