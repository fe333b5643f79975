using System;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static Vulcan.__Usual Tone(uint dwFreq, uint dwDur)
		{
			var Frequency = (int)dwFreq;
			// Converts ticks of 1/18 s to milliseconds, e.g. 18 ticks give 1000 ms.
			var Duration = (int)(dwDur * 1000) / 18; // Duration is in 1/18th of seconds but Beep expects milliseconds
			Console.Beep(Frequency, Duration);

			return __Usual._NIL;
		}


	}
}
