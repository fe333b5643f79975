/*
 * Transforms a value so that sorting on the result reverses the original order. Strings go through
 * DescendString, dates are subtracted from a fixed constant, logics and numbers are negated, and
 * other types come back unchanged.
 */
using System;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static Vulcan.__Usual Descend(Vulcan.__Usual uValue)
		{
			Vulcan.__Usual result;

			if (uValue.IsString)
				result = DescendString((string)uValue);
			else if (uValue.IsDate)
			{
				result = (__VODate)(6364425u - (uint)(__VODate)uValue);
			}
			else if (uValue.IsLogic)
				result = !(bool)uValue;
			else if (uValue.IsInteger)
				result = -(Int32)uValue;
			else if (uValue.IsFloat)
				result = -(__VOFloat)uValue;
			else
				result = uValue;

			return result;
		}


	}
}
