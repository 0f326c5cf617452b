/*
 * Keys the per-component hash, signature and version checks of IComponentValidator.
 */
namespace MdtEnvironmentAutomation.Common;

public enum ComponentValidation
{
    vclibs,
    uixaml,
    appinstaller,
    adk,
    adkWinPe,
    sqlserver,
    mdt
}
