/*
 * Checks two sets of page rules. One set limits the deployment-share name to 5 to 50 characters
 * after trimming. The other limits the task-sequence name to 50 characters and its folder to 30,
 * and rejects some characters in each. Each case gives an input, the expected result and the
 * resource key of the expected message, where null means no message.
 */
using MdtEnvironmentAutomation.Properties;
using Xunit;
using DeploymentShareValidation = MdtEnvironmentAutomation.Command.DeploymentShareInitialization.CreateDeploymentShare.Validation;
using TaskSequenceValidation = MdtEnvironmentAutomation.Command.DeploymentShareInitialization.CreateTaskSequence.CreateTaskSequenceCommand.Validation;

namespace MdtEnvironmentAutomation.Tests;

/// <summary>
/// The page rules that each wizard page's Next rests on.
/// </summary>
public class ValidationTests
{
    /// <summary>
    /// "   " trims to an empty string and fails with no message. " abcd " trims to 4 characters
    /// (ds_name_err_1). 50 digits with spaces around them pass, and 51 digits fail (ds_name_err_2).
    /// </summary>
    [Theory]
    [InlineData("   ", false, null)]
    [InlineData(" abcd ", false, "ds_name_err_1")]
    [InlineData("abcde", true, null)]
    [InlineData(" 12345678901234567890123456789012345678901234567890 ", true, null)]
    [InlineData("123456789012345678901234567890123456789012345678901", false, "ds_name_err_2")]
    public void DeploymentShareNameIsFiveToFiftyCharactersAfterTrimming(string input, bool valid, string? messageKey)
    {
        Assert.Equal(valid, new DeploymentShareValidation().TestDeploymentShareName(input, out var message));
        Assert.Equal(messageKey == null ? null : MdtEnvAutomation.ResourceManager.GetString(messageKey), message);
    }

    /// <summary>
    /// A 51-character name fails ts_name_err_1 and "|" fails ts_name_err_2. A 31-character folder
    /// fails ts_folder_err_1 and "*" fails ts_folder_err_2. Padded spaces around a valid name still
    /// pass.
    /// </summary>
    [Theory]
    [InlineData(" ", "Windows", false, null)]
    [InlineData("123456789012345678901234567890123456789012345678901", "Windows", false, "ts_name_err_1")]
    [InlineData("Deploy|Windows", "Windows", false, "ts_name_err_2")]
    [InlineData("Deploy Windows", "1234567890123456789012345678901", false, "ts_folder_err_1")]
    [InlineData("Deploy Windows", "Win*dows", false, "ts_folder_err_2")]
    [InlineData(" Deploy Windows 11 ", "Windows 11", true, null)]
    public void TaskSequenceNameAndFolderFollowTheParameterRules(string tsName, string folderName, bool valid, string? messageKey)
    {
        var validation = new TaskSequenceValidation();

        // The single & runs both validations even when the name fails, so both out messages are
        // assigned.
        var result = validation.ValidateName(tsName, out var message) & validation.ValidateFolderName(folderName, out var folderMessage);

        Assert.Equal(valid, result);
        // The name's message wins when it is set; the folder's message is checked only when the
        // name gave none.
        Assert.Equal(messageKey == null ? null : MdtEnvAutomation.ResourceManager.GetString(messageKey), message ?? folderMessage);
    }
}
