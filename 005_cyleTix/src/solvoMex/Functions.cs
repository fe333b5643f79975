/*
 * Sealed class whose private constructor prevents creating instances or subclasses; it has no
 * members.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace solvoMex
{
    public sealed class Functions
    {
        private Functions()
        {
        }
    }
}
