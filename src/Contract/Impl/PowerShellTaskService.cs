/*
 * Runs embedded PowerShell scripts and ad hoc commands, either in this process or in a separate
 * PowerShell process. Each run first executes the script set by SetCommonScriptPath in the same
 * runspace, so its definitions are visible to the task script. It then binds parameters and
 * forwards progress records to the caller's handler. The script runners report failure as false,
 * while the command runners log and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using MdtEnvironmentAutomation.Common;
using _Logger;

namespace MdtEnvironmentAutomation.Contract.Impl
{
    public class PowerShellTaskService : IPowerShellTaskService
    {
        /// <summary>
        /// Null or empty means no common script is run. Each call reads this field when it starts,
        /// so set it before any call.
        /// </summary>
        private string _commonScriptPath;

        /// <summary>
        /// Chooses the runner by the task's flag, and both runners take the same arguments and
        /// return the same success flag.
        /// </summary>
        public bool ExecuteScript(string psPath, Dictionary<string, string> psArgsDict, EventHandler<DataAddedEventArgs> msgEventHandler, bool enable64Bit)
        {
            if (enable64Bit)
            {
                return ExecuteScriptIn64Bit(psPath, psArgsDict, msgEventHandler);
            }

            return ExecuteScriptIn32Bit(psPath, psArgsDict, msgEventHandler);
        }

        public bool ExecuteScriptIn32Bit(string psPath, Dictionary<string, string> psArgsDict,
            EventHandler<DataAddedEventArgs> msgEventHandler)
        {
            try
            {
                var script = ResourceHelper.ReadContentFromResource(psPath);

                // Runs in this process's own runspace, so the script has the same bitness as the
                // host.
                using (PowerShell ps = PowerShell.Create())
                {
                    if (!string.IsNullOrEmpty(_commonScriptPath))
                    {
                        ps.AddScript(ResourceHelper.ReadContentFromResource(_commonScriptPath));
                        ps.Invoke();
                        // The common script leaves the pipeline, so it runs once and its output is
                        // not piped into the task script.
                        ps.Commands.Clear();
                    }

                    ps.AddScript(script);

                    if (psArgsDict != null)
                    {
                        // * AddParameter add the args in input order
                        foreach (KeyValuePair<string, string> arg in psArgsDict)
                        {
                            ps.AddParameter(arg.Key, arg.Value);
                        }
                    }

                    // The handler is attached just before Invoke, so only progress from the task
                    // script reaches it, not progress from the common script.
                    ps.Streams.Progress.DataAdded += msgEventHandler;

                    // Non-terminating script errors go to the error stream and don't throw, so
                    // they still end in a true result. Only exceptions reach the catch.
                    ps.Invoke();
                }
            }
            catch (Exception ex)
            {
                Logger.Write(LogLevel.Error, ex.Message);
                return false;
            }

            return true;
        }

        public bool ExecuteScriptIn64Bit(string psPath, Dictionary<string, string> psArgsDict, 
            EventHandler<DataAddedEventArgs> msgEventHandler)
        {
            try
            {
                var script = ResourceHelper.ReadContentFromResource(psPath);

                using (PowerShellProcessInstance psInstance = new PowerShellProcessInstance())
                {
                    string fileName = psInstance.Process.StartInfo.FileName;
                    // A 32-bit host would start the SysWOW64 copy of PowerShell, and swapping in
                    // the sysnative alias makes it launch the 64-bit one. The path is lowercased
                    // first because Replace is case-sensitive, so
                    // C:\Windows\SysWOW64\...\powershell.exe becomes
                    // c:\windows\sysnative\...\powershell.exe.
                    fileName = fileName.ToLowerInvariant().Replace(@"\syswow64\", @"\sysnative\");
                    psInstance.Process.StartInfo.FileName = fileName;


                    using (Runspace runspace = RunspaceFactory.CreateOutOfProcessRunspace(null, psInstance))
                    {
                        runspace.Open();

                        using (PowerShell ps = PowerShell.Create())
                        {
                            ps.Runspace = runspace;

                            if (!string.IsNullOrEmpty(_commonScriptPath))
                            {
                                ps.AddScript(ResourceHelper.ReadContentFromResource(_commonScriptPath));
                                ps.Invoke();
                                ps.Commands.Clear();
                            }

                            ps.AddScript(script);

                            if (psArgsDict != null)
                            {
                                // * AddParameter add the args in input order
                                foreach (KeyValuePair<string, string> arg in psArgsDict)
                                {
                                    ps.AddParameter(arg.Key, arg.Value);
                                }
                            }

                            ps.Streams.Progress.DataAdded += msgEventHandler;
                            ps.Invoke();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Unlike the in-process runner, failures here are not logged, and the caller only
                // sees false.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the pipeline output of the command. On failure the stack trace is logged and the
        /// exception is rethrown to the caller.
        /// </summary>
        public Collection<PSObject> ExecuteCommandIn32Bit(string script)
        {
            try
            {
                using (PowerShell ps = PowerShell.Create())
                {
                    if (!string.IsNullOrEmpty(_commonScriptPath))
                    {
                        ps.AddScript(ResourceHelper.ReadContentFromResource(_commonScriptPath));
                        ps.Invoke();
                        ps.Commands.Clear();
                    }
                    ps.AddScript(script);
                    Collection<PSObject> results = ps.Invoke();

                    return results;
                }
            }
            catch (Exception ex)
            {
                Logger.Write(LogLevel.Error, ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Uses the same child-process setup as ExecuteScriptIn64Bit, but returns the command's
        /// output objects, and errors are logged and rethrown.
        /// </summary>
        public Collection<PSObject> ExecuteCommandIn64Bit(string command)
        {
            try
            {
                using (PowerShellProcessInstance psInstance = new PowerShellProcessInstance())
                {
                    string fileName = psInstance.Process.StartInfo.FileName;
                    fileName = fileName.ToLowerInvariant().Replace(@"\syswow64\", @"\sysnative\");
                    psInstance.Process.StartInfo.FileName = fileName;
                    using (Runspace runspace = RunspaceFactory.CreateOutOfProcessRunspace(null, psInstance))
                    {
                        runspace.Open();

                        using (PowerShell ps = PowerShell.Create())
                        {
                            // The runspace is assigned first, so the common script's definitions
                            // reach the out-of-process command.
                            ps.Runspace = runspace;
                            if (!string.IsNullOrEmpty(_commonScriptPath))
                            {
                                ps.AddScript(ResourceHelper.ReadContentFromResource(_commonScriptPath));
                                ps.Invoke();
                                ps.Commands.Clear();
                            }
                            ps.AddScript(command);
                            Collection<PSObject> results = ps.Invoke();

                            return results;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Write(LogLevel.Error, ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Expects an embedded resource name such as CommonInfo.CommonScript, since each run reads
        /// it with ResourceHelper.ReadContentFromResource.
        /// </summary>
        public void SetCommonScriptPath(string scriptPath)
        {
            _commonScriptPath = scriptPath;
        }
    }
}
