// Stand-in for NtApiDotNet.dll's NtFile, which no registry serves. It sets the reparse point for
// real through DeviceIoControl on Windows; elsewhere the kernel32 call fails.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace NtApiDotNet
{
    /// <summary>
    /// An open file handle, as New-NtFile writes it; Dispose closes it.
    /// </summary>
    public class NtFile : IDisposable
    {
        private const uint FsctlSetReparsePoint = 0x000900A4;

        private readonly SafeFileHandle _handle;

        public NtFile(SafeFileHandle handle)
        {
            _handle = handle;
        }

        /// <summary>
        /// Writes the buffer as the file's reparse point; a failure throws.
        /// </summary>
        public void SetReparsePoint(ExecutionAliasReparseBuffer buffer)
        {
            var data = buffer.ToByteArray();
            if (!DeviceIoControl(_handle, FsctlSetReparsePoint, data, data.Length, null, 0, out _, IntPtr.Zero))
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }

        public void Dispose()
        {
            _handle.Dispose();
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool DeviceIoControl(SafeFileHandle device, uint ioControlCode, byte[] inBuffer, int inBufferSize,
            byte[] outBuffer, int outBufferSize, out int bytesReturned, IntPtr overlapped);
    }
}
