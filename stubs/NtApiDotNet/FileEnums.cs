// Stand-in for the NtApiDotNet.dll file enums that New-NtFile takes, which no registry serves.
using System;

namespace NtApiDotNet
{
    [Flags]
    public enum FileOpenOptions : uint
    {
        SynchronousIoNonAlert = 0x00000020,
        OpenReparsePoint = 0x00200000
    }

    [Flags]
    public enum FileAccessRights : uint
    {
        Synchronize = 0x00100000,
        GenericWrite = 0x40000000
    }

    public enum FileDisposition
    {
        Open = 1,
        Create = 2,
        OpenIf = 3
    }
}
