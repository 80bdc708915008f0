/*
 * Hands out a single log4net logger named after the executing assembly; it is created the first
 * time Log is read and reused after that.
 */
using log4net;
using System.Reflection;

namespace EvvoNor.View.Log
{
    class MyLog
    {
        private static readonly string name;
        private static ILog _log;

        static MyLog()
        {
            name = Assembly.GetExecutingAssembly().GetName().Name;
        }

        public static ILog Log
        {
            get
            {
                // log4net returns the same logger for the same name, so a second creation on
                // another thread still yields that logger.
                if (_log == null)
                    _log = LogManager.GetLogger(name);
                return _log;
            }
        }
    }
}
