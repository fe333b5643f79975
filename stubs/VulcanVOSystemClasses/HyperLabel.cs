// Stand-in for the system class library's HyperLabel: a name with its caption, description and help
// context, which the SQL classes hand out as a connection's label and its error status, and which
// names the GUI classes' windows, controls, list view columns and menu items. The name is a symbol
// in capitals, as the language's symbols are.
using Vulcan;
using Vulcan.Internal;

namespace Vulcan.VO
{
    public class HyperLabel : VObject
    {
        public readonly __Symbol NameSym;
        public readonly string Caption, Description, HelpContext;

        [ClipperCallingConvention(new string[] { "uName", "cCaption", "cDescription", "cHelpContext" })]
        public HyperLabel(params __Usual[] args)
        {
            __Usual[] a = new __Usual[4];
            System.Array.Copy(args, a, System.Math.Min(args.Length, 4));
            System.Func<__Usual, string> text = u => u.IsNil ? "" : QuasaTecFuncs.Functions.AsString(u);
            NameSym = new __Symbol(text(a[0]), true);
            Caption = text(a[1]);
            Description = text(a[2]);
            HelpContext = text(a[3]);
        }
    }
}
