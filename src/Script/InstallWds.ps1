# Installs the Windows Deployment Services role with its management tools.
Write-Progress -Activity "#Installing..." -Status "Windows Deployment Services"
Install-WindowsFeature -Name WDS -IncludeManagementTools | Out-Null
