/*
 * Shows a list of choices in a grid, lets the user narrow it with a filter expression and returns
 * the text of the entry picked. The constructor fills the grid from the caller's array.
 * FilterButton either builds a reduced copy in _aLimited, with the matching 1-based positions in
 * _aFitting, and refills the grid with it, or restores the full list when the filter is empty. A
 * click on the grid or the OK button reads the grid's current value into _cResult and ends the
 * dialog with 1, and the Selected access then returns that value. Cancel ends the dialog with 2
 * and leaves _cResult untouched.
 */
using Vulcan;
using Vulcan.Internal;
using Vulcan.VO;
using QuasaTecFuncs;
using VulcanVOWin32APILibrary;
using static QuasaTecFuncs.Functions;
using static VulcanVOWin32APILibrary.Functions;
using FTP_Explorer;

public class ChoiceDialog : _ChoiceDialog
{
    /// <summary>
    /// Set only by OkButton from a non-empty grid value; after Cancel it keeps whatever it held
    /// before, which is what Selected returns.
    /// </summary>
    protected string _cResult;

    protected __Array _aChoices;

    /// <summary>
    /// Filtered subset of _aChoices that the grid shows; array rows are cloned into it, and plain
    /// values are added as they are.
    /// </summary>
    protected __Array _aLimited;

    protected __Array _aSelected;

    /// <summary>
    /// Parallel to _aLimited: entry n holds the 1-based position in _aChoices of the nth shown row.
    /// For example, choices {"a","b","c"} where only "b" fits give {2}.
    /// </summary>
    protected __Array _aFitting;

    protected uint _nSelected;

    protected bool _lMulti;

    protected bool _lExtended;

    protected bool _lInResize;

    protected int _nWidth;

    protected int _nHeight;

    protected int _nX;

    protected int _nY;

    /// <summary>
    /// Last accepted filter text, offered as the default the next time the filter dialog opens; it
    /// is cleared to "" when an empty filter is accepted.
    /// </summary>
    protected string _cFilter;

    [ClipperCallingConvention(new string[] { "oOwner", "aChoices", "nSelected" })]
    public ChoiceDialog(params __Usual[] args) : base(args.Length > 0 ? args[0] : default(__Usual))
    {
        // The grid starts with every choice and the given one (1-based, 0 for none) selected.
        _aChoices = args.Length > 1 ? (__Array)args[1] : new __Array(new __Usual[0]);
        // A missing selection argument leaves 0, and that value is handed straight to the grid's
        // CurrentItemNo.
        _nSelected = args.Length > 2 ? (uint)args[2] : 0u;
        _cFilter = "";
        oDCGrid.FillUsing(_aChoices);
        oDCGrid.CurrentItemNo = _nSelected;
    }

    public virtual __Usual Selected
    {
        get
        {
            return (__Usual)this._cResult;
        }
    }

    [ClipperCallingConvention(new string[] { })]
    public override __Usual CancelButton(params __Usual[] args)
    {
        EndDialog((__Usual)2);
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual CleanUp(params __Usual[] args)
    {
        // The array references are released only while InCollect() reports false.
        if (!InCollect())
        {
            this._aChoices = null;
            this._aLimited = null;
            this._aSelected = null;
            this._aFitting = null;
        }
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual FilterButton(params __Usual[] args)
    {
        string cFilter = "";
        InputDialog oDialog = new InputDialog(new __Usual[]
        {
            (__Usual)this,
            (__Usual)LoadResString(new __Usual[]
            {
                (__Usual)"Filter-Ausdruck",
                (__Usual)1080,
                (__Usual)FTP_Explorer.Exe.Functions.nPLangHandle
            }),
            (__Usual)this._cFilter,
            (__Usual)("@! " + Replicate("X", 40u))
        });
        oDialog.Caption = (__Usual)LoadResString(new __Usual[]
        {
            (__Usual)"Filter-Ausdruck",
            (__Usual)1080,
            (__Usual)FTP_Explorer.Exe.Functions.nPLangHandle
        });
        oDialog.Show(new __Usual[]
        {
            (__Usual)3
        });
        // Any result other than 1 returns at once and leaves the filter, both lists and the grid
        // unchanged.
        if (__Usual.__InexactNotEquals(oDialog.Result, (__Usual)1))
        {
            return default(__Usual);
        }
        cFilter = (string)oDialog.Input;
        // Both lists are reset before either branch runs, so an empty filter also leaves them
        // empty.
        this._aLimited = new __Array(new __Usual[0]);
        this._aFitting = new __Array(new __Usual[0]);
        if (Empty((__Usual)cFilter))
        {
            this._cFilter = "";
            this.oDCGrid.FillUsing(new __Usual[]
            {
                (__Usual)this._aChoices
            });
        }
        else
        {
            uint nLen = ALen(this._aChoices);
            this._cFilter = cFilter;
            GoogleFilter oFilter = new GoogleFilter(new __Usual[]
            {
                (__Usual)this._cFilter
            });
            // Choices are scanned in order by 1-based index. Rows that are arrays are tested on
            // their first column, and other entries on their own value.
            for (uint i = 1u; i <= nLen; i += 1u)
            {
                if (IsArray(this._aChoices.__GetElement((int)i - 1)))
                {
                    if ((bool)oFilter.Fit(new __Usual[]
                    {
                        this._aChoices.__GetElement((int)i - 1, 0)
                    }))
                    {
                        AAdd(this._aLimited, (__Usual)AClone((__Array)__Usual.ToObject(this._aChoices.__GetElement((int)i - 1))));
                        AAdd(this._aFitting, (__Usual)i);
                    }
                }
                else
                {
                    if ((bool)oFilter.Fit(new __Usual[]
                    {
                        this._aChoices.__GetElement((int)i - 1)
                    }))
                    {
                        AAdd(this._aLimited, this._aChoices.__GetElement((int)i - 1));
                        AAdd(this._aFitting, (__Usual)i);
                    }
                }
            }
            this.oDCGrid.FillUsing(new __Usual[]
            {
                (__Usual)this._aLimited
            });
        }
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { "oEvent" })]
    public override __Usual ListBoxClick(params __Usual[] args)
    {
        __Usual oEvent = (args != null && args.Length != 0) ? args[0] : default;
        base.ListBoxClick(new __Usual[]
        {
            oEvent
        });
        // Only clicks on the control named GRID confirm the choice; clicks elsewhere get just the
        // base handling.
        if ((__Symbol)IVarGet(__Usual.ToObject(oEvent), "NameSym") == new __Symbol("GRID"))
        {
            this.OkButton(new __Usual[0]);
        }
        return default(__Usual);
    }

    [ClipperCallingConvention(new string[] { })]
    public virtual __Usual OkButton(params __Usual[] args)
    {
        string cSelected = "";
        cSelected = (string)this.oDCGrid.Value;
        if (Empty((__Usual)cSelected))
        {
            // An empty grid value keeps the dialog open: it beeps, puts focus back on the grid and
            // returns false instead of ending the dialog.
            MessageBeep(uint.MaxValue);
            this.oDCGrid.SetFocus();
            return (__Usual)false;
        }
        this._cResult = cSelected;
        EndDialog((__Usual)1);
        return default(__Usual);
    }
}
