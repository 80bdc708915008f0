/*
 * Holds project-wide defaults that new controls read.
 */
namespace EvvoNor.Enity
{
    /// <summary>
    /// 工程级默认设置
    /// </summary>
    public static class Projects
    {
        /// <summary>
        /// Starts at 12 and keeps that value for the whole process unless it is set.
        /// </summary>
        private static int _aresDefaultFontSize = 12;

        /// <summary>
        /// 新建控件的默认字号
        /// </summary>
        public static int AresDefaultFontSize
        {
            get { return _aresDefaultFontSize; }
            set { _aresDefaultFontSize = value; }
        }
    }
}
