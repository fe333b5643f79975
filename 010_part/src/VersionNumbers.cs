/// <summary>
/// These constants are compiled into every caller, so a changed value only takes effect once those
/// callers are rebuilt.
/// </summary>
internal class VersionNumbers
{
	internal const string AssemblyVersion = "4.0.401.0";
	internal const string AssemblyFileVersion = "4.0.401.0";
	internal const string RDDBaseAssemblyVersion = "4.0.401.0";
	internal const string CopyRight = "Copyright (c) 2004-2015 Calvavex Database Systems, Inc. Sample City, Example State";
	internal const string WebSite = "http://www.product-site.example";
	internal const string REG_KEY = "HKEY_LOCAL_MACHINE\\Software\\Calvavex\\Vulcan.NET\\4.0";
	internal const string REG_KEY_DEV = "HKEY_LOCAL_MACHINE\\Software\\Calvavex\\Vulcan.NET_Dev";
	/// <summary>
	/// {0} receives the registry key path; any literal brace added here must be doubled for
	/// String.Format.
	/// </summary>
	internal const string REGKEYCORRUPT = "Registry key '{0}' is missing or damaged.  Please run a repair install of Vulcan.NET.";
	internal const string INSTALLPATH = "Installpath";
}
