using System;
using System.Collections.Generic;
using System.Reflection;

namespace MdtEnvironmentAutomation.Common
{
    /// <summary>
    /// Keeps assemblies loaded from this executable's manifest resources, keyed by full assembly
    /// name, for the AssemblyResolve handler.
    /// </summary>
    public static class EmbeddedAssembly
    {
        private static IDictionary<string, Assembly> EmbeddedLibraries { get; } = new Dictionary<string, Assembly>();

        public static void Load(string embeddedResource)
        {
            var assemblyToLoad = new Assembly[1];
            assemblyToLoad[0] = GetByResource(embeddedResource);
            // Loading the same resource twice replaces the earlier entry under the same full name.
            EmbeddedLibraries[assemblyToLoad[0].FullName] = assemblyToLoad[0];
        }

        private static Assembly GetByResource(string resource)
        {
            // The resource name combines CommonInfo.AssemblyName, the parsed assembly name and a
            // ".dll" suffix.
            var resName = CommonInfo.AssemblyName + "." + new AssemblyName(resource).Name + ".dll";
            var thisAssembly = Assembly.GetExecutingAssembly();

            using var input = thisAssembly.GetManifestResourceStream(resName);
            {
                if (input is null)
                    throw new Exception(resource + " is not found in Embedded Resources.");

                var buffer = new byte[(int)input.Length];
                input.Read(buffer, 0, buffer.Length);

                return Assembly.Load(buffer);
            }
        }

        public static Assembly Get(string assembly)
        {
            // Returns null for names not loaded here, and the runtime then goes on with its normal
            // resolution.
            EmbeddedLibraries.TryGetValue(assembly, out Assembly value);
            return value;
        }
    }
}
