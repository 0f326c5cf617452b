using System.Linq;
using MdtEnvironmentAutomation.Common;
using MdtEnvironmentAutomation.Contract.Impl;
using Xunit;

namespace MdtEnvironmentAutomation.Tests;

/// <summary>
/// Commands run after the common script, as OsInfoHelper runs its MDT and SMB queries.
/// </summary>
public class PowerShellTaskServiceTests
{
    [Fact]
    public void ACommandRunsAloneAfterTheCommonScriptAndSeesItsFunctions()
    {
        var service = new PowerShellTaskService();
        service.SetCommonScriptPath(CommonInfo.CommonScript);

        var results = service.ExecuteCommandIn32Bit("$MyInvocation.PipelineLength; [bool](Get-Command Import-MdtModule)");

        Assert.Equal(new object[] { 1, true }, results.Select(result => result.BaseObject));
    }
}
