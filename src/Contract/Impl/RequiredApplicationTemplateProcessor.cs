/*
 * Turns the required-application choices in the wizard into skip flags and installer paths on an
 * embedded task template. For ADK, WinPE, SQL Server and MDT, the install option decides whether
 * the task runs. A local installer choice also supplies its path under the InstallerPath key,
 * while WDS depends only on a checkbox.
 */
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Model;
using MdtEnvironmentAutomation.ViewModel.RequiredApplication;
using static MdtEnvironmentAutomation.Common.CommonInfo;

namespace MdtEnvironmentAutomation.Contract.Impl
{
    public class RequiredApplicationTemplateProcessor : ITaskTemplateProcessor<Sequence, WizardViewModel>
    {
        private readonly Sequence _taskSequence;
        public RequiredApplicationTemplateProcessor()
        {
            _taskSequence = ResourceHelper.DeserializeXml<Sequence>((AssemblyName ?? "MdtEnvironmentAutomation") + ".TaskTemplate.RequiredApplication.xml");
        }

        /// <summary>
        /// Changes the loaded template in place and returns that same instance, so repeated calls
        /// overwrite the earlier values.
        /// </summary>
        public Sequence ApplyViewModelToTaskTemplateObject(WizardViewModel condition)
        {
            var keyName = "InstallerPath";

            // With no template loaded, callers get null rather than an exception.
            if (_taskSequence == null)
            {
                return null;
            }

            // Tasks of other types keep their template skip flag and parameters.
            foreach (Task task in _taskSequence.Tasks)
            {
                switch (task.TaskType)
                {
                    case TaskType.ADK:
                        task.Skip = condition.AdkInstallOption.BasicInstallOption.GetSkipValue();
                        // Only a local installer choice replaces the parameters, and otherwise the
                        // template's own parameters are left as they are.
                        if (IsLocalInstallerOptionSelected(condition.AdkInstallOption.BasicInstallOption))
                        {
                            // The new dictionary holds only InstallerPath, so any other template
                            // parameters for this task are dropped.
                            task.Action.ParamDictionary = new()
                            {
                                {keyName, condition.AdkInstallOption.BasicInstallOption.GetLocalInstallerValue()}
                            };
                        }
                        break;
                    case TaskType.WINPE:
                        task.Skip = condition.WinPeInstallOption.BasicInstallOption.GetSkipValue();
                        if (IsLocalInstallerOptionSelected(condition.WinPeInstallOption.BasicInstallOption))
                        {
                            task.Action.ParamDictionary = new()
                            {
                                {keyName, condition.WinPeInstallOption.BasicInstallOption.GetLocalInstallerValue()}
                            };
                        }
                        break;
                    case TaskType.SQLSERVER:
                        task.Skip = condition.SqlServerInstallOption.BasicInstallOption.GetSkipValue();
                        if (IsLocalInstallerOptionSelected(condition.SqlServerInstallOption.BasicInstallOption))
                        {
                            task.Action.ParamDictionary = new()
                            {
                                {keyName, condition.SqlServerInstallOption.BasicInstallOption.GetLocalInstallerValue()}
                            };
                            // A PowerShell-type SQL task keeps the skip value from the option,
                            // even with a local installer.
                            if (task.Action.Type == TaskActionType.InternalClass)
                            {
                                task.Skip = false; //Let InternalClass task to handle skip behavior.
                            }
                        }
                        break;
                    case TaskType.WDS:
                        // An unticked box skips the role install.
                        task.Skip = !condition.WdsInstallOption.InstallWds;
                        break;
                    case TaskType.MDT:
                        task.Skip = condition.MdtInstallOption.BasicInstallOption.GetSkipValue();
                        if (IsLocalInstallerOptionSelected(condition.MdtInstallOption.BasicInstallOption))
                        {
                            task.Action.ParamDictionary = new()
                            {
                                {keyName, condition.MdtInstallOption.BasicInstallOption.GetLocalInstallerValue()}
                            };
                        }
                        break;
                }
            }

            return _taskSequence;
        }

        /// <summary>
        /// Any option other than LocalInstaller counts as not selected.
        /// </summary>
        private bool IsLocalInstallerOptionSelected(BasicInstallOptionViewModel viewModel) => viewModel.InstallOption == InstallOption.LocalInstaller;
    }
}
