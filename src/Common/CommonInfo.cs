/*
 * Holds values shared across the program: a per-application work folder under common application
 * data, embedded resource and library names, input-validation patterns, a node-type enum and a
 * version string.
 */
using System;
using System.IO;
using System.Reflection;

namespace MdtEnvironmentAutomation.Common
{
    public class CommonInfo
    {
        public static readonly string AssemblyName = Assembly.GetEntryAssembly()?.GetName().Name;
        public static readonly string ProgramDataWorkDir = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
            "Renvivan",
            AssemblyName
        );
        
        public const string CommonScript = "MdtEnvironmentAutomation.Script.Common.ps1";
        public const string UnattendTemplate = "MdtEnvironmentAutomation.Resource.Unattend.xml";
        public const string NtApiDotNet = "NtApiDotNet.dll";
        public const string NtObjectManager = "NtObjectManager.dll";

        /// <summary>
        /// Matches a whole string that contains at least one of the listed characters anywhere in
        /// it.
        /// </summary>
        public const string IllegalCharacterRegex =
            @"^.*?(?=[\\\^#%&$\*:<>\?/\{\|\}]).*$";

        /// <summary>
        /// Requires a digit, a lowercase letter, an uppercase letter, one of @#$%^&amp;+= and no
        /// whitespace, with 8 to 20 characters in all.
        /// </summary>
        public const string pswMatchregex = @"^(?=.*[0-9])(?=.*[a-z])(?=.*[A-Z])(?=.*[@#$%^&+=])(?=\S+$).{8,20}$";
        /// <summary>
        /// Accepts dot-terminated labels of 1 to 63 letters, digits or hyphens, none starting or
        /// ending with a hyphen, followed by a final label of 2 to 6 letters.
        /// </summary>
        public const string domainregex = @"^((?!-)[A-Za-z0-9-]{1,63}(?<!-)\.)+[A-Za-z]{2,6}$";

        public enum TsNodeType
        {
            BDD_VMWARE_TOOLS = 0,
            BDD_HORIZON_AGENT = 1,
            BDD_HORIZON_DEM = 2,
            BDD_HORIZON_AV = 3,
            BDD_OSOT_OPTIMIZE = 4,
            BDD_OSOT_GENERALIZE = 5,
            BDD_OSOT_FINALIZE = 6
        }

        public static string GetVersionText()
        {
            Version ver = Assembly.GetExecutingAssembly().GetName().Version;
            return string.Format("{0}.{1} ({2})", ver.Major, ver.Minor, ver.Build);
        }
    }
}
