# Mounts the ISO, imports its operating system into Operating Systems\<FolderName>, and dismounts it.
param([string]$DsName, [string]$DsPath, [string]$FolderName, [string]$IsoFileLocation)

Import-MdtModule
Restore-MDTPersistentDrive | Out-Null
$driveLetter = (Mount-DiskImage -ImagePath $IsoFileLocation -PassThru | Get-Volume).DriveLetter
try {
    New-Item -Path "$($DsName):\Operating Systems" -Name $FolderName -ItemType Folder | Out-Null
    Import-MDTOperatingSystem -Path "$($DsName):\Operating Systems\$FolderName" -SourcePath "$($driveLetter):\" -DestinationFolder $FolderName | Out-Null
}
finally {
    Dismount-DiskImage -ImagePath $IsoFileLocation | Out-Null
}
