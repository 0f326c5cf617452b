/*
 * Holds one view model for each page of the deployment-share wizard and wires them together at
 * construction. WdsConfig receives the CreateDeploymentShare instance, and Preview receives this
 * whole object. GetPreviewItemCollection reads the current values of the other pages each time it
 * is called and turns them into labelled rows for the preview page. The same collection instance
 * can be passed back in to refresh it in place.
 */
using System.Collections.ObjectModel;
using MdtEnvironmentAutomation.Model;
using MdtEnvironmentAutomation.Properties;

namespace MdtEnvironmentAutomation.ViewModel.DeploymentShareInitialization
{
    /// <summary>
    /// Owns every page of the deployment-share wizard. Preview gets this instance so it can list
    /// the other pages' values.
    /// </summary>
    public class WizardViewModel : ViewModelBase
    {
        #region Property
        /// <summary>
        /// The setters allow a page to be replaced, but WdsConfig keeps the CreateDeploymentShare
        /// instance it was given in the constructor.
        /// </summary>
        public CreateDeploymentShareViewModel CreateDeploymentShare { get; set; }
        public DeploymentShareConfigViewModel DeploymentShareConfig { get; set; }
        public WdsConfigViewModel WdsConfig { get; set; }
        public ImportOsViewModel ImportOs { get; set; }
        public CreateTaskSequenceViewModel CreateTaskSequence { get; set; }
        public IntegrateHzAppViewModel IntegrateHzApp { get; set; }
        public PreviewViewModel Preview { get; set; }
        #endregion

        public WizardViewModel()
        {
            CreateDeploymentShare = new CreateDeploymentShareViewModel();
            DeploymentShareConfig = new DeploymentShareConfigViewModel();
            // WdsConfig shares the same CreateDeploymentShare object, so both pages see that
            // page's current values.
            WdsConfig = new WdsConfigViewModel(CreateDeploymentShare);
            ImportOs = new ImportOsViewModel();
            CreateTaskSequence = new CreateTaskSequenceViewModel();
            IntegrateHzApp = new IntegrateHzAppViewModel();
            // Built last, because it reads the other pages.
            Preview = new PreviewViewModel(this);
        }

        /// <summary>
        /// Refills the collection it is given (a new one when null), since the preview page raises
        /// no change for it. The password is left out.
        /// </summary>
        public ObservableCollection<PreviewItemModel> GetPreviewItemCollection(ObservableCollection<PreviewItemModel> collection)
        {
            // When a collection is passed in, it is reused rather than replaced, so a view bound
            // to it receives Clear and Add notifications from ObservableCollection.
            collection ??= new ObservableCollection<PreviewItemModel>();
            // Clearing first keeps a refresh at exactly the seventeen rows added below instead of
            // appending a second set.
            collection.Clear();
            // Values are read at call time, so edits made on earlier pages appear the next time
            // this method runs. The rows appear in the order they are added here, and null values
            // are passed through as they are.
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_ds_path, CreateDeploymentShare.DsPath));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_ds_description, CreateDeploymentShare.DsDescription));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_admin_name, DeploymentShareConfig.AdminName));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_domain_name, DeploymentShareConfig.DomainName));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_remote_installation_path, WdsConfig.RemoteInstallationPath));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_iso_file, ImportOs.IsoFileLocation));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_os_folder, ImportOs.FolderName));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_ts_name, CreateTaskSequence.TsName));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_ts_folder, CreateTaskSequence.FolderName));
            // The eight installer and tool rows come from the single IntegrateHzApp page.
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_vm_tools, IntegrateHzApp.VmToolsInstaller));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_hz_agent, IntegrateHzApp.HzAgentInstaller));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_dem, IntegrateHzApp.DemInstaller));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_app_volumes_agent, IntegrateHzApp.AppVolumesAgentInstaller));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_osot, IntegrateHzApp.OsotExe));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_lgpo, IntegrateHzApp.Lgpo));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_sdelete, IntegrateHzApp.Sdelete));
            collection.Add(new PreviewItemModel(MdtEnvAutomation.preview_mdt_plugin, IntegrateHzApp.MdtPluginZip));
            // The returned object is the one passed in, or the new one when null was given.
            return collection;
        }
    }
}
