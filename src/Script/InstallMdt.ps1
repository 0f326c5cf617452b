# Installs the Microsoft Deployment Toolkit quietly from the chosen MSI and waits.
param([string]$InstallerPath)

Write-Progress -Activity "#Installing..." -Status "Microsoft Deployment Toolkit"
Start-Process -FilePath 'msiexec.exe' -ArgumentList "/i `"$InstallerPath`" /qn /norestart" -Wait
