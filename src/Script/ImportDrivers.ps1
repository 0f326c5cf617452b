# Imports the drivers gathered in TempFolder into the share's Out-of-Box Drivers.
param([string]$DsName, [string]$DsPath, [string]$TempFolder)

Import-MdtModule
Restore-MDTPersistentDrive | Out-Null
Import-MDTDriver -Path "$($DsName):\Out-of-Box Drivers" -SourcePath $TempFolder | Out-Null
