/*
 * Builds the array of RDD names for a driver. An array argument is used directly. A string, or any
 * other value, is expanded into the driver plus the DBF base drivers it relies on. The elements of
 * aHidden are then appended when it is an array.
 */
using System;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.Internal;

namespace QuasaTecFuncs
{
    public sealed partial class Functions
    {
	    public static __Array __RddList(__Usual xDriver)
	    {
		    __Array result = __RddList(xDriver, false);
		    return result;
	    }


	    public static __Array __RddList(__Usual xDriver, __Usual aHidden)
	    {
		    // Helper function used (and required) by ListRDD Class

		    /* Ensure that we have an Array of RDDs to work with */
		    __Array rdds = null;
		    bool lAddCDX = false;
		    bool lAddDBF;
		    uint nType;
		    // An empty string or any value that is neither array nor string is replaced by
		    // RDDSetDefault(). nType holds 5 for array and 7 for string, matching the UsualType
		    // check on aHidden below.
		    if (IsArray(xDriver))
			    nType = 5;
		    else if (IsString(xDriver))
		    {
			    if (((string)xDriver).Length == 0)
				    xDriver = RDDSetDefault();
			    nType = 7;
		    }
		    else
		    {
			    xDriver = RDDSetDefault();
			    nType = 7;
		    }

		    if (nType == 5)
			    rdds = (__Array)xDriver;
		    else if (nType == 7)
		    {
			    // For example, DBFCDX yields DBF, _DBFCDX, DBFCDX; DBFNTX yields DBF, DBFNTX; an
			    // unlisted driver yields only itself.
			    rdds = new __Array(new __Usual[0]);
			    /* We suppose the DBF* RDDs always present */
			    if (__Usual.__InexactEquals(xDriver, "DBFNTX"))
				    lAddDBF = true;
			    else if (__Usual.__InexactEquals(xDriver, "_DBFCDX"))
				    lAddDBF = true;
			    else if (__Usual.__InexactEquals(xDriver, "DBFCDX"))
			    {
				    lAddCDX = true;
				    lAddDBF = true;
				    xDriver = "_DBFCDX";
			    }
			    else if (__Usual.__InexactEquals(xDriver, "DBFMDX"))
				    lAddDBF = true;
			    else
			    {
				    lAddDBF = false;
				    lAddCDX = false;
			    }
			    if (lAddDBF)
				    AAdd(rdds, "DBF");
			    /* Now add needed RDD */
			    AAdd(rdds, xDriver);
			    if (lAddCDX)
				    AAdd(rdds, "DBFCDX");
		    }
		    /* Append hidden RDDs */
		    if (UsualType(aHidden) == 5)
		    {
			    uint nLen = ALen((__Array)aHidden);
			    for (uint j = 1; j <= nLen; j++)
				    AAdd(rdds, ((__Array)aHidden).__GetElement((int)j - 1));
		    }
		    return rdds;
	    }


    }
}
