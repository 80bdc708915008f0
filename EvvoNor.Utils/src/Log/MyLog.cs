/*
 * Exposes one shared log4net logger, named after the executing assembly and created during static
 * initialization.
 */
using System.Reflection;

namespace EvvoNor.Utils.Log
{
    class MyLog
    {

        /// <summary>
        /// Static fields initialize in textual order, so name is set before _log uses it.
        /// </summary>
        private static readonly string name = Assembly.GetExecutingAssembly().GetName().Name;

        private static log4net.ILog _log = log4net.LogManager.GetLogger(name);
        public static log4net.ILog Log
        {
            get
            {
                return _log;
            }
        }
    }
}
