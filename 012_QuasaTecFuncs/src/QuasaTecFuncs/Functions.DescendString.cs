/*
 * Builds the descending form of a string by replacing each character below 256 with 255 minus its
 * code. For example, 'A' (65) becomes code 190; higher characters stay unchanged.
 */
using System.Text;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
    {


        //
		// Helper method for Descend
		//
		internal static string DescendString(string s)
		{
			string result;

			StringBuilder sb = new StringBuilder(s);
			int maxLen = s.Length - 1;
			for (int i = 0; i <= maxLen; i++)
				if (sb[i] < 256)
					sb[i] = (char)(255 - sb[i]);
                result = sb.ToString();
			return result;
		}


    }
}
