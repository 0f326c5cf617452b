using System;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using _Logger;

namespace MdtEnvironmentAutomation.Common
{
    /// <summary>
    /// Reads this assembly's manifest resources by their full names.
    /// </summary>
    public static class ResourceHelper
    {
        public static string ReadContentFromResource(string name)
        {
            using var reader = new StreamReader(OpenResource(name));
            return reader.ReadToEnd();
        }

        /// <summary>
        /// Null, and logged, when the resource is missing or is not a valid T.
        /// </summary>
        public static T DeserializeXml<T>(string name)
        {
            try
            {
                using var stream = OpenResource(name);
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
            catch (Exception e)
            {
                Logger.Write(LogLevel.Error, e);
                return default;
            }
        }

        internal static Stream OpenResource(string name)
        {
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(name)
                   ?? throw new FileNotFoundException(name + " is not found in Embedded Resources.");
        }
    }
}
