/*
 * Tests the embedded task templates by loading each XML sequence, editing its tasks and running it
 * synchronously through TaskExecutionProcessor. Recorder creates shell scripts that stand in for
 * installers and write their arguments to a file, so a test can see which tasks ran and with what
 * parameters. One test checks only the structure: each PowerShell action's script must parse, and
 * each internal action must name an existing class, constructor and method. The others run real
 * sequences against temporary folders and check the files they leave behind.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management.Automation.Language;
using System.Xml;
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Contract;
using MdtEnvironmentAutomation.Contract.Impl;
using MdtEnvironmentAutomation.Model;
using MdtEnvironmentAutomation.Properties;
using Xunit;

namespace MdtEnvironmentAutomation.Tests;

/// <summary>
/// The embedded task templates, run through TaskExecutionProcessor as the progress window runs
/// them.
/// </summary>
public class TaskTemplateTests
{
    private static Sequence LoadTemplate(string name)
    {
        // For example, "RequiredApplication" loads the resource
        // MdtEnvironmentAutomation.TaskTemplate.RequiredApplication.xml.
        return ResourceHelper.DeserializeXml<Sequence>($"MdtEnvironmentAutomation.TaskTemplate.{name}.xml");
    }

    private static bool Run(Sequence sequence, List<TaskStatusUpdateEventArgs> updates = null)
    {
        // WorkerReportsProgress must be true, because BackgroundWorker.ReportProgress throws
        // InvalidOperationException when it is false.
        var processor = new TaskExecutionProcessor(sequence, new BackgroundWorker { WorkerReportsProgress = true });
        // Progress events are collected only when a list is passed; otherwise the null-conditional
        // call drops them.
        processor.TaskProgressUpdated += (_, e) => updates?.Add(e);
        // The processor's boolean result is the outcome of the whole sequence.
        return processor.Execute();
    }

    [Fact]
    public void EveryTemplateNamesEmbeddedScriptsThatParseAndInternalMethodsThatExist()
    {
        // The common script is only parsed for syntax errors, never run.
        Parser.ParseInput(ResourceHelper.ReadContentFromResource(CommonInfo.CommonScript), out _, out var commonErrors);
        Assert.Empty(commonErrors);

        foreach (var name in new[] { "RequiredApplication", "DeploymentShareInit", "InstallWinGet" })
        {
            var sequence = LoadTemplate(name);
            Assert.NotEmpty(sequence.Tasks);
            foreach (var action in sequence.Tasks.Select(task => task.Action))
            {
                if (action.Type == TaskActionType.PowerShell)
                {
                    // The script named by the action must exist as an embedded resource and
                    // contain no syntax errors.
                    Parser.ParseInput(ResourceHelper.ReadContentFromResource(action.ScriptName), out _, out var errors);
                    Assert.Empty(errors);
                    continue;
                }

                // GetType returns null for an unknown class name, and the next line would then
                // fail with NullReferenceException.
                var type = typeof(InternalClassTaskService).Assembly.GetType(action.ClassName);
                // Internal actions are built from a parameter dictionary, so each class needs a
                // constructor that takes one.
                Assert.NotNull(type.GetConstructor(new[] { typeof(Dictionary<string, string>) }));
                Assert.NotNull(type.GetMethod(action.MethodName));
            }
        }
    }

    private static string Recorder(string name)
    {
        // Each recorder gets its own temporary directory, so two recorders never overwrite each
        // other's files.
        var path = Path.Combine(Directory.CreateTempSubdirectory().FullName, name);
        // The script writes its arguments to "$0.args", so the output always lands beside the
        // script as "<path>.args".
        File.WriteAllText(path, "#!/bin/sh\necho \"$@\" > \"$0.args\"\n");
        // Only the owner may read, write and run the script. SetUnixFileMode is not supported on
        // Windows.
        File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        return path;
    }

    [Fact]
    public void RequiredApplicationSequenceRunsTheAdkInstallerAndNoSkippedTask()
    {
        var adkSetup = Recorder("adksetup");
        var otherSetup = Recorder("othersetup");
        var sequence = LoadTemplate("RequiredApplication");
        foreach (var task in sequence.Tasks)
        {
            // Every task gets an installer path, but only the ADK task is allowed to run. If a
            // skipped task ran anyway, othersetup.args would appear.
            task.Skip = task.TaskType != TaskType.ADK;
            task.Action.ParamDictionary = new() { { "InstallerPath", task.TaskType == TaskType.ADK ? adkSetup : otherSetup } };
        }
        var updates = new List<TaskStatusUpdateEventArgs>();

        Assert.True(Run(sequence, updates));

        // This is the exact argument string the template passes to the ADK installer; Trim removes
        // the newline that echo adds.
        Assert.Equal("/quiet /norestart /features OptionId.DeploymentTools", File.ReadAllText(adkSetup + ".args").Trim());
        Assert.False(File.Exists(otherSetup + ".args"));
        // Progress must report the ADK task's name as Message and the install text followed by "
        // Windows ADK" as SubTaskMessage.
        Assert.Contains(updates, update => update.Message == sequence.Tasks.Single(task => task.TaskType == TaskType.ADK).Name);
        Assert.Contains(updates, update => update.SubTaskMessage == MdtEnvAutomation.progressbar_sub_task_install_text + " Windows ADK");
    }

    [Fact]
    public void AFailedTaskStopsTheSequenceAndFailsIt()
    {
        var adkSetup = Recorder("adksetup");
        var sequence = LoadTemplate("RequiredApplication");
        // Single requires the template to contain exactly one InternalClass task.
        var configuration = sequence.Tasks.Single(task => task.Action.Type == TaskActionType.InternalClass);
        // The action is pointed at a method name that its class does not have.
        configuration.Action.MethodName = "Missing";
        var adk = sequence.Tasks.Single(task => task.TaskType == TaskType.ADK);
        adk.Action.ParamDictionary = new() { { "InstallerPath", adkSetup } };
        // The broken task runs first, so the missing args file proves that the ADK task after it
        // never started.
        sequence.Tasks = new() { configuration, adk };

        Assert.False(Run(sequence));

        Assert.False(File.Exists(adkSetup + ".args"));
    }

    [Fact]
    public void EachSettingsTaskUpdatesTheShareOfItsOwnDeploymentShareName()
    {
        // Get-MDTPersistentDrive, found on PATH, lists two shares as MDT lists its persistent drives.
        var shares = new[] { Directory.CreateTempSubdirectory().FullName, Directory.CreateTempSubdirectory().FullName };
        var bin = Directory.CreateTempSubdirectory().FullName;
        // The stub prints DS001 with the first share and DS002 with the second, in the same Name
        // and Path shape the helper reads.
        File.WriteAllText(Path.Combine(bin, "Get-MDTPersistentDrive.ps1"),
            $"[pscustomobject]@{{ Name = 'DS001'; Path = '{shares[0]}' }}; [pscustomobject]@{{ Name = 'DS002'; Path = '{shares[1]}' }}");
        // Prepending the directory puts the stub ahead of any other command with that name, and it
        // stays on PATH for the rest of the test process.
        Environment.SetEnvironmentVariable("PATH", bin + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        var sequence = LoadTemplate("DeploymentShareInit");
        // Only the UpdateSettingsXml task is kept, so the run touches nothing but Settings.xml.
        sequence.Tasks = new() { sequence.Tasks.Single(task => task.Action.MethodName == "UpdateSettingsXml") };

        foreach (var (share, dsName) in shares.Zip(new[] { "DS001", "DS002" }))
        {
            File.WriteAllText(Path.Combine(share, @"Control\Settings.xml"), "<Settings><SupportX86>True</SupportX86><SupportX64>False</SupportX64></Settings>");
            // The same task object is reused, and only DsName changes between the two runs.
            sequence.Tasks[0].Action.ParamDictionary = new() { { "DsName", dsName } };

            Assert.True(Run(sequence));

            // Each run must flip SupportX86 in the file belonging to its own share. This shows
            // that DsName is turned into that share's path rather than into the other one.
            Assert.Contains("<SupportX86>False</SupportX86>", File.ReadAllText(Path.Combine(share, @"Control\Settings.xml")));
        }
    }

    [Fact]
    public void DeploymentShareSequenceIntegratesHorizonApplicationsAndWritesTheUnattendFile()
    {
        var share = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(share, "Templates"));
        Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Microsoft Deployment Toolkit\\Bin"));
        var sources = Directory.CreateTempSubdirectory().FullName;
        // Each fake installer's content is its own file name, and the function returns the full
        // path.
        string Installer(string name)
        {
            File.WriteAllText(Path.Combine(sources, name), name);
            return Path.Combine(sources, name);
        }
        // Each "type:variable" pair becomes one step. For example, "BDD_HORIZON_DEM:Installer"
        // becomes <step type='BDD_HORIZON_DEM'><defaultVarList><variable
        // name='Installer'/></defaultVarList></step>.
        var steps = string.Join("", new[] { "BDD_VMWARE_TOOLS:ExeInstaller", "BDD_HORIZON_AGENT:ExeInstaller", "BDD_HORIZON_DEM:Installer", "BDD_HORIZON_AV:Installer",
                "BDD_OSOT_OPTIMIZE:OsotToolFileName", "BDD_OSOT_GENERALIZE:OsotToolFileName", "BDD_OSOT_FINALIZE:OsotToolFileName" }
            .Select(step => step.Split(':'))
            .Select(step => $"<step type='{step[0]}'><defaultVarList><variable name='{step[1]}'/></defaultVarList></step>"));
        var pluginZip = Path.Combine(sources, "plugin.zip");
        using (var zip = ZipFile.Open(pluginZip, ZipArchiveMode.Create))
        {
            foreach (var file in new[] { "Bin/Omnissa.BDD.TaskAction.dll", "Bin/action.horizon.xml", "Bin/action.osot.xml", "Bin/Microsoft.Deployment.WindowsInstaller.dll",
                         "Bin/Microsoft.Deployment.WindowsInstaller.Linq.dll", "Omnissa/readme.txt" })
            {
                using var writer = new StreamWriter(zip.CreateEntry(file).Open());
                writer.Write(file);
            }
            using var template = new StreamWriter(zip.CreateEntry("Templates/osot.xml").Open());
            // The task sequence template holds the seven typed steps plus the two named OSOT copy
            // and remove steps.
            template.Write($"<sequence>{steps}<step name='Copy OSOT to local drive'/><step name='Remove temporary OSOT'/></sequence>");
        }
        var sequence = LoadTemplate("DeploymentShareInit");
        foreach (var task in sequence.Tasks)
        {
            // Only the Horizon integration task and the unattend task run; every other task is
            // skipped.
            task.Skip = task.TaskType is not (TaskType.INTEGRATE_HZ_APP or TaskType.UNATTEND_FILE);
            // The unattend task receives only the share path, OS folder and task sequence ID. The
            // integration task receives every installer, with OsotExe and Sdelete left empty.
            task.Action.ParamDictionary = task.TaskType == TaskType.UNATTEND_FILE
                ? new() { { "DsPath", share }, { "FolderName", "W11" }, { "TsId", "WIN_11" } }
                : new()
                {
                    { "DsName", "DS001" }, { "DsPath", share }, { "VmToolsInstaller", Installer("tools.exe") }, { "HzAgentInstaller", Installer("agent.exe") },
                    { "DemInstaller", Installer("dem.msi") }, { "AppVolumesAgentInstaller", Installer("appvolumes.msi") }, { "OsotExe", "" },
                    { "Lgpo", Installer("LGPO.exe") }, { "Sdelete", "" }, { "MdtPluginZip", pluginZip }, { "TsId", "WIN_11" }
                };
        }

        Assert.True(Run(sequence));

        // Each installer must be copied into its own subfolder of the share, with LGPO going into
        // the OSOT folder.
        Assert.True(File.Exists(Path.Combine(share, "Other Tools", "tools.exe")));
        Assert.True(File.Exists(Path.Combine(share, @"Omnissa\HorizonAgent", "agent.exe")));
        Assert.True(File.Exists(Path.Combine(share, @"Omnissa\DEM", "dem.msi")));
        Assert.True(File.Exists(Path.Combine(share, @"Omnissa\AppVolumesAgent", "appvolumes.msi")));
        Assert.True(File.Exists(Path.Combine(share, @"Omnissa\OSOT", "LGPO.exe")));
        var tsXml = new XmlDocument();
        tsXml.Load(Path.Combine(share, "Control", "WIN_11", "ts.xml"));
        // Across all steps, the variables must hold exactly these four installer file names, in
        // step order.
        Assert.Equal(new[] { "tools.exe", "agent.exe", "dem.msi", "appvolumes.msi" }, tsXml.SelectNodes("//step/defaultVarList/variable").Cast<XmlNode>().Select(node => node.InnerText));
        // Both named OSOT steps must be gone from the written task sequence.
        Assert.Null(tsXml.SelectSingleNode("//step[@name='Copy OSOT to local drive' or @name='Remove temporary OSOT']"));
        var unattend = new XmlDocument();
        unattend.Load(Path.Combine(share, "Control", "WIN_11", "Unattend.xml"));
        // The install.wim path in Unattend.xml is built from FolderName, here W11.
        Assert.Equal(@".\Operating Systems\W11\sources\install.wim", unattend.GetElementsByTagName("Path")[0].InnerText);
    }
}
