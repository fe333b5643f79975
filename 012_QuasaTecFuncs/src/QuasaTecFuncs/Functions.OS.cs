/*
 * Builds a readable operating-system description from Environment.OSVersion by mapping known
 * platform and version numbers to names. The name is then formatted through the OSVersion resource
 * string together with the major, minor, build and revision numbers.
 */
using System;
using System.Runtime.CompilerServices;

using Vulcan;

namespace QuasaTecFuncs
{
    public sealed partial class Functions
    {

        /// <summary>
        /// Return the operating system on which your application is running.
        /// </summary>
        /// <param name="args">Any argument makes the function detect the
        /// Windows NT 5.x versions in more detail</param>
        /// <returns>
        /// Operating System in string format.
        /// </returns>
        public static string OS(params object[] args)
        {
            string result;
            string OpSysString = "";
            OperatingSystem OpSys;

            OpSys = Environment.OSVersion;

            // Win32Windows versions 4.0, 4.10 and 4.90 map to their consumer names, and build 2222
            // of 4.10 gets the SE name. Any other version on that platform leaves the name empty,
            // and only the version numbers remain.
            if (OpSys.Platform == PlatformID.Win32S)
            {
                OpSysString = "Win32s on Windows 3.1";
            }
            else if (OpSys.Platform == PlatformID.Win32Windows)
            {
                if (OpSys.Version.Major == 4)
                {
                    if (OpSys.Version.Minor == 0)
                    {
                        OpSysString = "Windows 95";
                    }
                    else if (OpSys.Version.Minor == 10)
                    {
                        OpSysString = "Windows 98";

                        if (OpSys.Version.Build == 2222)
                        {
                            OpSysString = "Windows 98 SE";
                        }
                    }
                    else if (OpSys.Version.Minor == 90)
                    {
                        OpSysString = "Windows ME";
                    }
                }
            }
            else if (OpSys.Platform == PlatformID.Win32NT)
            {
                // NT versions other than 5.x, such as 6.x or 10.x, keep the generic Windows NT
                // name; their exact numbers still appear through the format string.
                OpSysString = "Windows NT";

                // With no arguments only the major version is checked, so every 5.x, XP included,
                // is reported as Windows 2000. Any argument tells minors 0, 1 and 2 apart and
                // falls back to the full OS string for other 5.x minors.
                if (args.Length == 0)
                {
                    if (OpSys.Version.Major == 5)
                    {
                        OpSysString = "Windows 2000";
                    }
                }
                else
                {
                    if (OpSys.Version.Major == 5)
                    {
                        if (OpSys.Version.Minor == 0)
                            OpSysString = "Windows 2000";
                        else if (OpSys.Version.Minor == 1)
                            OpSysString = "Windows XP";
                        else if (OpSys.Version.Minor == 2)
                            OpSysString = "Windows 2003 Server";
                        else
                            OpSysString = OpSys.ToString();
                    }
                }
            }
            else
            {
                // Unrecognised platforms use the framework's own description string.
                OpSysString = OpSys.ToString();
            }

            result = String.Format(SR.GetString("OSVersion"), OpSysString, OpSys.Version.Major, OpSys.Version.Minor, OpSys.Version.Build, OpSys.Version.Revision);
            return result;
        }

    }
}
