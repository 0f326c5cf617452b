/*
 * Loads the WinGet install task template from an embedded resource and fills it with four package
 * paths taken from the view model.
 */
using MdtEnvironmentAutomation.Contract;
using MdtEnvironmentAutomation.Model;
using MdtEnvironmentAutomation.ViewModel;
using System.Collections.Generic;
using static MdtEnvironmentAutomation.Common.CommonInfo;
using MdtEnvironmentAutomation.Common;

namespace MdtEnvironmentAutomation.Contract.Impl
{
    public class InstallWinGetTemplateProcessor : ITaskTemplateProcessor<Sequence, WinGetViewModel>
    {
        private readonly Sequence _taskSequence;

        public InstallWinGetTemplateProcessor()
        {
            _taskSequence = ResourceHelper.DeserializeXml<Sequence>((AssemblyName ?? "MdtEnvironmentAutomation") + ".TaskTemplate.InstallWinGet.xml");
        }
        public Sequence ApplyViewModelToTaskTemplateObject(WinGetViewModel viewModel)
        {

            // There is no task type check here: every task receives the same four paths, replacing
            // whatever parameters the template gave it, and the same sequence instance is returned
            // each time.
            foreach (Task task in _taskSequence.Tasks)
            {
                task.Action.ParamDictionary = new Dictionary<string, string>()
                {
                    {"VclibsPath", viewModel.VclibsPath },
                    {"UiXamlPath", viewModel.UiXamlPath },
                    {"DesktopAppInstallerPath", viewModel.DesktopAppInstallerPath },
                    {"DesktopAppLicensePath", viewModel.DesktopAppLicensePath }
                };
            }

            return _taskSequence;
        }
    }
}
