using System;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ZusiMeterGaugesLib.Utils
{
    /// <summary>
    /// The simulator's process name comes from the appSettings key "ZusiProcessName"; without it,
    /// or while the simulator is not running, BringZusiToFront does nothing.
    /// </summary>
    public static class AppHelper
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        public static void BringZusiToFront()
        {
            var processName = ConfigurationManager.AppSettings["ZusiProcessName"];
            if (string.IsNullOrEmpty(processName))
                return;

            foreach (var process in Process.GetProcessesByName(processName))
            {
                using (process)
                {
                    if (process.MainWindowHandle != IntPtr.Zero)
                    {
                        SetForegroundWindow(process.MainWindowHandle);
                        return;
                    }
                }
            }
        }
    }
}
