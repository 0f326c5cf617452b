/*
 * Invokes a method by class and method name, passing string arguments.
 */
using System.Collections.Generic;

namespace MdtEnvironmentAutomation.Contract;

public interface IInternalClassTaskService
{
    bool Execute(string className, string methodName, Dictionary<string, string> taskParamDict);
}
