# Creates the deployment share folder, shares it for Administrators, and makes a persistent MDT drive
# over it.
param([string]$DsName, [string]$SmbShareName, [string]$DsPath, [string]$DsDescription)

Import-MdtModule
New-Item -Path $DsPath -ItemType Directory -Force | Out-Null
New-SmbShare -Name $SmbShareName -Path $DsPath -FullAccess Administrators | Out-Null
New-PSDrive -Name $DsName -PSProvider MDTProvider -Root $DsPath -Description $DsDescription -NetworkPath "\\$env:COMPUTERNAME\$SmbShareName" |
    Add-MDTPersistentDrive | Out-Null
