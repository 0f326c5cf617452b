/*
 * Collects the file paths of several installers and tools for an integration page, plus a zip path
 * and a flag marking it enabled. Each setter stores its field and raises PropertyChanged under the
 * matching name. The only link between properties is that setting MdtPluginZip also turns
 * EnablePlugin on. The constructor builds Back and Next commands around this instance, and
 * FinishCommand stays null.
 */
using static MdtEnvironmentAutomation.Command.DeploymentShareInitialization.IntegrateHzAppCommand;

namespace MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization
{
    public class IntegrateHzAppViewModel : WizardViewModelBase
    {
        private string _vmToolsInstaller;
        private string _hzAgentInstaller;
        private string _demInstaller;
        private string _appVolumesAgentInstaller;
        private string _osotExe;
        private string _lgpo;
        private string _sdelete;
        private string _mdtPluginZip;
        /// <summary>
        /// Starts false. It becomes true whenever MdtPluginZip is assigned, or when it is set
        /// directly.
        /// </summary>
        private bool _enablePlugin;

        #region Property
        public string VmToolsInstaller
        {
            get { return _vmToolsInstaller; }
            set
            {
                _vmToolsInstaller = value;
                OnPropertyChanged("VmToolsInstaller");
            }
        }
        public string HzAgentInstaller
        {
            get { return _hzAgentInstaller; }
            set
            {
                _hzAgentInstaller = value;
                OnPropertyChanged("HzAgentInstaller");
            }
        }
        public string DemInstaller
        {
            get { return _demInstaller; }
            set
            {
                _demInstaller = value;
                OnPropertyChanged("DemInstaller");
            }
        }
        public string AppVolumesAgentInstaller
        {
            get { return _appVolumesAgentInstaller; }
            set
            {
               _appVolumesAgentInstaller = value;
                OnPropertyChanged("AppVolumesAgentInstaller");
            }
        }
        public string OsotExe
        {
            get { return _osotExe; }
            set
            {
                _osotExe = value;
                OnPropertyChanged("OsotExe");
            }
        }
        public string Lgpo
        {
            get { return _lgpo; }
            set 
            { 
                _lgpo = value;
                OnPropertyChanged("Lgpo");
            }
        }
        public string Sdelete
        {
            get { return _sdelete; }
            set
            {
                _sdelete = value;
                OnPropertyChanged("Sdelete");
            }
        }

        public string MdtPluginZip
        {
            get { return _mdtPluginZip; }
            set
            {
                _mdtPluginZip = value;
                // Any assignment, even null or an empty string, sets EnablePlugin to true, and
                // that notification is raised before MdtPluginZip's own. Clearing the path leaves
                // the flag on; only setting EnablePlugin to false turns it off.
                EnablePlugin = true;
                OnPropertyChanged("MdtPluginZip");
            }
        }

        /// <summary>
        /// Setting this to false after a zip is chosen leaves MdtPluginZip stored as it was.
        /// </summary>
        public bool EnablePlugin
        {
            get { return _enablePlugin; }
            set
            {
                _enablePlugin = value;
                OnPropertyChanged("EnablePlugin");
            }
        }
        #endregion

        public IntegrateHzAppViewModel()
        {
            BackCommand = new BackCommand(this);
            NextCommand = new NextCommand(this);
        }
    }
}
