/*
 * Log sink with a settable level and file path; Write accepts an optional entry level.
 */
namespace _Logger;

public interface ILogWriter
{
    LogLevel Level { get; set; }

    string LogFilePath { get; set; }

    void Write(LogLevel eLogEntryLevel, object objMessage);

    void Write(object objMessage);
}

public enum LogLevel
{
    Error,
    Information,
    Trace,
    Debug
}
