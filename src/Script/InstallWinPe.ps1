# Installs the Windows PE add-on of the ADK quietly from the chosen setup program and waits.
param([string]$InstallerPath)

Write-Progress -Activity "#Installing..." -Status "Windows PE add-on"
Start-Process -FilePath $InstallerPath -ArgumentList '/quiet /norestart /features OptionId.WindowsPreinstallationEnvironment' -Wait
