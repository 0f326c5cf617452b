/*
 * Fills the deployment-share setup task template with values from the wizard. The constructor
 * loads the template from an embedded XML resource and asks OsInfoHelper once for the next
 * deployment-share and SMB share names. ApplyViewModelToTaskTemplateObject then writes a parameter
 * dictionary for each known task type, all using those two names. It returns the same sequence
 * object it changed, so a second call overwrites the same tasks rather than building a new
 * sequence.
 */
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Model;
using MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization;
using Microsoft.Win32;
using System;
using System.IO;
using static MdtEnvironmentAutomation.Common.CommonInfo;

namespace MdtEnvironmentAutomation.Contract.Impl
{
    public class DeploymentShareInitTemplateProcessor : ITaskTemplateProcessor<Sequence, WizardViewModel>
    {
        private readonly Sequence _taskSequence;
        private readonly string _dsName;
        private readonly string _smbShareName;

        public DeploymentShareInitTemplateProcessor()
        {
            // The resource name is built from the entry assembly name, falling back to the literal
            // namespace when there is no entry assembly.
            _taskSequence = ResourceHelper.DeserializeXml<Sequence>((AssemblyName ?? "MdtEnvironmentAutomation") + ".TaskTemplate.DeploymentShareInit.xml");
            var helper = new OsInfoHelper();
            // These names are taken once for each processor, so every task of this sequence refers
            // to the same share, even if ApplyViewModelToTaskTemplateObject runs again.
            _dsName = helper.GetNextDeploymentShareName();
            _smbShareName = helper.GetNextSmbShareName();
        }
        public Sequence ApplyViewModelToTaskTemplateObject(WizardViewModel viewModel)
        {
            var dsName = _dsName;
            var smbShareName = _smbShareName;

            // Task types not listed below keep the parameters from the template untouched.
            foreach (Task task in _taskSequence.Tasks)
            {
                switch (task.TaskType)
                {
                    case TaskType.CREATE_DEPLOYMENT_SHARE:
                        // Each case replaces the template's dictionary wholesale, so any parameter
                        // the template declared for that task is dropped.
                        task.Action.ParamDictionary = new()
                        {
                            {"DsName", dsName },
                            {"SmbShareName", smbShareName },
                            {"DsPath", viewModel.CreateDeploymentShare.DsPath },
                            {"DsDescription", viewModel.CreateDeploymentShare.DsDescription }
                        };
                        break;
                    case TaskType.IMPORT_DRIVERS:
                        // Drivers are staged in a vmDrivers folder under the current user's temp
                        // path.
                        task.Action.ParamDictionary = new()
                        {
                            {"DsName", dsName },
                            {"DsPath", viewModel.CreateDeploymentShare.DsPath },
                            {"TempFolder", Path.Combine(Path.GetTempPath(), "vmDrivers") }
                        };
                        break;
                    case TaskType.UPDATE_DEPLOYMENT_SHARE_CONFIG:
                        task.Action.ParamDictionary = new()
                        {
                            {"DsName", dsName },
                            {"DsPath", viewModel.CreateDeploymentShare.DsPath },
                            {"SmbShareName", smbShareName },
                            {"AdminName", viewModel.DeploymentShareConfig.AdminName },
                            {"AdminPassword", viewModel.DeploymentShareConfig.AdminPassword },
                            {"DomainName", viewModel.DeploymentShareConfig.DomainName }
                        };
                        break;
                    case TaskType.CREATE_DEPLOYMENT_SHARE_DATABASE:
                        task.Skip = GetRegSkipSqlServerValue();
                        task.Action.ParamDictionary = new()
                        {
                            {"DsName", dsName },
                            {"SmbShareName", smbShareName },
                        };
                        break;
                    case TaskType.SETUP_WDS:
                        // WDS setup gets no share names, only the remote installation path and the
                        // share path.
                        task.Action.ParamDictionary = new()
                        {
                            {"RemoteInstallationPath", viewModel.WdsConfig.RemoteInstallationPath },
                            {"DsPath", viewModel.CreateDeploymentShare.DsPath },

                        };
                        break;
                    // The OS folder name set here is also passed to UNATTEND_FILE, which ties the
                    // unattend file to the imported OS.
                    case TaskType.IMPORT_OS:
                        task.Action.ParamDictionary = new()
                        {
                            {"DsName", dsName },
                            {"DsPath", viewModel.CreateDeploymentShare.DsPath },
                            {"FolderName", viewModel.ImportOs.FolderName },
                            {"IsoFileLocation", viewModel.ImportOs.IsoFileLocation }
                        };
                        break;
                    case TaskType.CREATE_TS:
                        // The sequence id is derived from the name, so the CREATE_TS,
                        // INTEGRATE_HZ_APP and UNATTEND_FILE tasks all point at the same sequence.
                        task.Action.ParamDictionary = new()
                        {
                            {"DsName", dsName },
                            {"DsPath", viewModel.CreateDeploymentShare.DsPath },
                            {"FolderName", viewModel.CreateTaskSequence.FolderName },
                            {"TsName", viewModel.CreateTaskSequence.TsName },
                            {"TsId", GetTaskSequenceId(viewModel.CreateTaskSequence.TsName) }
                        };
                        break;
                    case TaskType.INTEGRATE_HZ_APP:
                        // Installer paths are copied from the wizard as given, and no check for
                        // their existence happens here.
                        task.Action.ParamDictionary = new()
                        {
                            {"DsName", dsName },
                            {"DsPath", viewModel.CreateDeploymentShare.DsPath },
                            {"VmToolsInstaller", viewModel.IntegrateHzApp.VmToolsInstaller },
                            {"HzAgentInstaller", viewModel.IntegrateHzApp.HzAgentInstaller },
                            {"DemInstaller", viewModel.IntegrateHzApp.DemInstaller },
                            {"AppVolumesAgentInstaller", viewModel.IntegrateHzApp.AppVolumesAgentInstaller },
                            {"OsotExe" , viewModel.IntegrateHzApp.OsotExe },
                            {"Lgpo", viewModel.IntegrateHzApp.Lgpo },
                            {"Sdelete", viewModel.IntegrateHzApp.Sdelete },
                            {"MdtPluginZip", viewModel.IntegrateHzApp.MdtPluginZip },
                            {"TsId", GetTaskSequenceId(viewModel.CreateTaskSequence.TsName) }
                        };
                        break;
                    case TaskType.UNATTEND_FILE:
                        task.Action.ParamDictionary = new()
                        {
                            {"DsPath", viewModel.CreateDeploymentShare.DsPath },
                            {"FolderName", viewModel.ImportOs.FolderName },
                            {"TsId", GetTaskSequenceId(viewModel.CreateTaskSequence.TsName) }
                        };
                        break;
                }
            }
            // The returned object is the instance field, so the caller and this processor share
            // it.
            return _taskSequence;
        }

        /// <summary>
        /// Spaces become underscores and the result is uppercased, so "Win 10 Base" gives
        /// "WIN_10_BASE". A null name throws NullReferenceException, which reaches the caller.
        /// </summary>
        private string GetTaskSequenceId(string tsName)
        {
            return tsName.Replace(" ", "_").ToUpper() ?? "";
        }
        /// <summary>
        /// The database task is skipped unless the SkipSqlServerRegName value parses as the integer
        /// 0. A missing value, a non-integer or any nonzero integer such as 1 all return true.
        /// </summary>
        private bool GetRegSkipSqlServerValue()
        {
            var skipSqlServerRegName = OsInfoHelper.GetToolKeyValue("SkipSqlServerRegName");
            return skipSqlServerRegName is null || (!int.TryParse(skipSqlServerRegName.ToString(), out int value) || Convert.ToBoolean(value));
        }
    }
}
