/*
 * Deletes the named subkey under one application key, first in the local-machine hive and then in
 * the current-user hive, and discards any exception from either attempt.
 */
using System.Runtime.CompilerServices;
using Microsoft.Win32;

using Vulcan;

namespace QuasaTecFuncs
{
    public sealed partial class Functions
    {

        public static bool DeleteRTRegKey(string cSubKey)
        {
            bool result;
            RegistryKey	oKey = null;

            // Each hive has its own try block, so a failure in the first one, such as lacking
            // write rights, does not stop the second.
            try
            {
                oKey = Registry.LocalMachine.OpenSubKey(@"Software\ComputerAssociates\CA-Visual Objects Applications", true);
                if (oKey != null)
                    oKey.DeleteSubKey(cSubKey);
            }
            catch { }
            
            try
            {
                oKey = Registry.CurrentUser.OpenSubKey(@"Software\ComputerAssociates\CA-Visual Objects Applications", true);
                if (oKey != null)
                    oKey.DeleteSubKey(cSubKey);
            }
            catch {}

            result = (oKey != null);

            return result;
        }

    }
}
