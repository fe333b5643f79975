internal class VersionNumbers
{

    internal const string AssemblyVersion = "4.0.401.0";
    internal const string AssemblyFileVersion = "4.0.401.0";
    internal const string RDDBaseAssemblyVersion = "4.0.401.0";
    internal const string CopyRight = "Copyright (c) 2004-2015 Calvavex Database Systems, Inc. Exampletown, USA";
    internal const string WebSite = "http://www.devtools.example";
    /// <summary>
    /// Full registry paths including the hive; INSTALLPATH names the value read under them.
    /// </summary>
    internal const string REG_KEY = "HKEY_LOCAL_MACHINE\\Software\\Calvavex\\Vulcan.NET\\4.0";
    internal const string REG_KEY_DEV = "HKEY_LOCAL_MACHINE\\Software\\Calvavex\\Vulcan.NET_Dev";
    /// <summary>
    /// Format string: {0} receives the registry key path that could not be read.
    /// </summary>
    internal const string REGKEYCORRUPT = "Registry key '{0}' is missing or damaged.  Please run a repair install of Vulcan.NET.";
    internal const string INSTALLPATH = "Installpath";


}
