# Shared functions of the task scripts. This runs before every task script, in the same session, and
# only defines functions.

# Imports the MDT PowerShell module from the folder that MDT records as its install folder.
function Import-MdtModule {
    $installDir = (Get-ItemProperty -Path 'HKLM:\SOFTWARE\Microsoft\Deployment 4' -Name Install_Dir).Install_Dir
    Import-Module (Join-Path $installDir 'Bin\MicrosoftDeploymentToolkit.psd1') -Global
}

# Writes a value under this tool's key, where OsInfoHelper.GetToolKeyValue reads it.
function Set-ToolKeyValue {
    param([string]$Name, [int]$Value)
    $toolKey = 'HKLM:\SOFTWARE\Renvivan\MdtEnvironmentAutomation'
    if (-not (Test-Path $toolKey)) {
        New-Item -Path $toolKey -Force | Out-Null
    }
    Set-ItemProperty -Path $toolKey -Name $Name -Value $Value -Type DWord
}
