/*
 * How a task runs, how a component gets installed, and supported language codes.
 */
namespace MdtEnvironmentAutomation.Model;

public enum TaskActionType
{
    PowerShell,
    InternalClass
}

public enum InstallOption
{
    Winget,
    LocalInstaller,
    Skip
}

internal enum LanguageSupport
{
    en,
    fr,
    es,
    de,
    ja,
    ko,
    zh
}
