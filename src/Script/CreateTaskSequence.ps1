# Creates Task Sequences\<FolderName> and a task sequence in it from MDT's standard client template
# over the first imported operating system.
param([string]$DsName, [string]$DsPath, [string]$FolderName, [string]$TsName, [string]$TsId)

Import-MdtModule
Restore-MDTPersistentDrive | Out-Null
New-Item -Path "$($DsName):\Task Sequences" -Name $FolderName -ItemType Folder | Out-Null
$os = Get-ChildItem -Path "$($DsName):\Operating Systems" -Recurse | Where-Object { -not $_.PSIsContainer } | Select-Object -First 1
Import-MDTTaskSequence -Path "$($DsName):\Task Sequences\$FolderName" -Name $TsName -Template 'Client.xml' -ID $TsId -Version '1.0' `
    -OperatingSystemPath ($os.PSPath -replace '^.*::', '') -FullName 'Windows User' -OrgName 'org_name' -HomePage 'about:blank' | Out-Null
