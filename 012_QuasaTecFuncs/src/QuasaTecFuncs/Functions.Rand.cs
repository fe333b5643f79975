/*
 * Returns pseudo-random doubles from a generator shared by all overloads. A numeric usual seed
 * goes to the seeded overload; anything else goes to the unseeded one.
 */
using System;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static double Rand()
		{
			// On first unseeded use the seed is fixed, so unseeded sequences repeat between runs.
			if (randGenerator == null) randGenerator = new System.Random(100001);
			double result = randGenerator.NextDouble();
			return result;
		}


		public static double Rand(int nSeed)
		{
			// Every seeded call replaces the shared generator; a seed of zero or less uses the
			// clock's tick count instead.
			randGenerator = new System.Random(nSeed > 0?nSeed:(int)System.DateTime.Now.Ticks);
			double result = randGenerator.NextDouble();
			return result;
		}


		public static double Rand(__Usual nSeed)
		{
			double result;

			if (nSeed.IsNumeric)
				result = Rand((int)nSeed);
			else
				result = Rand();
			return result;
		}


	}
}
