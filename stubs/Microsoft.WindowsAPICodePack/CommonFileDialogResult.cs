// Stand-in for Microsoft.WindowsAPICodePack.dll's dialog result, which no registry serves.
namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        Ok = 1,
        Cancel = 2
    }
}
