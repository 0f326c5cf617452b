/*
 * Process-wide logger created lazily as a singleton. On creation it fixes the level to Information
 * and picks one file path, so a single timestamped file under the common application data folder
 * collects every entry of the run. Each Write checks the level and the path, then appends one
 * formatted LogEntry line while holding the same lock used for creation. Every exception, from
 * building the path or from writing, is swallowed. Logging then stops silently or skips that
 * entry, and the caller is never interrupted.
 */
using System;
using System.IO;
using MdtEnvironmentAutomation.Common;

namespace _Logger
{
    // ログへの書き込みインタフェースを実装したシングルトン クラスです。
    public class LogWriter : ILogWriter
    {
        // 役割キーです。
        private const string m_LogDirName = "Log";
        /// <summary>
        /// Produces a file name of 14 digits, year through seconds, followed by .log.
        /// </summary>
        private const string m_LfNameFormat = "yyyyMMddHHmmss";
        private const string m_LogFileExetension = ".log";

        // スタティック変数です。
        private static volatile LogWriter m_objLogWriter = null;             // LogWriterで使用するスタティック オブジェクトです。
        /// <summary>
        /// This lock guards both singleton creation and every file append.
        /// </summary>
        private static object m_objLogWriterLock = new object();

        private const string m_CfExetension = ".ini";
        
        private const string m_CsConfig = "CONFIG";
        private const string m_CkLogLevel = "LogLevel";

        // ログレベルを取得／設定します。
        private LogLevel m_eLogLevel = LogLevel.Information;

        /// <summary>
        /// ログに関する情報を取得／設定するプロパティです。
        /// </summary>
        public static LogWriter Instance
        {
            get
            {
                // Double-checked locking: the volatile field lets the fast path skip the lock once
                // the instance exists, and the second check stops two threads from both
                // constructing it.
                if (m_objLogWriter == null)
                {
                    //排他制御
                    lock (m_objLogWriterLock)
                    {
                        if (m_objLogWriter == null)
                        {
                            m_objLogWriter = new LogWriter();
                        }
                    }
                }

                return m_objLogWriter;
            }
        }

        /// <summary>
        /// 構築子です。
        /// </summary>
        private LogWriter()
        {
            // ログの設定を行います。
            this.Configure();
        }

        /// <summary>
        /// ログレベルを取得します。
        /// </summary>
        private LogLevel GetLogLevel()
        {
            // Always Information; no configuration is read.
            return LogLevel.Information;
        }

        /// <summary>
        /// ログファイルのファイルパスを取得します。
        /// </summary>
        private string GetLogFilePath()
        {
            // Stays empty if building the path fails, and Write then skips every entry.
            var objLogPath = "";

            try
            {
                // The path is CommonApplicationData\Renvivan\<AssemblyName>\Log. CreateDirectory
                // does nothing if the folder exists.
                string logDirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Renvivan", CommonInfo.AssemblyName, m_LogDirName);
                // ディレクトリがなければ作る
                Directory.CreateDirectory(logDirPath);
                // ファイル名を指定して生成
                objLogPath = Path.Combine(logDirPath, DateTime.Now.ToString(m_LfNameFormat) + m_LogFileExetension);
            }
            catch
            {
            }

            return objLogPath;
        }

        /// <summary>
        /// ログレベルとログファイルのファイルパスを設定します。
        /// </summary>
        private void Configure()
        {
            // Runs once from the private constructor, so the path is chosen once per process.
            this.Level = this.GetLogLevel();
            this.LogFilePath = this.GetLogFilePath();
        }

        /// <summary>
        /// ログレベルを取得／設定します。
        /// </summary>
        public LogLevel Level
        {
            get { return this.m_eLogLevel; }
            set { this.m_eLogLevel = value; }
        }

        /// <summary>
        /// ログファイルのファイルパスを取得／設定します。
        /// </summary>
        public string LogFilePath { get; set; }

        /// <summary>
        /// 作成したログを出力します。
        /// </summary>
        /// <param name="eLogEntryLevel">LogLevel 例:LogLevel.Error</param>
        /// <param name="objMessage">出力するメッセージ文字列をobjectとして渡します。</param>
        public void Write(LogLevel eLogEntryLevel, object objMessage)
        {
            try
            {
                // An entry is written only when its level's enumeration value is no greater than
                // the writer's Level; the ordering comes from the LogLevel enum.
                if (this.Level < eLogEntryLevel)
                    return;

                // An empty path means the directory could not be prepared, so nothing is written.
                if (string.IsNullOrEmpty(this.LogFilePath))
                    return;

                // The file is opened in append mode for each entry and closed straight away, so no
                // handle stays open between writes; one thread writes at a time.
                lock (m_objLogWriterLock)
                using (StreamWriter streamWriter = new StreamWriter(this.LogFilePath, true))
                {
                    // The entry is built inside the lock, so its timestamp and thread ID come from
                    // the writer at the moment of writing.
                    LogEntry objLogEntry = new LogEntry(eLogEntryLevel, objMessage);
                    streamWriter.WriteLine(objLogEntry);
                    streamWriter.Flush();
                    streamWriter.Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 作成したログを出力します。
        /// </summary>
        /// <param name="objMessage">出力するメッセージ文字列をobjectとして渡します。</param>
        public void Write(object objMessage)
        {
            // Same path as the two-argument overload, at Information level.
            this.Write(LogLevel.Information, objMessage);
        }
    }
}
