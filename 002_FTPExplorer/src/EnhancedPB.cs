/*
 * A push button that adds window-style helpers, arrow-key navigation, owner key bindings and
 * default-button handling. Style edits read the current GWL_STYLE bits through WindowStyles and
 * write them back with SetWindowLong. Dispatch passes a released Print Screen key to the owner's
 * PRINT method. KeyDown turns the arrow keys into dialog focus moves and otherwise looks the key
 * up in the owner's SetKey table. SetFocus and FocusChange call SetDefault, which makes the button
 * the dialog's default when it gains focus and clears that default when focus leaves.
 */
using Vulcan;
using Vulcan.Internal;

public class EnhancedPB : Vulcan.VO.PushButton
{
    public EnhancedPB(params __Usual[] args) : base(args)
    {
    }


    private const int GWL_STYLE = -16;
    private const int WM_KEYUP = 257;
    private const int VK_SNAPSHOT = 44;
    private const uint VK_UP = 38u;
    private const uint VK_DOWN = 40u;
    private const uint WM_NEXTDLGCTL = 40u;
    private const uint DM_SETDEFID = 1025u;
    private const int BS_DEFPUSHBUTTON = 1;

    /// <summary>
    /// Window handle that KeyDown posts its WM_NEXTDLGCTL messages to.
    /// </summary>
    protected unsafe void* _nHandle;

    public virtual unsafe __Usual WindowStyles
    {
        get
        {
            return (__Usual)VulcanVOWin32APILibrary.Functions.GetWindowLong(this.Handle(), GWL_STYLE);
        }
    }

