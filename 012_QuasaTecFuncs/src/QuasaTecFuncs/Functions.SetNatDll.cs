/*
 * Switches the runtime's national collation data by name. VO28NAT is set with an empty byte table.
 * Each name in a fixed list is loaded as a byte array from the RES_Collation resources and passed
 * to State.SetNatDLL. Any other name, or a null argument, returns false. Only the upper-cased file
 * name without directory or extension is compared.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using Microsoft.Win32;
using Vulcan;
using Vulcan.Internal;
using Vulcan.Runtime;

namespace QuasaTecFuncs
{
	public sealed partial class Functions
	{


		public static bool SetNatDll(string cNewDLL)
		{
			bool result;

			String fileName = "";
			bool success = true;
			Object data;
			String resourceName = "";

			//
			// Load the new national DLL
			//
			if (cNewDLL == null)
				result = false;
			else
			{
				success = true;
				// For example, C:\Lib\german.dll becomes GERMAN, which matches an entry in the
				// list below.
				fileName = Path.GetFileNameWithoutExtension(cNewDLL).ToUpper();

				// VO28NAT needs no resource and reports success without checking what SetNatDLL
				// returns.
				if (fileName == "VO28NAT")
				{
					State.SetNatDLL("VO28NAT", new byte[0]);
					result = true;
				}
				else
				{
					
					// Every listed name is also its own resource name, so adding a collation takes
					// a new branch here and a resource with that exact name.
					if (fileName == "BRAZIL")
						resourceName = fileName;
					else if (fileName == "CROATIA")
						resourceName = fileName;
					else if (fileName == "CZECH852")
						resourceName = fileName;
					else if (fileName == "CZECH895")
						resourceName = fileName;
					else if (fileName == "DANISH")
						resourceName = fileName;
					else if (fileName == "DUTCH")
						resourceName = fileName;
					else if (fileName == "FINNISH")
						resourceName = fileName;
					else if (fileName == "FRENCH")
						resourceName = fileName;
					else if (fileName == "GERMAN")
						resourceName = fileName;
					else if (fileName == "GERMAN2")
						resourceName = fileName;
					else if (fileName == "HUNG852")
						resourceName = fileName;
					else if (fileName == "HUNGCWI")
						resourceName = fileName;
					else if (fileName == "ITALIAN")
						resourceName = fileName;
					else if (fileName == "NORWEGN")
						resourceName = fileName;
					else if (fileName == "POL-ISO")
						resourceName = fileName;
					else if (fileName == "POL-MAZ")
						resourceName = fileName;
					else if (fileName == "POL852")
						resourceName = fileName;
					else if (fileName == "PORT850")
						resourceName = fileName;
					else if (fileName == "PORT860")
						resourceName = fileName;
					else if (fileName == "ROMANIA")
						resourceName = fileName;
					else if (fileName == "RUSSIAN")
						resourceName = fileName;
					else if (fileName == "SERBIA")
						resourceName = fileName;
					else if (fileName == "SL-W-95")
						resourceName = fileName;
					else if (fileName == "SL-W-AS7")
						resourceName = fileName;
					else if (fileName == "SL-W-EE")
						resourceName = fileName;
					else if (fileName == "SLOV852")
						resourceName = fileName;
					else if (fileName == "SLOV895")
						resourceName = fileName;
					else if (fileName == "SPANISH")
						resourceName = fileName;
					else if (fileName == "SWEDISH")
						resourceName = fileName;
					else if (fileName == "UK")
						resourceName = fileName;
					else
						success = false;

					// Load DLL from resource stream
					if ( success )
					{
						// A failure while reading the resource, casting it to a byte array or
						// applying it makes the method return false instead of throwing. Otherwise
						// the result is whatever SetNatDLL reports.
						try
						{
							byte[] arrRaw;
							RES_Collation rcoll = new RES_Collation();
							data = rcoll.GetObject(resourceName);
							arrRaw = (byte[]) data;
							// The full cNewDLL argument, not the trimmed upper-case name, is
							// passed along with the bytes.
							success = State.SetNatDLL(cNewDLL, arrRaw);
						}
						catch
						{ 
							success = false;
						}
					}

					result = success;
				}
		    }
			return result;
		}


    }
}
