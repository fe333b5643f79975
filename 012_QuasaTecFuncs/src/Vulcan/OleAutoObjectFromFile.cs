using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Vulcan;
using Vulcan.Runtime;
using Microsoft.Win32;
using System.IO;

namespace Vulcan {
	/// <summary>
	/// Handle Ole2 objects from file.
	/// </summary>
	
	[DebuggerDisplay("Type= {__ComObject}, File={cFileName}", Type = "OleAutoObjectFromFile") ]
	[StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]public class OleAutoObjectFromFile : OleAutoObject {
		/// <summary>
		/// the file name, read-only.
		/// </summary>
		
		protected string _cFileName ;
		/// <summary>
		/// Read-only from outside. Only subclasses can assign _cFileName, so the value is null
		/// until one of them sets it.
		/// </summary>
		public string cFileName {
			get {
				return _cFileName ;
			}
		}
	}
}
