# Installs the Windows ADK's Deployment Tools quietly from the chosen setup program and waits.
param([string]$InstallerPath)

Write-Progress -Activity "#Installing..." -Status "Windows ADK"
Start-Process -FilePath $InstallerPath -ArgumentList '/quiet /norestart /features OptionId.DeploymentTools' -Wait
