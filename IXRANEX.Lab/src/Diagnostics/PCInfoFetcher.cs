using System;
using System.Linq;
using System.Management;

namespace IXRANEX.Diagnostics
{
    /// <summary>
    /// Reads facts about the machine from WMI.
    /// </summary>
    public class PCInfoFetcher
    {
        /// <summary>
        /// The operating system's name (Win32_OperatingSystem's Caption); throws
        /// VMDiagnosticsException where it can't be read.
        /// </summary>
        public string GetOSName()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem"))
                {
                    return searcher.Get().Cast<ManagementBaseObject>().Select(o => (string)o["Caption"]).First();
                }
            }
            catch (Exception ex)
            {
                throw new VMDiagnosticsException("The operating system's name can't be read", ex);
            }
        }
    }
}
