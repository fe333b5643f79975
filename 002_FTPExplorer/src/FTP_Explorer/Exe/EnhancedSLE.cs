/*
 * Extends a single-line edit control with dialog-style navigation, input filtering, per-key
 * callbacks and When/Valid codeblocks. Dispatch filters raw Windows messages before the base class
 * sees them, and KeyDown, FocusChange and MouseButtonUp react to the higher-level events
 * afterwards. SetKey fills the _aSetKey table that KeyDown searches, through ScanKeyCode, before
 * it falls back to the owner's SetKey table. FocusChange keeps _lHasFocus and _lSelected current,
 * and Disable and MouseButtonUp depend on those flags.
 */
using System;
using System.Dynamic;
using System.Runtime.CompilerServices;
using Vulcan;
using Vulcan.VO;
using Vulcan.Internal;
using static QuasaTecFuncs.Functions;
using static VulcanVOWin32APILibrary.Functions;
using static FTP_Explorer.Exe.Functions;

namespace FTP_Explorer.Exe
{
    public class EnhancedSLE : SingleLineEdit
    {
        public EnhancedSLE(params __Usual[] args) : base(args)
        {
        }


        protected unsafe void* _nHandle;
        /// <summary>
        /// Rows of {key code, codeblock} added by SetKey; ScanKeyCode matches on element 0 and
        /// KeyDown evaluates element 1.
        /// </summary>
        protected __Array _aSetKey;
        /// <summary>
        /// Characters allowed by the Dispatch character filter; when it is empty, any character
        /// passes.
        /// </summary>
        protected string _cMask;
        protected bool _lUnique;
        /// <summary>
        /// Set by FocusChange from the event's GotFocus; Disable only moves focus on when this is
        /// true.
        /// </summary>
        protected bool _lHasFocus;
        /// <summary>
        /// Result of the last Valid block evaluated on focus loss, exposed through Valid.
        /// </summary>
        protected bool _lValid;
        protected bool _lIsDatePicture;
        protected Codeblock _bWhen;
        protected Codeblock _bValid;
        protected Codeblock _bMouseRight;
        /// <summary>
        /// Set after a click has selected the whole text, so later clicks only place the caret;
        /// cleared on focus loss.
        /// </summary>
        protected bool _lSelected;

        // Properties
        public virtual __Usual Mask
        {
            // A non-string value is ignored and keeps the current mask.
            set
            {
                var xValue = value;
                if (IsString(xValue))
                {
                    _cMask = (string)xValue;
                }
                return;
            }
        }
        public virtual __Usual Type
        {
            get
            {
                // Falls back to "C" when no edit string is attached, so the "N" test in Dispatch
                // fails for unformatted controls.
                return (__Usual) (!Empty((__Usual)oEditString)?(__Usual)(oEditString.Type):(__Usual)"C");
            }
        }
        public virtual __Usual Unique
        {
            // A non-logic value is ignored.
            set
            {
                var xValue = value;
                if (IsLogic(xValue))
                {
                    _lUnique = (bool)xValue;
                }
                return;
            }
        }
        public virtual __Usual Valid
        {
            get
            {
                return (__Usual) _lValid;
            }
        }
        public virtual __Usual ValidBlock
        {
            set
            {
                var xValue = value;
                _bValid = (Codeblock)__Usual.ToObject(xValue);
                return;
            }
        }
        public override __Usual Value
        {
            get
            {
                var xVal = base.Value;
                // For a date picture whose base value is NIL, the displayed text is converted with
                // CToD instead.
                if (_lIsDatePicture && xVal == __Usual._NIL)
                {
                    xVal = (__Usual) (CToD((string)this.TextValue));
                }
                return xVal;
            }
            set
            {
                var xValue = value;
                // Dates switch OverWrite to 2 before the base assignment formats the text.
                if (IsDate(xValue))
                {
                    OverWrite = (__Usual) 2;
                }
                base.Value = xValue;
                return;
            }
        }
        public virtual __Usual WhenBlock
        {
            set
            {
                var xValue = value;
                _bWhen = (Codeblock)__Usual.ToObject(xValue);
                return;
            }
        }
        public virtual unsafe __Usual WindowStyles
        {
            get
            {
                // -16 is GWL_STYLE, so this returns the control's current window style bits.
                return (__Usual) (GetWindowLong(this.Handle(),-16));
            }
        }

