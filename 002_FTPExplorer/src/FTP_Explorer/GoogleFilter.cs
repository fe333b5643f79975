/*
 * Decides whether candidate strings match a typed filter. The constructor parses the filter once.
 * Text in one pair of matching quotes, or a single word without + or -, stays a plain substring.
 * Otherwise the filter is split on spaces into GoogleFilterWord terms marked required (+),
 * excluded (-) or optional, and _lGoogle is set. Fit turns its argument into an array of strings
 * and tests it in the chosen mode, ignoring case in both.
 */
using Vulcan;
using Vulcan.Internal;
using RT = QuasaTecFuncs.Functions;

namespace FTP_Explorer
{
	public class GoogleFilter
	{
		protected string _cFilter = "";
		protected __Array _aWords;
		protected bool _lGoogle;

		[ClipperCallingConvention(new string[] { "uExpression" })]
		public virtual __Usual Fit(params __Usual[] args)
		{
			__Usual uExpression = args != null && args.Length > 0 ? args[0] : default(__Usual);
			bool lContains = false;
			uint i, j, k;
			int nHits;
			int nWord;
			bool lBreak = false;
			__Array aCompare;
			GoogleFilterWord oWord;

			// Strings, arrays and other values all become an array of strings for the loops below.
			if (RT.IsString(uExpression))
			{
				aCompare = new __Array(new __Usual[] { uExpression });
			}
			else if (RT.IsArray(uExpression))
			{
				aCompare = RT.AClone((__Array)__Usual.ToObject(uExpression));
			}
			else
			{
				aCompare = new __Array(new __Usual[] { (__Usual)RT.AsString(uExpression) });
			}

			k = RT.ALen(aCompare);

			for (j = 1; j <= k; j++)
			{
				if (!RT.IsString(aCompare.__GetElement((int)j - 1)))
				{
					aCompare.__SetElement((__Usual)RT.AsString(aCompare.__GetElement((int)j - 1)), (int)j - 1);
				}
			}

			// Example: the filter "+ftp -old log" against "FTP_log.txt" matches ftp and log, so
			// nHits is 2 and the result is true; against "old_ftp.log" the excluded term matches
			// and the result is false.
			if (_lGoogle)
			{
				nHits = 0;

				i = RT.ALen(_aWords);

				for (j = 1; j <= i; j++)
				{
					nWord = 0;

					oWord = (GoogleFilterWord)__Usual.ToObject(_aWords.__GetElement((int)j - 1));

					for (k = 1; k <= RT.ALen(aCompare); k++)
					{
						if (RT.InStr(oWord.cWord, RT.Lower((string)aCompare.__GetElement((int)k - 1))))
						{
							// An excluded term found in any candidate rejects the whole input,
							// whatever matched before.
							if (oWord.lMissing)
							{
								nWord = 0;
								nHits = 0;

								lContains = false;

								lBreak = true;

								break;
							}
							else
							{
								nWord++;
								nHits++;
							}
						}
					}

					// A required term that matched no candidate also rejects the input.
					if (oWord.lRequired && nWord == 0)
					{
						nHits = 0;

						lContains = false;

						lBreak = true;
					}

					if (lBreak)
					{
						break;
					}
				}

				// Rejections reset nHits to 0; otherwise at least one term must have matched.
				lContains = (nHits > 0);
			}
			else
			{
				for (j = 1; j <= RT.ALen(aCompare); j++)
				{
					// Filter and candidate are both uppercased, so matching ignores case.
					if (RT.InStr(RT.Upper(_cFilter), RT.Upper((string)aCompare.__GetElement((int)j - 1))))
					{
						lContains = true;

						break;
					}
				}
			}

			return (__Usual)lContains;
		}

		[ClipperCallingConvention(new string[] { "cFilter" })]
		public GoogleFilter(params __Usual[] args)
		{
			__Usual cFilter = args != null && args.Length > 0 ? args[0] : default(__Usual);
			__Array aTWords;
			string cFirstChar, cLastChar;
			uint i, j;

			_cFilter = "";
			_aWords = new __Array(new __Usual[0]);
			_lGoogle = false;

			_cFilter = RT.AllTrim((string)cFilter);

			cFirstChar = RT.Left(_cFilter, 1);
			cLastChar = RT.Right(_cFilter, 1);

			// Matching quotes with no further quote of that kind inside mean the text is matched
			// literally, spaces and leading signs included.
			if ((cFirstChar == "\"" && cFirstChar == cLastChar && !RT.InStr(cFirstChar, RT.SubStr3(_cFilter, 2, (uint)(_cFilter.Length - 2)))) ||
				(cFirstChar == "'" && cFirstChar == cLastChar && !RT.InStr(cFirstChar, RT.SubStr3(_cFilter, 2, (uint)(_cFilter.Length - 2)))))
			{
				_cFilter = RT.SubStr3(_cFilter, 2, (uint)(_cFilter.Length - 2));
			}
			else if (RT.InStr(" ", _cFilter) || RT.Left(_cFilter, 1) == "+" || RT.Left(_cFilter, 1) == "-")
			{
				aTWords = FTP_Explorer.Exe.Functions.String2Array(_cFilter, " ");
				i = RT.ALen(aTWords);

				if (i > 1 || RT.Left(_cFilter, 1) == "+" || RT.Left(_cFilter, 1) == "-")
				{
					_lGoogle = true;

					_aWords = RT.ArrayNew((__Usual)i);

					for (j = 1; j <= i; j++)
					{
						_aWords.__SetElement(new __Usual((object)new GoogleFilterWord(aTWords.__GetElement((int)j - 1))), (int)j - 1);
					}
				}
			}
		}
	}

	public class GoogleFilterWord
	{
		public string cWord = "";
		public bool lRequired, lMissing;

		[ClipperCallingConvention(new string[] { "cSearch" })]
		public GoogleFilterWord(params __Usual[] args)
		{
			__Usual cSearch = args != null && args.Length > 0 ? args[0] : default(__Usual);
			string cFirstChar;

			// The sign is removed; unsigned terms leave both flags false.
			cFirstChar = RT.Left((string)cSearch, 1);

			if (cFirstChar == "+")
			{
				lMissing = false;
				lRequired = true;

				cWord = RT.SubStr2((string)cSearch, 2);
			}
			else if (cFirstChar == "-")
			{
				lMissing = true;
				lRequired = false;

				cWord = RT.SubStr2((string)cSearch, 2);
			}
			else
			{
				cWord = (string)cSearch;
			}

			// Lowercased because Fit looks for the term in lowercased candidates.
			if (RT.Left(cWord, 1) == "\"" && RT.Right(cWord, 1) == "\"")
			{
				cWord = RT.Lower(RT.SubStr3(cWord, 2, (uint)(cWord.Length - 2)));
			}
			else
			{
				cWord = RT.Lower(cWord);
			}
		}
	}
}
