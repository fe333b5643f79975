using System;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		[ClipperCallingConvention(new string[] { "cMemo", "nLineLen", "nTabSize", "lWrap" })]
		public static uint MLCount(params Vulcan.__Usual[] a)
		{
			uint result;

			__Usual cMemo = __Usual._NIL, nLineLen = __Usual._NIL, nTabSize = __Usual._NIL, lWrap = __Usual._NIL;
			if ((a != null) && (a.Length > 0))
			{
				cMemo = a[0];
				if (a.Length > 1)
				{
					nLineLen = a[1];
					if (a.Length > 2)
					{
						nTabSize = a[2];
						if (a.Length > 3)
							lWrap = a[3];
					}
				}
			}
			String parceString = "";
			int nLineLen_;
			int nTabSize_;
			bool lWrap_;
			int retPos;
			uint lineCount = 0;
			int pos = 0;
			bool InvalidParam = false;

			// A memo that is not a string counts as 0 lines and raises no error.
			if (cMemo.IsString)
			{
			    parceString = (string)cMemo;
			}
			else
			{
			    InvalidParam = true;
			}

			// nLineLen
			if (nLineLen == __Usual._NIL)
				nLineLen_ = 79;		// default value
			else if (nLineLen.IsNumeric)
				nLineLen_ = (int)nLineLen;
			else
			{
				throw Error.DataTypeError("MLCount", nameof(nLineLen), 2, new __Array(new __Usual[] { nLineLen }));
			}

			// nTabSize
			if (nTabSize == __Usual._NIL)
				nTabSize_ = 4;		// default value
			else if (nTabSize.IsNumeric)
				nTabSize_ = (int)nTabSize;
			else
			{
				throw Error.DataTypeError("MLCount", nameof(nTabSize), 3, new __Array(new __Usual[] { nTabSize }));
			}

			if (lWrap == __Usual._NIL)
				lWrap_ = true;		// default value
			else if (lWrap.IsLogic)
				lWrap_ = (bool)lWrap;
			else
			{
				throw Error.DataTypeError("MLCount", nameof(lWrap), 4, new __Array(new __Usual[] { lWrap }));
			}
		    // Check params and count all lines
			//
			// Ignore nLineLen Values less than 0
			// and greater than 254 as no error is
			// returned in CA-VO (though they should)
		    if ( !InvalidParam && nLineLen_ > 0 && nLineLen_ <= 254 ) 
		    {
				// Ensure nTabSize <= nLineLen
				if ( nTabSize_ > nLineLen_ )
				{
					nTabSize_ = nLineLen_;
				}
			
				// Now count lines 
				retPos = 1;

				// MemoLineLength returns the length of the next line from pos, or 0 at the end; each
				// nonzero result adds one line.
				while (retPos != 0)
				{
					retPos = MemoLineLength( parceString, pos, nLineLen_, nTabSize_, lWrap_); 

					if (retPos != 0) 
					{ 
						pos += retPos; 
						lineCount++; 
					} 
				}
			}
		    result = lineCount;
			return result;
		}


    }
}
