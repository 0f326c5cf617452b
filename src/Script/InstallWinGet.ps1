# Provisions the App Installer package, which holds WinGet, with its two dependency packages and its
# licence.
param([string]$VclibsPath, [string]$UiXamlPath, [string]$DesktopAppInstallerPath, [string]$DesktopAppLicensePath)

Write-Progress -Activity "#Installing..." -Status "WinGet"
Add-AppxProvisionedPackage -Online -PackagePath $DesktopAppInstallerPath -DependencyPackagePath $VclibsPath, $UiXamlPath -LicensePath $DesktopAppLicensePath | Out-Null