        // Methods
        [ClipperCallingConvention(new string[] { "cMessage", "oWindow" })]
        public virtual __Usual CheckEmptyError(params __Usual[] args)
        {
            __Usual cMessage = __Usual._NIL;
            __Usual oWindow = __Usual._NIL;
            if (args != null && args.Length >= (1))
            {
                cMessage = args[0];
                if (args.Length > 1)
                {
                    oWindow = args[1];
                }
            }

            // On an empty value it shows cMessage in an error box on oWindow, or on the Owner when
            // no window is passed, puts focus back here and returns false; otherwise it returns
            // true.
            if (Empty(this.Value))
            {
                if (oWindow == __Usual._NIL)
                {
                    oWindow = (__Usual) (this.Owner);
                }
                ErrBox((Window) __Usual.ToObject(oWindow),(string)cMessage);
                oWindow = __Usual._NIL;
                this.SetFocus();
                return (__Usual) false;
            }
            return (__Usual) true;
        }

        [ClipperCallingConvention(new string[] { })]
        public override __Usual Destroy(params __Usual[] args)
        {
            // The set-key table is released only outside a garbage collection pass.
            if (!InCollect())
            {
                _aSetKey = null;
            }
            base.Destroy();
            return __Usual._NIL;
        }

        [ClipperCallingConvention(new string[] { "lTrue" })]
        public override unsafe __Usual Disable(params __Usual[] args)
        {
            __Usual lTrue = __Usual._NIL;
            if (args != null && args.Length >= (1))
            {
                lTrue = args[0];
            }

            // Clears the selection first; when the control has focus, 0x28 (WM_NEXTDLGCTL, wParam
            // 0) moves focus to the next control before it is disabled.
            this.Selection = new Selection((__Usual) 0,(__Usual) 0);
            if (_lHasFocus)
            {
                SendMessage(_nHandle,0x28,0u, 0);
            }
            // Only an explicit logic true calls the base Disable; otherwise the control just gets
            // the WS_DISABLED style bit (0x8000000) through SetStyle.
            return ((IsLogic(lTrue)) && ((bool)lTrue))?(__Usual) (base.Disable()):(__Usual) (this.SetStyle(0x8000000,true));
        }

        [ClipperCallingConvention(new string[] { "oEvent" })]
        public override unsafe __Usual Dispatch(params __Usual[] args)
        {
            __Usual oEvent = __Usual._NIL;
            if (args != null && args.Length >= (1)) oEvent = args[0];
            uint nMessage = 0;
            string cClipText = "";
            switch ((nMessage = (uint) (IVarGet(__Usual.ToObject(oEvent),"Message"))))
            {
                // WM_GETDLGCODE: when Enter arrives without Ctrl held (GetKeyState high bit
                // clear), focus is posted on to the next control, so Enter behaves like Tab.
                case 0x87:
                    {
                        if (((IVarGet(__Usual.ToObject(oEvent),"wParam") == 13) && (GetKeyState(17) >= 0)))
                        {
                            PostMessage(_nHandle,0x28,0u, 0);
                        }
                        break;
                    }
                case 0x102:
                    {
                        // WM_CHAR: with lPunktAlsKomma set, a '.' typed into a numeric field is
                        // rewritten to ',' before the base class handles it.
                        if (lPunktAlsKomma && IVarGet(__Usual.ToObject(oEvent),"wParam") == 46 && Type == "N")
                        {
                            IVarPut(__Usual.ToObject(oEvent),"wParam",(__Usual) 44);
                        }
                        else if (!Empty(_cMask) && (IVarGet(__Usual.ToObject(oEvent),"wParam")) != (8))
                        {
                            // Returning here with EventReturnValue 1 skips base.Dispatch, so a
                            // character not in the mask is dropped with a beep.
                            if (!InStr(Chr((uint) IVarGet(__Usual.ToObject(oEvent),"wParam")), _cMask))
                            {
                                MessageBeep(64u);
                                EventReturnValue = 1;
                                return (__Usual) 1;
                            }
                            // With Unique set, a character that already appears in the text is
                            // rejected the same way; for example, with "abc" present, typing "b"
                            // is refused.
                            if (_lUnique && InStr(Chr((uint) IVarGet(__Usual.ToObject(oEvent),"wParam")),(string)((object)this.TextValue)))
                            {
                                MessageBeep(64u);
                                EventReturnValue = 1;
                                return (__Usual) 1;
                            }
                        }
                        break;
                    }
                case 0x302:
                    {
                        // WM_PASTE: the clipboard is inspected before the base paste runs, so any
                        // rewrite below is what gets pasted.
                        cClipText = (string) ((object) (new Clipboard().RetrieveString()));
                        if (!Empty((__Usual) cClipText))
                        {
                            cClipText = (string) (AllTrim(cClipText));
                            int nLimit = 0;
                            // Only when the trimmed text exceeds a positive TextLimit is the
                            // clipboard rewritten; for example, with limit 5, "  abcdefg " becomes
                            // "abcdefg" and then "abcde". Shorter text leaves the clipboard
                            // untouched, untrimmed.
                            if (((nLimit = (int) (this.TextLimit))>(0)) && ((int?) cClipText?.Length > nLimit))
                            {
                                cClipText = (string) (Left(cClipText,(uint)nLimit));
                                new Clipboard().Insert(cClipText);
                            }
                        }
                        break;
                    }
                case 0x101:
                    {
                        // WM_KEYUP of key 44 (VK_SNAPSHOT, Print Screen) calls the owner's PRINT
                        // method when it has one.
                        if (IVarGet(__Usual.ToObject(oEvent),"wParam") == 44 && IsMethod(__Usual.ToObject(this.Owner),(string)new __Symbol("PRINT")))
                        {
                            Send(this.Owner,(__Usual)new __Symbol("PRINT"));
                        }
                        break;
                    }
            }
            return base.Dispatch(oEvent);
        }

