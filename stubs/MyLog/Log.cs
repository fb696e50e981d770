// Stand-in for MyLog, the maker's own logging library, which is not to be had:
// the two calls that this project makes, handed on to log4net with its basic console configuration.
using log4net;
using log4net.Config;

namespace MyLog.Log4
{
    public static class Log
    {
        private static readonly ILog log = CreateLog();

        private static ILog CreateLog()
        {
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(Log).Assembly));
            return LogManager.GetLogger(typeof(Log));
        }

        public static void Warn(string message, string detail)
        {
            log.WarnFormat("{0} {1}", message, detail);
        }

        public static void Error(string message, string detail)
        {
            log.ErrorFormat("{0} {1}", message, detail);
        }
    }
}
