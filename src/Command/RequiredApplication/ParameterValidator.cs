using System.Collections.Generic;
using System.Text.RegularExpressions;
using MdtEnvironmentAutomation.Common;

namespace MdtEnvironmentAutomation.Command.RequiredApplication
{
    /// <summary>
    /// The shared rule for names typed on the wizard pages: not blank, not too long, no illegal
    /// character.
    /// </summary>
    public class ParameterValidator
    {
        protected const string BAD_LEN = "BAD_LEN";
        protected const string BAD_CHARS = "BAD_CHARS";

        /// <summary>
        /// A blank value fails with no message; the length is counted after trimming.
        /// </summary>
        protected bool ValidateParameter(string? value, Dictionary<string, string> messages, int maxLength, out string? message)
        {
            message = null;
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            if (value.Trim().Length > maxLength)
            {
                message = messages[BAD_LEN];
                return false;
            }

            if (Regex.IsMatch(value, CommonInfo.IllegalCharacterRegex))
            {
                message = messages[BAD_CHARS];
                return false;
            }

            return true;
        }
    }
}
