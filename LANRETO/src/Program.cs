/*
 * Entry point that allows only one copy of this executable and makes sure it runs with
 * administrator rights before any UI appears. If a copy is already running, its window is brought
 * forward and this process ends. If the process is not elevated, it relaunches itself through the
 * "runas" verb with the same arguments and exits. Only an elevated first instance installs the
 * global exception handlers and shows the start form. The start form's dialog result then picks
 * which FormMain constructor argument is used.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Security.Permissions;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Security.Principal;

namespace LANRETO
{
    static class Program
    {
        /// <summary>
        /// Win32 calls used to restore and focus the window of an instance that is already running.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Null means no other process runs from this same executable file.
            Process instance = RunningInstance();
            if (instance == null)
            {
                // With UAC on, a non-elevated token of an admin user is not in the Administrators
                // role, so this returns false and takes the relaunch path.
                if (IsAdministrator())
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    initApp();
                }
                else
                {
                    ProcessStartInfo proc = new ProcessStartInfo();
                    proc.FileName = Application.ExecutablePath;
                    proc.Arguments = string.Join(" ",args);
                    proc.Verb = "runas";
                    proc.UseShellExecute = true;
                    proc.WorkingDirectory = Global.applicationPath;
                    try
                    {
                        // If the user cancels the elevation prompt, Process.Start throws and this
                        // process quits without starting anything.
                        Process.Start(proc);
                    }
                    catch
                    {
                        return;
                    }
                    Application.Exit();
                }
            }
            else
            {
                // Command 1 shows the window in its normal state, restoring it if it was
                // minimized, before it is focused.
                ShowWindowAsync(instance.MainWindowHandle, 1);
                SetForegroundWindow(instance.MainWindowHandle);
            }

        }
        /// <summary>
        /// Candidates are processes with the same name, other than this one, whose main module path
        /// equals this assembly's location, so a same-named exe in another folder is not treated as
        /// a running instance.
        /// </summary>
        public static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(current.ProcessName);
            foreach (Process process in processes)
            {
                //遍历与当前进程名称相同的进程列表
                if (process.Id != current.Id)
                {
                    //如果进程的ID不等于当前运行的ID
                    if (System.Reflection.Assembly.GetExecutingAssembly().Location.Replace("/ ", "\\ ") == process.MainModule.FileName)
                    {
                        //那么就返回这个进程
                        return process;
                    }
                }
            }
            return null;//否则才返回空
        }
        private static void initApp()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            //界面线程异常和未处理异常统一弹框
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(MainUIThreadExceptionHandler);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(MainUIUnhandledExceptionHandler);
            // The start form runs modally before the message loop; the main form is created only
            // after it closes.
            FormStart start = new FormStart();
            DialogResult dialogResult = start.ShowDialog();
            start.Activate();
            if (dialogResult == DialogResult.OK)
            {
                // Application.Run blocks until the main form closes, so the start form is disposed
                // only at shutdown.
                Application.Run(new FormMain(true));
                start.Dispose();
            }
            else
            {
                Application.Run(new FormMain(false));
                start.Dispose();
            }
        }
        /// <summary>
        /// Handles exceptions thrown on the UI thread, so the message loop keeps running after the
        /// box is closed.
        /// </summary>
        public static void MainUIThreadExceptionHandler(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            // The caption carries the service contact number from Global.configModel.
            MessageBox.Show(e.Exception.Message + e.Exception.ToString(), "请截图发给客服协助解决(QQ:" + Global.configModel.serviceQQ + ")，线程异常:",
                                         MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Reports exceptions from non-UI threads and other exceptions that no code handled.
        /// </summary>
        public static void MainUIUnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            MessageBox.Show(e.ExceptionObject.ToString(), "请截图发给客服协助解决(QQ:" + Global.configModel.serviceQQ + ")，未处理的异常:",
                                           MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        private static bool IsAdministrator()
        {
            WindowsIdentity current = WindowsIdentity.GetCurrent();
            if (current != null)
            {
                WindowsPrincipal principal = new WindowsPrincipal(current);
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            return false;
        }
    }

}
