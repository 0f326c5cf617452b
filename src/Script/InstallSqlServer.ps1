# Installs SQL Server Express with the configuration file that SqlServerTask wrote, and records under
# the tool key whether it succeeded (0) or failed (1): the database task runs only on 0.
param([string]$InstallerPath)

Write-Progress -Activity "#Installing..." -Status "SQL Server Express"
$configurationFile = Join-Path ([System.IO.Path]::GetTempPath()) 'ConfigurationFile.ini'
$setup = Start-Process -FilePath $InstallerPath -ArgumentList "/ConfigurationFile=`"$configurationFile`" /IACCEPTSQLSERVERLICENSETERMS" -Wait -PassThru
Set-ToolKeyValue -Name 'SkipSqlServerRegName' -Value ([int]($setup.ExitCode -ne 0))
