/*
 * Produces a SQL Server setup configuration file. It reads the embedded ConfigurationFile.ini,
 * sets SQLSYSADMINACCOUNTS to the current Windows account and saves the result in the temp folder.
 */
using System.Collections.Generic;
using System.IO;
using IniParser;

namespace MdtEnvironmentAutomation.Contract.InternalTask
{
    public class SqlServerTask
    {
        /// <summary>
        /// The settings dictionary is accepted but not used.
        /// </summary>
        public SqlServerTask(Dictionary<string, string> dictionary)
        {
        }

        public void ProcessConfigurationFileIni()
        {
           var parser = new IniParser.FileIniDataParser();
            using (var stream = System.Reflection.Assembly.GetExecutingAssembly()
       .GetManifestResourceStream("MdtEnvironmentAutomation.Resource.ConfigurationFile.ini"))    
            {
                // If the embedded resource is missing, no file is written.
                if (stream == null) return;
                using (var textR = new StreamReader(stream))
                {
                    var iniData = parser.ReadData(textR);
                    iniData["OPTIONS"]["SQLSYSADMINACCOUNTS"] = "\"" +
                                                            System.Security.Principal.WindowsIdentity.GetCurrent().Name +
                                                            "\"";
                    // CreateText overwrites any earlier ConfigurationFile.ini.
                    using (var sw = File.CreateText(Path.GetTempPath() + "\\ConfigurationFile.ini"))
                    {
                        parser.WriteData(sw, iniData); 
                    }
                }
            }
           
        }
    }
}
