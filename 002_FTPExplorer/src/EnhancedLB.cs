/*
 * Extends a list box with direct window-style access, dialog-style Enter navigation and key
 * bindings held both on the control and on its owner. Style reads and changes go through
 * GetWindowLong and SetWindowLong on the GWL_STYLE slot (-16). Dispatch moves focus on Enter and
 * forwards PrintScreen to the owner's PRINT method before calling the base handler. KeyDown first
 * searches the control's own _aSetKey pairs, which SetKey fills, then the owner's SetKey table,
 * and runs the first matching codeblock. FocusChange tracks focus so that Disable can move it away
 * first.
 */
using Vulcan;
using Vulcan.Internal;
using Vulcan.VO;
using QuasaTecFuncs;
using VulcanVOWin32APILibrary;
using static QuasaTecFuncs.Functions;
using static VulcanVOWin32APILibrary.Functions;

public class EnhancedLB : ListBox
{
    public EnhancedLB(params __Usual[] args) : base(args)
    {
    }

    protected unsafe void* _nHandle;

    /// <summary>
    /// List of {key code, codeblock} pairs appended by SetKey; KeyDown searches it before the
    /// owner's bindings.
    /// </summary>
    protected __Array _aSetKey;

    protected bool _lHasFocus;

    public virtual unsafe __Usual ItemHeight
    {
        get
        {
            // 417 is LB_GETITEMHEIGHT; the reply is the item height in pixels.
            return (__Usual)SendMessage(this.Handle(new __Usual[0]), 417u, 0u, 0);
        }
    }

    public virtual unsafe __Usual WindowStyles
    {
        get
        {
            return (__Usual)GetWindowLong(this.Handle(new __Usual[0]), -16);
        }
    }

    [ClipperCallingConvention(new string[] { "nStyle" })]
    public virtual unsafe __Usual AddStyle(params __Usual[] args)
    {
        __Usual nStyle = (args != null && args.Length != 0) ? args[0] : default;
        // The new style is the current style ORed with nStyle. The result is true when the value
        // returned by SetWindowLong is positive.
        return (__Usual)(SetWindowLong(this.Handle(new __Usual[0]), -16, (int)this.WindowStyles | (int)nStyle) > 0);
    }

    [ClipperCallingConvention(new string[] { })]
    public override __Usual Destroy(params __Usual[] args)
    {
        // The key table is dropped only while InCollect() reports false, and the base Destroy runs
        // in either case.
        if (!InCollect())
        {
            this._aSetKey = null;
        }
        base.Destroy();
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public override unsafe __Usual Disable(params __Usual[] args)
    {
        if (this._lHasFocus)
        {
            // Focus moves to the next control synchronously before the disabled bit is set.
            SendMessage(this._nHandle, 40u, 0u, 0);
        }
        // Disabling sets the WS_DISABLED bit (134217728) through SetStyle instead of calling the
        // base Disable.
        this.SetStyle(new __Usual[]
        {
            (__Usual)134217728,
            (__Usual)true
        });
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override unsafe __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = (args != null && args.Length != 0) ? args[0] : default;
        uint nMessage = (uint)IVarGet(__Usual.ToObject(oEvent), "Message");
        // 135 is WM_GETDLGCODE: Enter (13) with Ctrl not held posts a move to the next control.
        // Arrow keys are not intercepted here, so they keep the list box's own item navigation.
        if (nMessage == 135u)
        {
            if (IVarGet(__Usual.ToObject(oEvent), "wParam") == (__Usual)13 && !(GetKeyState(17) < 0))
            {
                PostMessage(this._nHandle, 40u, 0u, 0);
            }
        }
        else if (nMessage == 257u && IVarGet(__Usual.ToObject(oEvent), "wParam") == (__Usual)44)
        {
            if (IsMethod(__Usual.ToObject(this.Owner), (string)new __Symbol("PRINT")))
            {
                Send(new __Usual[]
                {
                    this.Owner,
                    (__Usual)new __Symbol("PRINT")
                });
            }
        }
        return base.Dispatch(new __Usual[]
        {
            oEvent
        });
    }

    [ClipperCallingConvention(new string[] { "lEnable" })]
    public virtual __Usual EnableDisable(params __Usual[] args)
    {
        __Usual lEnable = (args != null && args.Length != 0) ? args[0] : default;
        // Only a logic false disables the list box; NIL or any other value enables it.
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
            // The control's own bindings win: a match here runs its codeblock and returns without
            // consulting the owner's table.
            if ((nPos = ScanKey((__Usual)this._aSetKey, nKeyCode)) != 0u)
            {
                Eval(this._aSetKey.__GetElement((int)nPos - 1, 1), new __Usual[]
                {
                    (__Usual)this
                });
                return default(__Usual);
            }
            // The fallback runs only if the owner exposes a SetKey access; the codeblock run is
            // the second element of the matched pair.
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

    [ClipperCallingConvention(new string[] { "nStyle" })]
    public virtual unsafe __Usual RemoveStyle(params __Usual[] args)
    {
        __Usual nStyle = (args != null && args.Length != 0) ? args[0] : default;
        // A style that is not present is reported as success without touching the window. When it
        // is present, XOR clears its bits.
        if (!this.HasStyle((int)nStyle))
        {
            return (__Usual)true;
        }
        return (__Usual)(SetWindowLong(this.Handle(new __Usual[0]), -16, (int)this.WindowStyles ^ (int)nStyle) > 0);
    }

    [ClipperCallingConvention(new string[] { "kKey", "bCode" })]
    public virtual __Usual SetKey(params __Usual[] args)
    {
        __Usual kKey = default;
        __Usual bCode = default;
        if (args != null && args.Length != 0)
        {
            kKey = args[0];
            if (args.Length > 1)
            {
                bCode = args[1];
            }
        }
        // Pairs are appended, so a second SetKey for the same key is never reached, because
        // ScanKey returns the first match. The method returns the control so calls can be chained.
        AAdd(this._aSetKey, (__Usual)new __Array(new __Usual[]
        {
            kKey,
            bCode
        }));
        return (__Usual)this;
    }

    /// <summary>
    /// Returns the 1-based position of the first pair whose first element equals nKeyCode, or 0
    /// when aKeys is not an array or nothing matches; entries that are not arrays are skipped.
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
