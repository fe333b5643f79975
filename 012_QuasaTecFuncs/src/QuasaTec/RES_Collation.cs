/*
 * Wraps a ResourceManager over the assembly's QuasaTec.collation resources; GetObject looks up an
 * object by name and returns null when nothing is found or no manager exists.
 */
namespace QuasaTec {
	using System.Reflection;

	/// <summary>
	///    Strongly typed collation resource helper class
	/// </summary>

	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	internal class RES_Collation {
		protected System.Resources.ResourceManager rm;

		public RES_Collation() 
		{
			this.rm = new global::System.Resources.ResourceManager("QuasaTec.collation", this.GetType().Assembly);
		}

		public object GetObject(string name) 
		{
			if (rm != null) 
			{
				return (rm.GetObject(name));
			}
			return null;
		}
	}
}