        [ClipperCallingConvention(new string[] { })]
        public override __Usual Enable(params __Usual[] args)
        {
            return base.Enable();
        }

        [ClipperCallingConvention(new string[] { "lEnable" })]
        public virtual __Usual EnableDisable(params __Usual[] args)
        {
            __Usual lEnable = __Usual._NIL;
            if (args != null && args.Length >= (1)) lEnable = args[0];
            // Only a logic false disables; NIL or any other value enables.
            if (IsLogic(lEnable) && !lEnable)
            {
                this.Disable();
            }
            else
            {
                this.Enable();
            }
            return __Usual._NIL;
        }

        [ClipperCallingConvention(new string[] { "oEvent" })]
        public override __Usual FocusChange(params __Usual[] args)
        {
            __Usual oEvent = __Usual._NIL;
            if (args != null && args.Length >= (1))
            {
                oEvent = args[0];
            }

            // The base handler runs first; the focus flag and blocks are updated after it.
            var xRetVal = base.FocusChange(oEvent);
            _lHasFocus = (bool) (IVarGet(__Usual.ToObject(oEvent),"GotFocus"));

            if (_lHasFocus)
            {
                if ((object)_bWhen != null)
                {
                    // The When block runs on every focus gain, receiving this control.
                    Eval(_bWhen, (__Usual) this);
                }
            }
            else
            {
                if ((object)_bValid != null)
                {
                    this._lValid =  (bool)(Eval(_bValid, (__Usual) this));
                }
                // Resetting this lets the next click after refocusing select the whole text again.
                _lSelected = false;
            }
            return xRetVal;
        }

