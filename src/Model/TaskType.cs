/*
 * One member per setup or deployment-share task the automation can run, from prerequisite installs
 * onward.
 */
namespace MdtEnvironmentAutomation.Model;

public enum TaskType
{
    ADK,
    WINPE,
    MDT,
    WDS,
    SQLSERVER,
    WINGET,
    CREATE_DEPLOYMENT_SHARE,
    IMPORT_DRIVERS,
    UPDATE_DEPLOYMENT_SHARE_CONFIG,
    CREATE_DEPLOYMENT_SHARE_DATABASE,
    SETUP_WDS,
    IMPORT_OS,
    CREATE_TS,
    INTEGRATE_HZ_APP,
    UNATTEND_FILE
}
