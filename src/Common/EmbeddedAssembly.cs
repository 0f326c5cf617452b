/*
 * Holds loaded assemblies in a dictionary keyed by name; Get returns the assembly stored under
 * exactly that name, or null when none matches.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace MdtEnvironmentAutomation.Common
{
    public static partial class EmbeddedAssembly
    {
        private static IDictionary<string, Assembly> EmbeddedLibraries { get; } = new Dictionary<string, Assembly>();

        public static Assembly Get(string assembly)
        {
            EmbeddedLibraries.TryGetValue(assembly, out Assembly value);
            return value;
        }
    }
}
