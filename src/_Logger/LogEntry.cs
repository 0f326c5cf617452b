/*
 * One log line's data. The constructors capture the local time and the managed thread ID at the
 * moment of construction, not when the entry is written. Level stays Information unless the
 * three-argument constructor sets it, and the parameterless constructor sets Message to an empty
 * string. ToString joins the timestamp in the current culture's default format, the thread ID
 * left-aligned in 10 columns, the level name left-aligned in 11 columns, and the message.
 */
using System;
using System.Threading;

namespace _Logger
{
    // ログの1エントリを表すクラスです。
    // アプリケーション側でログをひとまとめで扱うために使用します。
    class LogEntry
    {
        private DateTime m_dtLogEntry = default;                        // 個々のログの出力日時を保持します。
        private int m_iCurrentThreadId = default;                       // 実行しているスレッドのスレッドIDを保持します。
        private LogLevel m_eLogLevel = LogLevel.Information;            // 個々のログにどれ位重要であるかを表すログのレベルを保持するプロパティです。

        /// <summary>
        /// 構築子です。
        /// </summary>
        public LogEntry()
        {
            // Capturing the time and thread here means the values describe the code that created
            // the entry.
            this.m_dtLogEntry = DateTime.Now;
            this.m_iCurrentThreadId = Thread.CurrentThread.ManagedThreadId;
            this.Message = "";
        }

        public LogEntry(object objMessage)
        {
            this.m_dtLogEntry = DateTime.Now;
            this.m_iCurrentThreadId = Thread.CurrentThread.ManagedThreadId;
            this.Message = objMessage;
        }

        public LogEntry(LogLevel eLogLevel, object objMessage)
        {
            this.m_dtLogEntry = DateTime.Now;
            this.m_iCurrentThreadId = Thread.CurrentThread.ManagedThreadId;
            this.Message = objMessage;
            this.Level = eLogLevel;
        }

        /// <summary>
        /// 個々のログにどれ位重要であるかを表すログのレベルを取得／設定します。
        /// </summary>
        public LogLevel Level
        {
            get { return this.m_eLogLevel; }
            set { this.m_eLogLevel = value; }
        }

        /// <summary>
        /// ログに書き込む具体的内容を取得／設定します。
        /// </summary>
        public object Message { get; set; }

        /// <summary>
        /// ToString()をOverrideして、ログ1行分の文字列を組み立てます。
        /// </summary>
        public override string ToString()
        {
            // For example, thread 7 at Error prints "7" followed by 9 spaces, then "Error"
            // followed by 6 spaces, then the message; longer values are not cut.
            return $"{m_dtLogEntry} {m_iCurrentThreadId, -10} {Level, -11} {Message}";
        }
    }
}
