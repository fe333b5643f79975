using System.Runtime.InteropServices;
using System.Windows.Forms;
using Vulcan;
using Vulcan.Runtime;

/// <summary>
/// Loads resources named "QuasaTec.collation" from the assembly that defines the runtime type of
/// this instance.
/// </summary>
[StructLayout(LayoutKind.Auto , CharSet=CharSet.Auto)]
internal class RES_Collation {
    protected System.Resources.ResourceManager rm;

    /// <summary>
    /// Create a new ResourceManager instance.
    /// </summary>
    public RES_Collation () {
        this.rm = new System.Resources.ResourceManager ( "QuasaTec.collation", this.GetType().Assembly );
    }

    /// <summary>
    /// Returns null when no manager is present. Otherwise ResourceManager.GetObject returns null
    /// for an unknown name.
    /// </summary>
    public object GetObject ( string name ) {
        if ( rm != null ) {
            return rm.GetObject ( name );
        }
        else { 
            return null;
        }
    }
}
