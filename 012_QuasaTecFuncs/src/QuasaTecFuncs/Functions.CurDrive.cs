/*
 * Returns the text before the first volume separator of the current directory, so a directory
 * C:\Work gives C without the colon; when there is no separator, the whole path is returned.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static string CurDrive()
		{
			string result;

			String currentDir = "";
			int i;

			currentDir = System.IO.Directory.GetCurrentDirectory();
			i = currentDir.IndexOf(Path.VolumeSeparatorChar);

			if(i >= 0)
				currentDir = currentDir.Substring(0, i);         // there is a drive so use it
		    result = currentDir;
			return result;
		}


    }
}
