/*
 * Starts the update window, run with administrator rights, unless a copy of the same executable is
 * already open. Main first asks RunningInstance for another process of this executable. If one is
 * found, that copy's window is restored and raised, and this copy ends. Otherwise an administrator
 * gets Form1 in a message loop. Anyone else relaunches the executable through the runas verb with
 * no command-line arguments, and this copy exits.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.Principal;
using System.ServiceProcess;
namespace LANRETOUpdate
{
    static class Program
    {
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        public static Process RunningInstance()
        {
            //定位当前进程
            
            Process current = Process.GetCurrentProcess();
            //查找其他同名进程、，同一目录下的同名进程
            Process[] processes = Process.GetProcessesByName(current.ProcessName);
            // Only processes with the same name and a different Id are compared. The first one
            // whose main module path equals this assembly's location, after the Replace, is
            // returned, so a same-named program in another folder does not count.
            foreach (Process process in processes)
            {
                if (process.Id != current.Id)//不同进程
                {
                    //Assembly.GetExecutingAssembly().Location程序集位置  将字符 '/ '和 '\ ' 互换之后   比较是否是一个进程
                    if (Assembly.GetExecutingAssembly().Location.Replace("/ ", "\\ ") == process.MainModule.FileName)
                    {
                            return process;
                    }
                }
            }
            return null;
        }

        [STAThread]
        static void Main()
        {
            Process instance = RunningInstance();
            if (instance == null)
            {
                if (IsAdministrator())
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new Form1());
                }
                else
                {
                    ProcessStartInfo newProcessInfo = new ProcessStartInfo();
                    newProcessInfo.FileName = Application.ExecutablePath;
                    newProcessInfo.Verb = "runas";
                    newProcessInfo.UseShellExecute = true;
                    // StartupPath is the executable's folder, so the elevated copy starts in the
                    // same folder as this one.
                    newProcessInfo.WorkingDirectory = Application.StartupPath;
                    try
                    {
                        // Declining the elevation prompt makes Process.Start throw, and the catch
                        // then ends this copy silently, so no updater runs at all.
                        Process.Start(newProcessInfo);
                    }
                    catch
                    {
                        return;
                    }
                    //如果管理员权限启动，那么将现有权限进程直接关闭。
                    Application.Exit();
                }
            }
            else
            {
                //ShowWinowAsync()，让程序以上一次显示的权限显示
                ShowWindowAsync(instance.MainWindowHandle, 1);
                // ShowWindowAsync with 1 restores a minimised window first, so this call raises a
                // visible window.
                SetForegroundWindow(instance.MainWindowHandle);
            }
        }

        private static bool IsAdministrator()
        {
            WindowsIdentity current = WindowsIdentity.GetCurrent();
            if (current != null)
            {
                WindowsPrincipal windowsPrincipal = new WindowsPrincipal(current);
                return windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            // No current identity counts as lacking administrator rights, which sends Main down
            // the relaunch branch.
            return false;
        }
    }
}
