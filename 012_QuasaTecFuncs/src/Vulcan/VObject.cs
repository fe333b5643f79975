namespace Vulcan
{
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.InteropServices;
	using Vulcan.Internal;

	#region VObject
	/// <summary>
	/// Vulcan base class for Vulcan-defined classes.
	/// </summary>
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	public class VObject
	{
		/// <exclude />
		public object oCargo;   //Place to store user Cargo

		/// <exclude />
		public VObject()
		{
		}

		/// <exclude />
		~VObject()
		{
			// The finalizer calls the virtual Destroy, so a subclass override runs on the
			// finalizer thread and must not depend on other managed objects still being alive.
			Destroy();
		}
		
		/// <summary>
		/// Perform final garbage collection operations.
		/// </summary>
		/// <param name="a">Extra arguments.</param>
		/// <returns>Self.</returns>
		[ClipperCallingConvention(new string[] { })]
		public virtual __Usual Destroy(params __Usual[] a)
		{
			// The base version does no cleanup and only returns the object itself as a Usual.
			return this;
		}
	}
	#endregion VObject
}
