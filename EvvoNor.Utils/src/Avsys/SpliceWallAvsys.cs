/*
 * Top-level splice wall configuration that aggregates a SpliceDecoder list, an AudioDes and a
 * VisibleArea, with no logic. Those nested members are never created here, so they stay null until
 * assigned, whereas both boolean flags start true.
 */
using System.Collections.Generic;

namespace EvvoNor.Utils.Avsys
{
	public class SpliceWallAvsys
	{
		public  string token { get; set; }
		public  string spliceWallName { get; set; }
        public string decoderResolution { get; set; }
        public int rows { get; set; }
        public int cols { get; set; }
        public int frame { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public string spliceWallResolution { get; set; }
        //IP地址
        public string ip { get; set; }
        //解码器配置
        public List<SpliceDecoder> decoders { get; set; }
        //是否开启墙体AUDIO
        public bool onWallAudio { get; set; } = true;
        //音频解析配置
        public  AudioDes audioParameter { get; set; }
        /// <summary>
        /// Once assigned, its useVisibleArea flag also defaults to true.
        /// </summary>
        public VisibleArea visibleArea { get; set; }
        public int pjModeType { get; set; }
        //是否启用均匀布局
        public bool useEqualLayout { get; set; } = true;
    }
}
