/*
 * Replaces every character with code 141 by a carriage return and returns the new string.
 */
using System;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static string HardCR(string c)
		{
			string result = c.Replace( (char)141, '\r');
			return result;
		}


	}
}
