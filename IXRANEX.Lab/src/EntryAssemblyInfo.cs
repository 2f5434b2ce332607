using System;
using System.Diagnostics;
using System.Reflection;
using System.Security;
using System.Security.Permissions;

/// <summary>
/// Global variable ExecutablePath of type string
/// Variable path to: 
///  - executable 
///   OR - host executable application. 
///   E.g., Application domains can host a variety of executable application.
/// </summary>
internal static class EntryAssemblyInfo
{
    private static string _executablePath = null;
    public static string ExecutablePath
    {
        get
        {
            if (_executablePath == null)
            {
                // Read permissions have to be checked against the code base location 
                // or file path of the process/executing assembly, not the AppBase. 
                // If the current AppDomain is not sandboxed by the runtime host, getting 
                // the Assembly.CodeBase location and the process main module file name are not affected. 
                var permissions = new PermissionSet(PermissionState.None);
                permissions.AddPermission(new FileIOPermission(PermissionState.Unrestricted));
                permissions.AddPermission(new SecurityPermission(SecurityPermissionFlag.UnmanagedCode));
                permissions.Assert();

                string codeBase = null;
                System.Reflection.Assembly entryAssembly = Assembly.GetEntryAssembly();
                // Normal execution
                if (entryAssembly != null)
                {
                    // Full name of location including file:///C:/Program%20Files/Common%20yada%20yada/NET/12.0/IXRANEX/Lab/ for files  
                    codeBase = entryAssembly.CodeBase;
                }
                // Unit test execution 
                else
                {
                    codeBase = Process.GetCurrentProcess().MainModule.FileName;
                }
                PermissionSet.RevertAssert();

                if (String.IsNullOrWhiteSpace(codeBase))
                {
                    throw new Exception("Can not Get EntryAssembly or Process MainModule FileName");
                }

                var u = new Uri(codeBase);
                if (u.IsFile)
                    _executablePath = u.LocalPath + Uri.UnescapeDataString(u.Fragment);
                else
                    _executablePath = u.ToString();
            }
            return _executablePath;
        }
    }
}
