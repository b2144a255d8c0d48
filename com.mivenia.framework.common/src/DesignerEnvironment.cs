/*
 * Detects whether code is running inside a visual designer. Either the license manager's
 * design-time mode or a known designer host process name is enough.
 */
using System.ComponentModel;
using System.Diagnostics;

namespace com.mivenia.framework.common
{
    /// <summary>
    /// Liefert eine Information darüber ob .NET gerade im DesignerEnvironment läuft
    /// </summary>
    public static class DesignerEnvironment
    {
        /// <summary>
        /// Liefert eine Information darüber ob ein Assembly gerade im DesignerEnvironment läuft
        /// </summary>
        /// <returns>true, wenn ein Assembly gerade im DesignerEnvironment läuft, andernfalls false</returns>
        public static bool IsRunningInDesigner
        {
            get
            {
                return (LicenseManager.UsageMode == LicenseUsageMode.Designtime) || IsDesignerProcess;
            }
        }

        /// <summary>
        /// Computed once from the process name when the class is initialized, then cached.
        /// </summary>
        private static readonly bool IsDesignerProcess = DetectDesignerProcess();

        private static bool DetectDesignerProcess()
        {
            // The Process object is disposed after its name is read. Names are compared ignoring
            // case, with a prefix match for the last two.
            using (var currentProcess = Process.GetCurrentProcess())
            {
                var processName = currentProcess.ProcessName;

                return processName.Equals("devenv", System.StringComparison.OrdinalIgnoreCase) ||
                       processName.Equals("FxDesignToolsServer", System.StringComparison.OrdinalIgnoreCase) ||
                       processName.StartsWith("DesignToolsServer", System.StringComparison.OrdinalIgnoreCase) ||
                       processName.StartsWith("Microsoft.DotNet.DesignTools.Server", System.StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