    [ClipperCallingConvention(new string[] { "nStyle" })]
    public virtual unsafe __Usual AddStyle(params __Usual[] args)
    {
        __Usual nStyle = default(__Usual);
        if (args != null && args.Length != 0)
        {
            nStyle = args[0];
        }
        // ORs the bits into the current style, so bits already set stay set. The result is true
        // only when SetWindowLong returns a positive value, and that value is the previous style.
        return (__Usual)(VulcanVOWin32APILibrary.Functions.SetWindowLong(this.Handle(), GWL_STYLE, (int)this.WindowStyles | (int)nStyle) > 0);
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual Dispatch(params __Usual[] args)
    {
        __Usual oEvent = default(__Usual);
        if (args != null && args.Length != 0)
        {
            oEvent = args[0];
        }
        // The owner's PRINT runs only on a key-up of Print Screen, and only when the owner has
        // that method. The event goes on to the base Dispatch in every case.
        if (QuasaTecFuncs.Functions.IVarGet(__Usual.ToObject(oEvent), "Message") == (__Usual)WM_KEYUP
            && QuasaTecFuncs.Functions.IVarGet(__Usual.ToObject(oEvent), "wParam") == (__Usual)VK_SNAPSHOT)
        {
            if (QuasaTecFuncs.Functions.IsMethod(__Usual.ToObject(this.Owner), (string)new __Symbol("PRINT")))
            {
                QuasaTecFuncs.Functions.Send(this.Owner, (__Usual)new __Symbol("PRINT"));
            }
        }

        return base.Dispatch(oEvent);
    }

    [ClipperCallingConvention(new string[] { "lEnable" })]
    public virtual __Usual EnableDisable(params __Usual[] args)
    {
        __Usual lEnable = default(__Usual);
        if (args != null && args.Length != 0)
        {
            lEnable = args[0];
        }
        // Only an explicit logical false disables the button. NIL, true or any non-logical value
        // enables it.
        if (QuasaTecFuncs.Functions.IsLogic(lEnable) && !lEnable)
        {
            this.Disable();
        }
        else
        {
            this.Enable();
        }
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "oEv" })]
    public override __Usual FocusChange(params __Usual[] args)
    {
        __Usual oEv = default(__Usual);
        if (args != null && args.Length != 0)
        {
            oEv = args[0];
        }
        base.FocusChange(oEv);
        // Losing focus clears the dialog's default-button ID. This pairs with SetFocus, which
        // makes this button the default.
        if (QuasaTecFuncs.Functions.IVarGet(__Usual.ToObject(oEv), "GotFocus") == (__Usual)false)
        {
            SetDefault((__Usual)false);
        }
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override unsafe __Usual KeyDown(params __Usual[] args)
    {
        __Usual oEvent = default(__Usual);
        if (args != null && args.Length != 0)
        {
            oEvent = args[0];
        }
        base.KeyDown(oEvent);
        uint nKeyCode = (uint)QuasaTecFuncs.Functions.IVarGet(__Usual.ToObject(oEvent), "KeyCode");
        if (nKeyCode != 0u)
        {
            // For WM_NEXTDLGCTL, a wParam of 0 moves focus to the next control and 1 moves it to
            // the previous one. PostMessage queues the move rather than running it inside this key
            // handler.
            if (nKeyCode == VK_DOWN)
            {
                VulcanVOWin32APILibrary.Functions.PostMessage(_nHandle, WM_NEXTDLGCTL, 0u, 0);
            }
            else if (nKeyCode == VK_UP)
            {
                VulcanVOWin32APILibrary.Functions.PostMessage(_nHandle, WM_NEXTDLGCTL, 1u, 0);
            }
            else if (QuasaTecFuncs.Functions.IsAccess(__Usual.ToObject(this.Owner), (string)new __Symbol("SETKEY")))
            {
                // SetKey is an array of rows: element 0 of a row is a key code and element 1 is an
                // action. AScan returns the 1-based position of the matching row, or 0 when no row
                // matches. For example, a match in the second row gives 2, so index 1 with column
                // 1 selects that row's action, which is then evaluated with this button as its
                // argument.
                __Usual setKeys = QuasaTecFuncs.Functions.IVarGet(__Usual.ToObject(this.Owner), "SetKey");
                uint nPos = QuasaTecFuncs.Functions.AScan(setKeys, (__Usual)(Codeblock)new KeyCodeMatcher(nKeyCode));
                if (nPos != 0u)
                {
                    __Array keyTable = (__Array)__Usual.ToObject(QuasaTecFuncs.Functions.IVarGet(__Usual.ToObject(this.Owner), "SetKey"));
                    __Usual action = keyTable.__GetElement((int)nPos - 1, 1);
                    QuasaTecFuncs.Functions.Eval(action, new __Usual((object)this));
                }
            }
        }
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "nStyle" })]
    public virtual unsafe __Usual RemoveStyle(params __Usual[] args)
    {
        __Usual nStyle = default(__Usual);
        if (args != null && args.Length != 0)
        {
            nStyle = args[0];
        }
        // Returning early keeps the XOR below from setting bits that are absent instead of
        // clearing them.
        if (!this.HasStyle((int)nStyle))
        {
            return (__Usual)true;
        }
        return (__Usual)(VulcanVOWin32APILibrary.Functions.SetWindowLong(this.Handle(), GWL_STYLE, (int)this.WindowStyles ^ (int)nStyle) > 0);
    }

    [ClipperCallingConvention(new string[] { "lOn" })]
    public virtual unsafe __Usual SetDefault(params __Usual[] args)
    {
        __Usual lOn = default(__Usual);
        if (args != null && args.Length != 0)
        {
            lOn = args[0];
        }
        // Once the owner is destroyed, no message is sent and no style is changed.
        if (FTP_Explorer.Exe.Functions.IsDestroyed(this.Owner))
        {
            return default(__Usual);
        }
        int nDefID;
        // A logical false sends ID 0, which clears the default. Anything else, including the NIL
        // that SetFocus passes, makes this control's ID the default.
        if (QuasaTecFuncs.Functions.IsLogic(lOn) && lOn == (__Usual)false)
        {
            nDefID = 0;
        }
        else
        {
            nDefID = (int)this.ControlID;
        }
        // DM_SETDEFID goes to the owner's own handle when the owner is a dialog window, and
        // otherwise to its Surface handle when it has one. An owner with neither gets no message.
        if (QuasaTecFuncs.Functions.IsInstanceOf(__Usual.ToObject(this.Owner), (string)new __Symbol("DIALOGWINDOW")))
        {
            VulcanVOWin32APILibrary.Functions.SendMessage((void*)QuasaTecFuncs.Functions.__InternalSend(this.Owner, "Handle", new __Usual[0]), DM_SETDEFID, (uint)nDefID, 0);
        }
        else if (QuasaTecFuncs.Functions.IsAccess(__Usual.ToObject(this.Owner), (string)new __Symbol("SURFACE")))
        {
            __Usual surface = QuasaTecFuncs.Functions.IVarGet(__Usual.ToObject(this.Owner), "Surface");
            VulcanVOWin32APILibrary.Functions.SendMessage((void*)QuasaTecFuncs.Functions.__InternalSend(surface, "Handle", new __Usual[0]), DM_SETDEFID, (uint)nDefID, 0);
        }
        // Only the off case edits the style, removing BS_DEFPUSHBUTTON. Turning the default on
        // leaves the style as it is.
        if (QuasaTecFuncs.Functions.IsLogic(lOn) && lOn == (__Usual)false)
        {
            this.SetStyle(BS_DEFPUSHBUTTON, false);
        }
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public override __Usual SetFocus(params __Usual[] args)
    {
        base.SetFocus();
        SetDefault();
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual SetStyleDefault(params __Usual[] args)
    {
        // The button is disabled while BS_DEFPUSHBUTTON is removed and is enabled again
        // afterwards.
        this.Disable();
        this.SetStyle(BS_DEFPUSHBUTTON, false);
        this.Enable();
        return default(__Usual);
    }

    /// <summary>
    /// Match test that AScan runs over the SetKey rows, holding the key code it was built with.
    /// </summary>
    private sealed class KeyCodeMatcher : Codeblock
    {
        private readonly uint keyCode;

        public KeyCodeMatcher(uint keyCode) : base(1)
        {
            this.keyCode = keyCode;
        }

        public override __Usual Eval(params __Usual[] args)
        {
            __Usual aKey = default(__Usual);
            if (args != null && args.Length != 0)
            {
                aKey = args[0];
            }
            // Each scanned element must be an array. The test is true when its element 0 equals
            // the stored key code.
            return (__Usual)(((__Array)__Usual.ToObject(aKey)).__GetElement(0) == (__Usual)keyCode);
        }
    }
}
