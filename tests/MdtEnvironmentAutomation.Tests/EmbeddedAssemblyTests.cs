/*
 * Checks the embedded-library loader on five bundled DLLs and on a name that is not bundled. For
 * each library, Get must return null before Load and the matching full name after it. Loading a
 * missing name must throw exactly Exception.
 */
using System;
using System.IO;
using System.Reflection;
using MdtEnvironmentAutomation.Common;
using Xunit;

namespace MdtEnvironmentAutomation.Tests;

/// <summary>
/// The start's library loading: StartupTask.LoadDlls loads these five resources, and the resolve
/// handler finds them with Get.
/// </summary>
public class EmbeddedAssemblyTests
{
    [Fact]
    public void EachEmbeddedLibraryLoadsAndIsFoundByItsFullName()
    {
        foreach (var library in new[] { "INIFileParser", "Microsoft.WindowsAPICodePack", "Microsoft.WindowsAPICodePack.Shell", "NtApiDotNet", "NtObjectManager" })
        {
            // The full name is read from the DLL file next to the test assembly without loading
            // it.
            var fullName = AssemblyName.GetAssemblyName(Path.Combine(AppContext.BaseDirectory, library + ".dll")).FullName;
            // This relies on nothing in the test process having called Load for that library
            // earlier.
            Assert.Null(EmbeddedAssembly.Get(fullName));

            EmbeddedAssembly.Load(library + ".dll");

            Assert.Equal(fullName, EmbeddedAssembly.Get(fullName).FullName);
        }
    }

    [Fact]
    public void ANameThatIsNotEmbeddedThrows()
    {
        // Assert.Throws demands the exact type, so a more specific exception type would fail this
        // test.
        Assert.Throws<Exception>(() => EmbeddedAssembly.Load("Missing.dll"));
    }
}
