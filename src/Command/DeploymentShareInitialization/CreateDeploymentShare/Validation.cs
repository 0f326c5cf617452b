/*
 * Input checks for the share-creation page. They test whether the host belongs to an Active
 * Directory domain, whether a description has an acceptable trimmed length, and whether a path is
 * on a local disk and not already used by a deployment share. Each check returns false on failure
 * and, where one applies, sets a resource message.
 */
using System;
using System.DirectoryServices.ActiveDirectory;
using System.IO;
using System.Linq;
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Properties;

namespace MdtEnvironmentAutomation.Command.DeploymentShareInitialization.CreateDeploymentShare;

internal class Validation
{
    #region member methods

    public bool TestHasServerJoinedDomain()
    {
        // Any failure to query the domain, whatever its exception type, is reported as not joined
        // instead of being thrown.
        try
        {
            using var domain = Domain.GetComputerDomain();

            if (domain == null)
                return false;

            return !string.IsNullOrEmpty(domain.Name);
        }
        catch (ActiveDirectoryObjectNotFoundException)
        {
            return false;
        }
        catch (ActiveDirectoryOperationException)
        {
            return false;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public bool TestDeploymentShareName(string? input, out string? message)
    {
        message = null;
        // Blank or whitespace-only input fails with a null message.
        if (string.IsNullOrWhiteSpace(input)) return false;

        if (input.Trim().Length < 5)
        {
            message = MdtEnvAutomation.ds_name_err_1;
            return false;
        }

        // The bounds are inclusive: after trimming, 5 to 50 characters pass. For example, "  abcd
        // " trims to 4 and gets the first message.
        if (input.Trim().Length <= 50) return true;

        message = MdtEnvAutomation.ds_name_err_2;
        return false;
    }

    public bool TestDeploymentSharePath(string? input, out string? message)
    {
        message = null;
        // Empty input fails with a null message.
        if (string.IsNullOrEmpty(input)) return false;

        var os = new OsInfoHelper();
        if (!os.IsLocalDiskDrive(input))
        {
            message = MdtEnvAutomation.ds_path_err_1;
            return false;
        }

        // prevent duplicate device root; Windows paths ignore letter case.
        if (!os.GetAllDeploymentShareLocalPath().Any(root => string.Equals(Path.Combine(root), Path.Combine(input), StringComparison.OrdinalIgnoreCase))) return true;

        message = MdtEnvAutomation.ds_path_err_2;
        return false;
    }

    #endregion
}