        [ClipperCallingConvention(new string[] { "oEvent" })]
        public override unsafe __Usual KeyDown(params __Usual[] args)
        {
            __Usual oEvent = __Usual._NIL;
            if (args != null && args.Length >= (1))
            {
                oEvent = args[0];
            }

            uint nKeyCode = 0;
            uint nElement = 0;
            // The base handler always runs first, and this method always returns NIL.
            base.KeyDown(oEvent);
            nKeyCode = (uint) (IVarGet(__Usual.ToObject(oEvent),"KeyCode"));
            if (nKeyCode != 0)
            {
                // Down arrow (40) posts WM_NEXTDLGCTL with wParam 0, moving to the next control;
                // Up arrow (38) posts wParam 1, moving to the previous one.
                if (nKeyCode == 40)
                {
                    PostMessage(_nHandle,0x28,0u, 0);
                }
                else if (nKeyCode == 38)
                {
                    PostMessage(_nHandle,0x28,1u, 0);
                }
                else if (nKeyCode == 35 && GetKeyState(16) >= 0)
                {
                    // End (35) without Shift puts the caret after the text with trailing blanks
                    // trimmed, not after the padding.
                    this.Selection = new Selection((uint)(Trim((string) this.CurrentText)?.Length),(uint)(Trim((string) this.CurrentText)?.Length));
                }
                else
                {
                    // The control's own table is searched first, so its bindings take precedence
                    // over the owner's SetKey table.
                    nElement = ScanKeyCode(_aSetKey, nKeyCode);
                    if (nElement != 0)
                    {
                        // nElement is 1-based, hence the -1; column 1 is the codeblock.
                        Eval(_aSetKey.__GetElement((int)nElement - 1, 1), (__Usual) this);
                        return __Usual._NIL;
                    }
                    if (IsAccess(__Usual.ToObject(this.Owner),(string)new __Symbol("SETKEY")) && (nElement = ScanKeyCode((__Array) __Usual.ToObject(IVarGet(__Usual.ToObject(this.Owner),"SetKey")), nKeyCode)) != 0)
                    {
                        Eval(((__Array) __Usual.ToObject(IVarGet(__Usual.ToObject(this.Owner),"SetKey"))).__GetElement((int)nElement - 1, 1), (__Usual) this);
                        return __Usual._NIL;
                    }
                }
            }

            return __Usual._NIL;
        }

        /// <summary>
        /// Returns the 1-based index of the first row whose element 0 equals nKeyCode, or 0 for a
        /// null table or no match; for {{112,b1},{113,b2}} and key 113 it returns 2.
        /// </summary>
        private static uint ScanKeyCode(__Array aKeys, uint nKeyCode)
        {
            if (aKeys == null)
            {
                return 0;
            }
            uint nCount = (uint) ALen(aKeys);
            for (uint nIndex = 1; nIndex <= nCount; nIndex++)
            {
                var aKey = (__Array)__Usual.ToObject(aKeys.__GetElement((int)nIndex - 1));
                if (aKey.__GetElement(0) == (__Usual) nKeyCode)
                {
                    return nIndex;
                }
            }
            return 0;
        }

        [ClipperCallingConvention(new string[] { "oEvent" })]
        public override __Usual MouseButtonUp(params __Usual[] args)
        {
            __Usual oEvent = __Usual._NIL;
            if (args != null && args.Length >= (1))
            {
                oEvent = args[0];
            }

            uint nStart = 0;
            uint nFinish = 0;
            uint nCurrent = 0;
            base.MouseButtonUp(oEvent);
            // Only a left-button release (ButtonId 1) that leaves a bare caret, with Start equal
            // to Finish, is adjusted.
            if (IVarGet(__Usual.ToObject(oEvent),"ButtonId") == 1)
            {
                nStart = (uint) (IVarGet(__Usual.ToObject(this.Selection),"Start"));
                nFinish = (uint) (IVarGet(__Usual.ToObject(this.Selection),"Finish"));
                if (nStart == nFinish)
                {
                    nCurrent = (uint)(Trim((string) this.CurrentText)?.Length);
                    // A click past the trimmed text snaps the caret back to its end; for "ab   "
                    // clicked at position 4, the caret moves to 2.
                    if (nStart > nCurrent)
                    {
                        this.Selection = new Selection(nCurrent,nCurrent);
                    }
                    else if (!_lSelected && !InList((__Usual) wFocusSel,2,3))
                    {
                        this.Selection = new Selection(0,-(1));
                        _lSelected = true;
                    }
                }
            }
            return __Usual._NIL;
        }

        [ClipperCallingConvention(new string[] { "kKey", "bCode" })]
        public virtual __Usual SetKey(params __Usual[] args)
        {
            __Usual kKey = __Usual._NIL;
            __Usual bCode = __Usual._NIL;
            if (args != null && args.Length >= (1))
            {
                kKey = args[0];
                if (args.Length > 1)
                {
                    bCode = args[1];
                }
            }

            // Appends a {kKey, bCode} row; because ScanKeyCode returns the first match, a later
            // row for the same key is never reached.
            AAdd(_aSetKey, (__Usual) new __Array(new __Usual[] { kKey, bCode }));
            // Returns the control itself so calls can be chained.
            return (__Usual) (this);
        }

    }
}
