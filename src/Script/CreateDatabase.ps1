# Creates the MDT database on this machine's SQLEXPRESS instance, reached over named pipes.
param([string]$DsName, [string]$SmbShareName)

Import-MdtModule
Restore-MDTPersistentDrive | Out-Null
New-MDTDatabase -Path "$($DsName):" -SQLServer $env:COMPUTERNAME -Instance 'SQLEXPRESS' -Netlib 'DBNMPNTW' -Database 'MDT' -SQLShare $SmbShareName -Force | Out-Null
