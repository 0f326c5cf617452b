# Updates the deployment share so that its boot images are generated, initializes WDS when it isn't
# yet, and adds the share's x64 boot image to WDS.
param([string]$RemoteInstallationPath, [string]$DsPath)

Import-MdtModule
Restore-MDTPersistentDrive | Out-Null
$drive = Get-MDTPersistentDrive | Where-Object { $_.Path -eq $DsPath } | Select-Object -First 1
Update-MDTDeploymentShare -Path "$($drive.Name):" | Out-Null
wdsutil /Get-Server /Show:Config | Out-Null
if ($LASTEXITCODE -ne 0) {
    wdsutil /Initialize-Server "/RemInst:$RemoteInstallationPath" | Out-Null
}
Import-WdsBootImage -Path (Join-Path $DsPath 'Boot\LiteTouchPE_x64.wim') | Out-Null
