/*
 * Contract for running PowerShell scripts with named string arguments in a 32- or 64-bit host.
 * Scripts stream output through a DataAddedEventArgs handler and return success. It also runs
 * one-off commands that return PSObject results and sets a shared script path.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Management.Automation;

namespace MdtEnvironmentAutomation.Contract;

public interface IPowerShellTaskService
{
    bool ExecuteScript(string psPath, Dictionary<string, string> psArgsDict,
        EventHandler<DataAddedEventArgs> msgEventHandler, bool enable64Bit);

    bool ExecuteScriptIn32Bit(string psPath, Dictionary<string, string> psArgsDict,
        EventHandler<DataAddedEventArgs> msgEventHandler);

    bool ExecuteScriptIn64Bit(string psPath, Dictionary<string, string> psArgsDict,
        EventHandler<DataAddedEventArgs> msgEventHandler);

    Collection<PSObject> ExecuteCommandIn32Bit(string command);

    Collection<PSObject> ExecuteCommandIn64Bit(string command);

    void SetCommonScriptPath(string scriptPath);
}
