/*
 * Supplies the suffixes that form a media control's function codes; each suffix starts with a dot
 * and is appended to the control's Code.
 */
using System;

namespace EvvoNor.Enity
{
    /// <summary>
    /// 媒体控件(媒体播放列表、视频浏览)的模型:函数编码后缀。
    /// 函数编码 = 控件Code + 后缀,如"previews.A" + ".Open"。
    /// </summary>
    [Serializable]
    public class MedialistModel
    {
        /// <summary>
        /// Created once per model and exposed read-only, so the suffix set cannot be replaced.
        /// </summary>
        private MediaCode _code = new MediaCode();

        /// <summary>
        /// 函数编码后缀
        /// </summary>
        public MediaCode Code
        {
            get { return _code; }
        }
    }

    /// <summary>
    /// 媒体控件的函数编码后缀
    /// </summary>
    [Serializable]
    public class MediaCode
    {
        /// <summary>
        /// Each suffix is fixed text; for example, Play with Code "previews.A" gives
        /// "previews.A.Play". The properties have no setters, so deserialization cannot change
        /// them.
        /// </summary>
        public string Open { get { return ".Open"; } }
        public string Close { get { return ".Close"; } }
        public string Play { get { return ".Play"; } }
        public string Pause { get { return ".Pause"; } }
        public string Forward { get { return ".Forward"; } }
        public string Backward { get { return ".Backward"; } }
        public string MovePosition { get { return ".MovePosition"; } }
        public string VolumeUp { get { return ".VolumeUp"; } }
        public string VolumeDown { get { return ".VolumeDown"; } }
        public string VolumeChange { get { return ".VolumeChange"; } }
        public string Start { get { return ".Start"; } }
        public string Refresh { get { return ".Refresh"; } }
        public string PlayNext { get { return ".PlayNext"; } }
        /// <summary>
        /// 用户变量:当前节目
        /// </summary>
        public string CurProgram { get { return ".CurProgram"; } }
    }
}
