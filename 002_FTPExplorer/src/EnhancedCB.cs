/*
 * Extends a check box with dialog-style keyboard navigation, focus hooks and key bindings looked
 * up on its owner. Dispatch inspects raw Windows messages before passing each one to the base
 * handler: arrow keys and Enter move focus with WM_NEXTDLGCTL, PrintScreen calls the owner's PRINT
 * method, and gaining or losing focus evaluates the _bWhen or _bValid codeblock. FocusChange keeps
 * _lHasFocus current so that Disable can move focus away first. KeyDown runs the codeblock bound
 * to a key in the owner's SetKey table.
 */
using Vulcan;
using Vulcan.Internal;
using Vulcan.VO;
using QuasaTecFuncs;
using VulcanVOWin32APILibrary;
using static QuasaTecFuncs.Functions;
using static VulcanVOWin32APILibrary.Functions;

public class EnhancedCB : CheckBox
{
    public EnhancedCB(params __Usual[] args) : base(args)
    {
    }

    protected unsafe void* _nHandle;

    protected bool _lHasFocus;

    /// <summary>
    /// Evaluated with the check box as its argument on WM_SETFOCUS; its return value is ignored.
    /// </summary>
    protected Codeblock _bWhen;

    /// <summary>
    /// Evaluated with the check box as its argument on WM_KILLFOCUS; its result is ignored, so it
    /// cannot keep focus from leaving.
    /// </summary>
    protected Codeblock _bValid;

    [ClipperCallingConvention(new string[] { })]
    public override unsafe __Usual Disable(params __Usual[] args)
    {
        // SendMessage handles WM_NEXTDLGCTL (40) synchronously, so focus has already moved to the
        // next control when the box is disabled.
        if (this._lHasFocus)
        {
            SendMessage(this._nHandle, 40u, 0u, 0);
        }
        base.Disable();
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override unsafe __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = (args != null && args.Length != 0) ? args[0] : default;
        uint nMessage = (uint)IVarGet(__Usual.ToObject(oEvent), "Message");
        // 257 is WM_KEYUP; the virtual key code arrives in wParam.
        if (nMessage == 257u)
        {
            uint nCode = (uint)IVarGet(__Usual.ToObject(oEvent), "wParam");
            if (nCode != 0u)
            {
                if (IVarGet(__Usual.ToObject(oEvent), "wParam") == (__Usual)40)
                {
                    // Down arrow (40) moves to the next control (wParam 0), and up arrow (38)
                    // moves to the previous one (wParam 1). Both moves are posted, so they run
                    // after the current message has been handled.
                    PostMessage(this._nHandle, 40u, 0u, 0);
                }
                else if (IVarGet(__Usual.ToObject(oEvent), "wParam") == (__Usual)38)
                {
                    PostMessage(this._nHandle, 40u, 1u, 0);
                }
                else if (IVarGet(__Usual.ToObject(oEvent), "wParam") == (__Usual)44)
                {
                    // PrintScreen (44) is forwarded only if the owner has a PRINT method.
                    if (IsMethod(__Usual.ToObject(this.Owner), (string)new __Symbol("PRINT")))
                    {
                        Send(new __Usual[]
                        {
                            this.Owner,
                            (__Usual)new __Symbol("PRINT")
                        });
                    }
                }
            }
        }
        else if (nMessage == 7u)
        {
            if (this._bWhen != null)
            {
                Eval(this._bWhen, new __Usual[]
                {
                    (__Usual)this
                });
            }
        }
        else if (nMessage == 8u)
        {
            if (this._bValid != null)
            {
                Eval(this._bValid, new __Usual[]
                {
                    (__Usual)this
                });
            }
        }
        else if (nMessage == 135u)
        {
            // 135 is WM_GETDLGCODE. For Enter (13) with Ctrl not held, focus moves to the next
            // control; GetKeyState(17) is negative while Ctrl is down, so Ctrl+Enter does not
            // advance.
            if (IVarGet(__Usual.ToObject(oEvent), "wParam") == (__Usual)13 && !(GetKeyState(17) < 0))
            {
                PostMessage(this._nHandle, 40u, 0u, 0);
            }
        }
        // Every message, whether handled above or not, still reaches the base Dispatch.
        return base.Dispatch(new __Usual[]
        {
            oEvent
        });
    }

    [ClipperCallingConvention(new string[] { "lEnable" })]
    public virtual __Usual EnableDisable(params __Usual[] args)
    {
        __Usual lEnable = (args != null && args.Length != 0) ? args[0] : default;
        // Only a logic false disables the box. NIL or any other value enables it, so
        // EnableDisable() with no argument enables it.
        if (IsLogic(lEnable) && !lEnable)
        {
            this.Disable();
        }
        else
        {
            this.Enable();
        }
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual FocusChange(params __Usual[] args)
    {
        __Usual oEvent = (args != null && args.Length != 0) ? args[0] : default;
        base.FocusChange(new __Usual[]
        {
            oEvent
        });
        this._lHasFocus = (bool)IVarGet(__Usual.ToObject(oEvent), "GotFocus");
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual KeyDown(params __Usual[] args)
    {
        __Usual oEvent = (args != null && args.Length != 0) ? args[0] : default;
        uint nPos;
        base.KeyDown(new __Usual[]
        {
            oEvent
        });
        uint nKeyCode = (uint)IVarGet(__Usual.ToObject(oEvent), "KeyCode");
        if (nKeyCode != 0u)
        {
            // The binding is used only when the owner exposes a SetKey access; the codeblock run
            // is the second element of the matched pair, and it receives the check box.
            if (IsAccess(__Usual.ToObject(this.Owner), (string)new __Symbol("SETKEY")) && (nPos = ScanKey(IVarGet(__Usual.ToObject(this.Owner), "SetKey"), nKeyCode)) != 0u)
            {
                Eval(((__Array)__Usual.ToObject(IVarGet(__Usual.ToObject(this.Owner), "SetKey"))).__GetElement((int)nPos - 1, 1), new __Usual[]
                {
                    (__Usual)this
                });
                return default(__Usual);
            }
        }
        return default(__Usual);
    }

    /// <summary>
    /// Linear search that returns the 1-based position of the first pair whose first element equals
    /// nKeyCode. It returns 0 when aKeys is not an array or nothing matches, and entries that are
    /// not arrays are skipped. For example, {{112,b1},{113,b2}} with key code 113 returns 2.
    /// </summary>
    private static uint ScanKey(__Usual aKeys, uint nKeyCode)
    {
        __Array aList = __Usual.ToObject(aKeys) as __Array;
        if (aList == null)
        {
            return 0u;
        }
        uint nLen = ALen(aList);
        for (uint i = 1u; i <= nLen; i += 1u)
        {
            __Array aKey = __Usual.ToObject(aList.__GetElement((int)i - 1)) as __Array;
            if (aKey != null && aKey.__GetElement(0) == (__Usual)nKeyCode)
            {
                return i;
            }
        }
        return 0u;
    }
}
