/*
 * Loads assemblies from this program's embedded resources into memory and writes embedded
 * resources out to disk. Load registers each loaded assembly in the shared EmbeddedLibraries
 * collection under its full name. CopyEmbeddedAssembly reports failure through a message box and a
 * false result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;

namespace MdtEnvironmentAutomation.Common
{
    public static partial class EmbeddedAssembly
    {
        public static void Load(string embeddedResource)
        {
            Assembly assm = Assembly.GetExecutingAssembly();
            // Callers pass a short name, which is prefixed with the executing assembly's name, so
            // "X.dll" is looked up as "AssemblyName.X.dll".
            embeddedResource = assm.GetName().Name + "." + embeddedResource;
            using (Stream stm = assm.GetManifestResourceStream(embeddedResource))
            {
                if (stm == null)
                {
                    throw new Exception(embeddedResource + " is not found in Embedded Resources.");
                }

                // * Ensure locked dlls are released
                var data = new byte[(int)stm.Length];
                stm.Read(data, 0, (int)stm.Length);
                Assembly asm = Assembly.Load(data);
                
                EmbeddedLibraries.Add(asm.FullName, asm);
            }
        }

        public static bool CopyEmbeddedAssembly(string resource, string destination)
        {
            try
            {
                // Here the resource name must be fully qualified; a missing resource fails before
                // the destination is touched.
                using (var resourceToSave = ResourceHelper.OpenResource(resource))
                {
                    if (File.Exists(destination))
                    {
                        // Clearing attributes such as read-only lets the delete that follows
                        // succeed.
                        File.SetAttributes(destination, FileAttributes.Normal);
                        File.Delete(destination);
                    }
                
                    using (var output = File.Create(destination))
                    {
                        // Copies in 100 KB chunks until Read returns 0.
                        var buffer = new byte[1024 * 100];
                        int bytesRead;
                        while (resourceToSave != null && (bytesRead = resourceToSave.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            output.Write(buffer, 0, bytesRead);
                        }

                        resourceToSave?.Close();
                        output.Close();
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, whether opening the resource, deleting the old file or writing,
                // shows the exception text and returns false.
                MessageBox.Show("Fail to load: " + resource + ". Part of OSOT may not work correctly. " + e, "", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            return true;
        }
    }
}
