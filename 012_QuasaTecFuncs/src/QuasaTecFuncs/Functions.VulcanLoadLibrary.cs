using System;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static Assembly VulcanLoadLibrary(string libPath)
		{
			Assembly result;
			// LoadFrom throws on a bad path before any check is made.
			Assembly asm = Assembly.LoadFrom(libPath);
			// StartFunc of dynamically loaded vulcan module is never called!
			// therefore we need to do this here
			if (asm.GetCustomAttributes(typeof(Vulcan.Internal.VulcanCompilerVersionAttribute), false).Length == 0)
				throw new ArgumentException(SR.GetString("NotAVulcanLib", libPath));

			// Module initializers run here because the startup function of a loaded module does
			// not run them.
			asm.GetModules()[0].GetMethod("RunInitProcs").Invoke(null, null);
			result = asm;
			return result;
		}


	}
}
