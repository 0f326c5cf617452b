/*
 * Static facade that forwards each call to LogWriter.Instance; the first call creates the writer
 * and so fixes the log file for the rest of the run.
 */
namespace _Logger
{
    // ロギングを行うためのパブリック クラスです。
    // アプリケーションは_Logger.LoggerのパブリックAPIからログ処理を行います。
    public class Logger
    {
        /// <summary>
        /// ログを出力します。
        /// </summary>
        public static void Write(LogLevel eLogEntryLevel, object objMessage)
        {
            LogWriter.Instance.Write(eLogEntryLevel, objMessage);
        }

        /// <summary>
        /// ログを出力します。
        /// </summary>
        public static void Write(object objMessage)
        {
            LogWriter.Instance.Write(objMessage);
        }
    }
}
