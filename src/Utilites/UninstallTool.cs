/*
 * Removes an installed application. It finds the install entry under the machine's Windows
 * uninstall registry key and reads extra shortcut names from uninstall.ini in the install folder.
 * It then deletes shortcuts, registry keys and the install folder, in that order. Progress goes
 * out through EventProgress on a 0–100 scale, first a timed warm-up to 20 and then steps spread
 * over the deleted files, and text goes out through EventLog. registryView and configPath are set
 * by Uninstall and read by the later steps, which all run on the calling thread and block it
 * during the sleeps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows;
using Microsoft.Win32;

namespace Uninstall.Utilites
{
    class UninstallTool
    {
        #region 单例
        private static UninstallTool _instance;
        private static readonly object _lockInit = new object();
        private UninstallTool()
        {
        }
        public static UninstallTool Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_lockInit)
                    {
                        if (_instance == null)
                        {
                            _instance = new UninstallTool();
                        }
                    }
                }
                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// Read from the InstallLocation registry value during Uninstall; null or empty when the
        /// entry has no such value.
        /// </summary>
        public string InstallPath { get; set; }

        /// <summary>
        /// 日志事件
        /// </summary>
        public event Action<string> EventLog;

        /// <summary>
        /// 进度事件
        /// </summary>
        public event Action<double> EventProgress;

        /// <summary>
        /// 公司名
        /// </summary>
        public readonly string Company = SoftwareConfig.Company;

        /// <summary>
        /// 软件名
        /// </summary>
        public readonly string SoftwareName = SoftwareConfig.SoftwareName;

        /// <summary>
        /// 前20%进度
        /// </summary>
        private double firstPartProgress = 20;

        /// <summary>
        /// uninstall.ini 路径
        /// </summary>
        private string configPath;

        /// <summary>
        /// 安装信息所在的注册表视图
        /// </summary>
        private RegistryView registryView;

        /// <summary>
        /// 所有需要删除的lnk集合
        /// </summary>
        private List<string> Lnks;

        /// <summary>
        /// Win32 INI reader; with an empty default, a missing section or key leaves the buffer
        /// empty.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        /// <summary>
        /// Builds Lnks from two fixed shortcut names plus LNK1, LNK2 and so on from the UNINSTALL
        /// section, stopping at the first missing or empty key. Numbering must therefore be
        /// contiguous: if LNK2 is absent, LNK3 is never read.
        /// </summary>
        private void ReadConfig()
        {
            Lnks = new List<string>();
            Lnks.Add("DroidKit.lnk");
            Lnks.Add("DroidKit Uninstall.lnk");
            for (int i = 1; i > 0; i++)
            {
                string value = ReadINI($"LNK{i}");
                if (string.IsNullOrEmpty(value))
                {
                    break;
                }
                Lnks.Add(value);
            }
        }
        private string ReadINI(string key)
        {
            // configPath is null when no install path was found; File.Exists(null) returns false,
            // so only the fixed names are used.
            if (!File.Exists(configPath))
            {
                return string.Empty;
            }
            // Longer values are cut to fit the 1024-character buffer.
            var temp = new StringBuilder(1024);
            GetPrivateProfileString("UNINSTALL", key, "", temp, 1024, configPath);
            return temp.ToString();
        }

        /// <summary>
        /// 卸载
        /// </summary>
        public void Uninstall()
        {
            double step = 0;
            // 一.获取安装目录
            try
            {
                // Tries the registry view matching the OS first, then the other view, and keeps the
                // view that holds the entry for DeleteRegistry. Keys are opened writable. Any
                // failure, including no entry in either view, returns before anything is deleted
                // or reported.
                registryView = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
                var reg = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView).OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\", true).OpenSubKey(SoftwareName, true);
                if (reg == null)
                {
                    registryView = !Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;
                    reg= RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView).OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\", true).OpenSubKey(SoftwareName, true);
                }
                this.InstallPath = reg.GetValue("InstallLocation")?.ToString();
            }
            catch (Exception)
            {
                return;
            }
            // An entry without InstallLocation still loses its shortcuts and registry keys.
            this.configPath = string.IsNullOrEmpty(this.InstallPath) ? null : Path.Combine(this.InstallPath, "uninstall.ini");
            ReadConfig();
            // Warm-up of 20 ticks at 50 ms each, about one second, reporting progress 1 through 20
            // before anything is deleted.
            while (step < this.firstPartProgress)
            {
                System.Threading.Thread.Sleep(50);
                step++;
                this.EventProgress?.Invoke(step);
            }
            EventLog?.Invoke("install path: " + InstallPath);
            // 二.删除LNK
            EventLog?.Invoke("delete lnks");
            // Shortcuts and registry keys are removed before any files, so failures while deleting
            // files cannot keep them.
            DeleteLnk();
            // 三.删除注册表
            EventLog?.Invoke("delete registry");
            DeleteRegistry();
            // 四.删除文件
            EventLog?.Invoke("delete file");
            DeleteInstallPath();
        }
        /// <summary>
        /// 删除快捷方式
        /// </summary>
        private void DeleteLnk()
        {
            // The per-user desktop loses only the shortcut files; the all-users desktop and the
            // Start menu programs folder also lose their Company\SoftwareName folder.
            DeleteLnk(Environment.SpecialFolder.DesktopDirectory, false);
            DeleteLnk(Environment.SpecialFolder.CommonDesktopDirectory, true);
            DeleteLnk(Environment.SpecialFolder.CommonPrograms, true);
        }
        /// <summary>
        /// 删除指定文件夹下 指定的lnk文件
        /// </summary>
        /// <param name="folder"></param>
        private void DeleteLnk(Environment.SpecialFolder specialFolder, bool isDeleteParent = false)
        {
            string folder = Environment.GetFolderPath(specialFolder);
            foreach (string lnk in Lnks)
            {
                DeleteFile(Path.Combine(folder, lnk));
                // The folder removal sits inside the loop, so it runs once per shortcut name; the
                // Directory.Exists test makes repeats after the first do nothing, and any error is
                // ignored.
                if (!string.IsNullOrEmpty(Company) && !string.IsNullOrEmpty(SoftwareName))
                {
                    if (isDeleteParent)
                    {
                        try
                        {
                            var f = Path.Combine(folder, Company, SoftwareName);
                            if (Directory.Exists(f))
                            {
                                Directory.Delete(f, true);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }

        private void DeleteRegistry()
        {
            if (!string.IsNullOrEmpty(SoftwareName))
            {
                if (!string.IsNullOrEmpty(Company))
                {
                    DeleteRegistry($"SOFTWARE\\{Company}", SoftwareName);
                }
                // Removes SOFTWARE\{Company}\{SoftwareName} and the Windows uninstall entry in the
                // view where Uninstall found the entry.
                DeleteRegistry(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", SoftwareName);
            }

        }

        /// <summary>
        /// Opens HKLM\name writable in the view Uninstall chose and deletes the subkey whose name
        /// matches key, ignoring case. A failure to open or list the parent, a missing parent
        /// included, is logged with the full exception; a failure of the deletion itself is
        /// ignored.
        /// </summary>
        private void DeleteRegistry(string name, string key)
        {
            try
            {
                var reg = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView).OpenSubKey(name, true);
                var keys = reg.GetSubKeyNames();
                foreach (var k in keys)
                {
                    if (k.Equals(key, StringComparison.OrdinalIgnoreCase))
                    {
                        try
                        {
                            // DeleteSubKey throws when the key still has subkeys of its own, and
                            // that throw lands in the empty catch.
                            reg.DeleteSubKey(key);
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                EventLog?.Invoke(e.ToString());
            }
        }

        /// <summary>
        ///  删除安装目录
        /// </summary>
        private void DeleteInstallPath()
        {
            // Without an existing install folder nothing is deleted and the final 100% progress
            // event is not raised.
            if (string.IsNullOrEmpty(InstallPath) || !Directory.Exists(InstallPath))
            {
                return;
            }
            var source = Directory.GetFiles(InstallPath, "*.*", SearchOption.AllDirectories);
            var current = firstPartProgress;
            // Spreads progress from 20 to 99 evenly over the files: with 79 files each step is 1,
            // ending at 99 before the final 100. With no files the division gives infinity without
            // throwing, the loop is skipped, and only 100 is reported.
            double span = (99 - firstPartProgress) / source.Length;
            foreach (var file in source)
            {
                // A file that will not delete is retried only when it is an .exe whose running
                // processes were ended.
                if (!DeleteFile(file))
                {
                    if (KillProcess(file))
                    {
                        DeleteFile(file);
                    }
                }
                current += span;
                this.EventProgress?.Invoke(current);
            }
            this.EventProgress?.Invoke(100);
            // 延迟100-300毫秒删除文件夹
            System.Threading.Thread.Sleep(new Random().Next(100, 300));
            try
            {
                Directory.Delete(InstallPath, true);
            }
            catch (Exception e)
            {
                EventLog?.Invoke(e.Message);
            }
        }
        /// <summary>
        ///  结束进程
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private bool KillProcess(string file)
        {
            bool result = false;
            // Ends every process whose name equals the file's base name, so app.exe matches all
            // processes named app; the ".exe" test is case-sensitive, so a file named APP.EXE is
            // not handled here.
            if (file.EndsWith(".exe"))
            {
                var processes = System.Diagnostics.Process.GetProcessesByName(Path.GetFileNameWithoutExtension(file));
                List<int> killed = new List<int>();
                foreach (var item in processes)
                {
                    // FirstOrDefault returns 0 when the id is not yet in killed, which skips ids
                    // already ended.
                    if (killed.FirstOrDefault(p => p == item.Id) == 0)
                    {
                        try
                        {
                            item.Kill();
                            killed.Add(item.Id);
                            result = true;
                        }
                        catch (Exception e)
                        {
                            // The first failure stops the loop and makes the result false even if
                            // earlier kills succeeded.
                            EventLog?.Invoke(e.Message);
                            result = false;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        private bool DeleteFile(string file)
        {
            // A missing file counts as deleted, so callers treat absent and removed files alike.
            if (!File.Exists(file))
            {
                return true;
            }
            // Logged before the attempt, so the message appears even when every try fails.
            EventLog?.Invoke("Deleted: " + file);
            var result = false;
            // Up to five attempts with 100 ms between failures. The read-only flag is cleared
            // first because FileInfo.Delete fails on read-only files.
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    FileInfo f = new FileInfo(file);
                    if (f.IsReadOnly)
                    {
                        f.IsReadOnly = false;
                    }
                    f.Delete();
                    result = true;
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep(100);
                    continue;
                }
                break;
            }
            return result;
        }
    }
}
