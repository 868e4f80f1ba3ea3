/*
 * Runs the real uninstall against the machine registry and a temporary folder tree, then checks
 * what it removed and what it reported. The constructor points XDG_DESKTOP_DIR at a private
 * Desktop folder and subscribes recorders to UninstallTool's progress and log events. Dispose
 * undoes both, deletes each registry key the test created, and removes the temporary root. Each
 * test seeds the uninstall entry, the company key and desktop shortcuts, then calls Uninstall on
 * the test thread and waits for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using Uninstall.Utilites;
using Xunit;

namespace Uninstall.Tests
{
    /// <summary>
    /// Runs UninstallTool.Instance.Uninstall() for real on Mono's registry and on temporary folders.
    /// </summary>
    public class UninstallJobTests : IDisposable
    {
        private const string UninstallKeys = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
        /// <summary>
        /// The tests expect Uninstall to find this entry and read InstallLocation from it.
        /// </summary>
        private readonly string entryKey = UninstallKeys + "\\" + SoftwareConfig.SoftwareName;
        private readonly string companyKey = $"SOFTWARE\\{SoftwareConfig.Company}\\{SoftwareConfig.SoftwareName}";
        /// <summary>
        /// A GUID-named root keeps each test's folders apart from those of other runs.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "uninstall-tests-" + Guid.NewGuid().ToString("N"));
        private readonly string desktop;
        /// <summary>
        /// Saved so Dispose can restore the variable, which is null if it was unset.
        /// </summary>
        private readonly string oldDesktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
        private readonly List<string> createdKeys = new List<string>();
        private readonly List<double> progress = new List<double>();
        private readonly List<string> log = new List<string>();

        public UninstallJobTests()
        {
            desktop = Directory.CreateDirectory(Path.Combine(root, "Desktop")).FullName;
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
            // xUnit builds a new instance per test, so these recorders start empty for each test.
            UninstallTool.Instance.EventProgress += progress.Add;
            UninstallTool.Instance.EventLog += log.Add;
        }

        public void Dispose()
        {
            UninstallTool.Instance.EventProgress -= progress.Add;
            UninstallTool.Instance.EventLog -= log.Add;
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", oldDesktop);
            foreach (var key in createdKeys)
            {
                // Passing false means a key the uninstall already removed is not an error.
                Registry.LocalMachine.DeleteSubKeyTree(key, false);
            }
            Directory.Delete(root, true);
        }

        /// <summary>
        /// Creates the key and remembers the first part of its path that did not exist, to remove it afterwards.
        /// </summary>
        private RegistryKey CreateKey(string path)
        {
            var parts = path.Split('\\');
            // Walks path prefixes from the first segment. For SOFTWARE\X\Y where only SOFTWARE
            // exists, SOFTWARE\X is recorded, and deleting it later removes Y too. Keys that
            // already existed are never recorded, so Dispose leaves them alone.
            for (int i = 1; i <= parts.Length; i++)
            {
                var part = string.Join("\\", parts, 0, i);
                using (var existing = Registry.LocalMachine.OpenSubKey(part))
                {
                    if (existing == null)
                    {
                        createdKeys.Add(part);
                        break;
                    }
                }
            }
            // CreateSubKey makes every missing level and returns an open key that the caller must
            // dispose.
            return Registry.LocalMachine.CreateSubKey(path);
        }

        private static bool KeyExists(string path)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(path))
            {
                return key != null;
            }
        }

        private string Shortcut(string name)
        {
            var path = Path.Combine(desktop, name);
            // An empty file is enough, since the assertions look only at names and existence.
            File.WriteAllText(path, "");
            return path;
        }

        [Fact]
        public void Uninstall_DeletesShortcutsRegistryKeysAndFiles()
        {
            var install = Directory.CreateDirectory(Path.Combine(root, "Program")).FullName;
            File.WriteAllText(Path.Combine(install, "app.exe.config"), "x");
            var readOnly = Path.Combine(install, "data.bin");
            File.WriteAllText(readOnly, "x");
            // The read-only file checks that the folder is still fully removed.
            new FileInfo(readOnly).IsReadOnly = true;
            Directory.CreateDirectory(Path.Combine(install, "lib"));
            File.WriteAllText(Path.Combine(install, "lib", "part.dll"), "x");
            // The test expects the LNK1 shortcut to be deleted and the LNK3 one to be kept.
            File.WriteAllText(Path.Combine(install, "uninstall.ini"), "[UNINSTALL]\nLNK1=First.lnk\nLNK3=Third.lnk\n");
            using (var entry = CreateKey(entryKey))
            {
                entry.SetValue("InstallLocation", install);
            }
            CreateKey(companyKey).Dispose();
            var deleted = new[]
            {
                Shortcut(SoftwareConfig.SoftwareName + ".lnk"),
                Shortcut(SoftwareConfig.SoftwareName + " Uninstall.lnk"),
                Shortcut("First.lnk")
            };
            var kept = Shortcut("Third.lnk");

            UninstallTool.Instance.Uninstall();

            Assert.False(Directory.Exists(install));
            Assert.All(deleted, path => Assert.False(File.Exists(path)));
            Assert.True(File.Exists(kept));
            Assert.False(KeyExists(entryKey));
            Assert.False(KeyExists(companyKey));
            // Progress must begin 1 to 20 in steps of one and end at 100; the values in between
            // are not checked.
            Assert.Equal(new double[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 }, progress.GetRange(0, 20));
            Assert.Equal(100, progress[progress.Count - 1]);
            Assert.Contains("install path: " + install, log);
        }

        [Fact]
        public void Uninstall_EntryWithoutInstallLocation_DeletesShortcutsAndRegistryKeys()
        {
            // An entry without InstallLocation: shortcuts and keys are still expected to go.
            CreateKey(entryKey).Dispose();
            CreateKey(companyKey).Dispose();
            var shortcut = Shortcut(SoftwareConfig.SoftwareName + ".lnk");

            UninstallTool.Instance.Uninstall();

            Assert.False(File.Exists(shortcut));
            Assert.False(KeyExists(entryKey));
            Assert.False(KeyExists(companyKey));
        }

        [Fact]
        public void Uninstall_WithoutEntry_DeletesNothing()
        {
            CreateKey(companyKey).Dispose();
            var shortcut = Shortcut(SoftwareConfig.SoftwareName + ".lnk");

            UninstallTool.Instance.Uninstall();

            Assert.True(File.Exists(shortcut));
            Assert.True(KeyExists(companyKey));
            // Without the entry key, no progress or log line is reported at all.
            Assert.Empty(progress);
            Assert.Empty(log);
        }
    }
}
