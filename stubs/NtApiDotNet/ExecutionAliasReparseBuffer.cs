// Stand-in for NtApiDotNet.dll's app-execution-alias reparse buffer, which no registry serves.
using System.IO;
using System.Text;

namespace NtApiDotNet
{
    public enum ExecutionAliasAppType
    {
        Desktop = 0
    }

    /// <summary>
    /// The data of an IO_REPARSE_TAG_APPEXECLINK reparse point: a version, then the package name,
    /// the entry point, the target and the application type as NUL-terminated UTF-16 strings.
    /// </summary>
    public class ExecutionAliasReparseBuffer
    {
        private const uint AppExecLinkTag = 0x8000001B;

        private readonly int _version;
        private readonly string[] _strings;

        public ExecutionAliasReparseBuffer(int version, string packageName, string entryPoint, string target, ExecutionAliasAppType appType)
        {
            _version = version;
            _strings = new[] { packageName, entryPoint, target, ((int)appType).ToString() };
        }

        /// <summary>
        /// The REPARSE_DATA_BUFFER that FSCTL_SET_REPARSE_POINT takes: tag, data length, a reserved
        /// word, then the data.
        /// </summary>
        internal byte[] ToByteArray()
        {
            var data = new MemoryStream();
            var dataWriter = new BinaryWriter(data);
            dataWriter.Write(_version);
            foreach (var text in _strings)
            {
                dataWriter.Write(Encoding.Unicode.GetBytes(text + "\0"));
            }

            var buffer = new MemoryStream();
            var writer = new BinaryWriter(buffer);
            writer.Write(AppExecLinkTag);
            writer.Write((ushort)data.Length);
            writer.Write((ushort)0);
            writer.Write(data.ToArray());
            return buffer.ToArray();
        }
    }
}
