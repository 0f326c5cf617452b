/*
 * Runs a task implemented as a .NET class. It finds the type by name, builds it with the task's
 * parameter dictionary and calls a named parameterless method, returning false if the constructor
 * or the method is missing.
 */
using System;
using System.Collections.Generic;

namespace MdtEnvironmentAutomation.Contract.Impl
{
    public class InternalClassTaskService : IInternalClassTaskService
    {
        public bool Execute(string className, string methodName, Dictionary<string, string> taskParamDict)
        {
            Type classType = Type.GetType(className);
            var ctor = classType.GetConstructor(new Type[] { typeof(Dictionary<string, string>) });

            if (ctor == null)
            {
                return false;
            }

            var obj = ctor.Invoke(new object[] { taskParamDict });
            var method = classType.GetMethod(methodName);

            if (method == null)
            {
                return false;
            }

            method.Invoke(obj, null);

            return true;
        }
    }
}
