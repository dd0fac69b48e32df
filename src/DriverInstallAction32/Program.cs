/*
 * Installs a driver package by handing the INF file that sits beside the running executable to
 * DIFxAPI's DriverPackageInstall. The outcome is printed to the console, followed by a two-second
 * pause. The process then exits with the API's return code.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace DriverPackageInstallAction
{
    class Program
    {
        /// <summary>
        /// These flags are bit masks meant to be combined with OR.
        /// </summary>
        private const int DRIVER_PACKAGE_REPAIR = 0x00000001;
        private const int DRIVER_PACKAGE_SILENT = 0x00000002;
        private const int DRIVER_PACKAGE_FORCE = 0x00000004;
        private const int DRIVER_PACKAGE_ONLY_IF_DEVICE_PRESENT = 0x00000008;
        private const int DRIVER_PACKAGE_LEGACY_MODE = 0x00000010;
        private const int DRIVER_PACKAGE_DELETE_FILES = 0x00000020;

        [DllImport ("DIFxAPI.dll", CharSet = CharSet.Unicode)]
        public static extern int DriverPackagePreinstall(string DriverPackageInfPath, int Flags);

        [DllImport ("DIFxAPI.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern int DriverPackageInstall([MarshalAs (UnmanagedType.LPTStr)] string DriverPackageInfPath, int Flags, IntPtr pInstallerInfo, out bool pNeedReboot);

        [DllImport ("DIFxAPI.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern int DriverPackageInstall (ref string DriverPackageInfPath, [In] int Flags, IntPtr pInstallerInfo, out bool pNeedReboot);

        static void Main()
        {
            var fi = new FileInfo(Assembly.GetExecutingAssembly().Location);
            string path = fi.DirectoryName + "\\USB_Sensor_Gateway.inf";
            // Combining FORCE and REPAIR gives 0x4 | 0x1 = 0x5.
            int flags = DRIVER_PACKAGE_FORCE | DRIVER_PACKAGE_REPAIR;

            Console.WriteLine("Installing Driver for USB Gateway.");

            bool needReboot;
            // A plain string argument selects the overload without ref, and IntPtr.Zero passes no
            // installer information.
            var returnCode = DriverPackageInstall(path, flags, IntPtr.Zero, out needReboot);

            var success = returnCode == 0;
            if (!success)
                Console.WriteLine($"Driver installation failed: {returnCode}.");
            else
            {
                Console.WriteLine("Driver installed successfully!");
                // A required reboot only adds a console message and does not change the exit code.
                success = !needReboot;
                if (!success)
                    Console.WriteLine("You will need to reboot your computer!");
            }


            // The pause keeps the output visible before the console closes.
            Thread.Sleep(2000);

            // A zero code is returned after a successful install, even when a reboot is still
            // needed.
            Environment.ExitCode = returnCode;
        }
    }
}
