/*
 * Shows directory entries as rows in a list view and sorts them by a chosen column. FillUsing
 * clears the control and adds one row per entry array through __NewItem, which stores display text
 * and raw sort values under NAME, SIZE, DATE, TIME and ATTR. Assigning ColumnName picks the sort
 * column, flips the direction when the same column is chosen again, and calls SortItems; MySort
 * reads the stored values of two rows and passes them to __Compare, which applies fAscending.
 * FirstSelected and NextSelected share _nSelected as a cursor, so enumeration must begin with
 * FirstSelected, as GetSelectedItems does.
 */
using Vulcan;
using Vulcan.VO;
using QuasaTecFuncs;
public class FileListView : Vulcan.VO.ListView
{
    public FileListView(params Vulcan.__Usual[] a) : base(a)
    {
    }

    /// <summary>
    /// Column symbol that MySort switches on; until ColumnName is assigned it matches none of the
    /// four columns, so every pair compares as equal.
    /// </summary>
    protected Vulcan.__Symbol symColumnName;
    /// <summary>
    /// Starts false, so the first assignment of a column sets it true and later assignments of the
    /// same column alternate it.
    /// </summary>
    protected bool fAscending;
    /// <summary>
    /// Zero-based index of the last selected row returned by FirstSelected or NextSelected; -1
    /// makes the next search start before the first row.
    /// </summary>
    protected int _nSelected;
    public virtual Vulcan.__Usual ColumnName
    {
        set
        {
            var uSort = value;
            // Choosing the same column again reverses the order, e.g. NAME then NAME gives
            // descending, while a new column always restarts ascending.
            if (this.symColumnName == (__Symbol)uSort)
            {
                this.fAscending = !this.fAscending;
            }
            else
            {
                this.symColumnName = (__Symbol)uSort;
                this.fAscending = true;
            };
            this.SortItems();
        }
    }
    public virtual Vulcan.__Usual CurrentItemNo
    {
        get
        {
            // Yields 0 when no row is selected, otherwise the selected item's ItemIndex.
            var nItem = 0;
            var oLvi = ((Vulcan.VO.ListViewItem)__Usual.ToObject(this.GetSelectedItem()));
            if (oLvi != null)
            {
                nItem = (int)oLvi.ItemIndex;
            };
            return nItem;
        }
        set
        {
            var uItem = value;
            // A NIL value becomes 1, and any non-numeric value is ignored instead of passed to
            // SelectItem.
            Functions.Default(ref uItem, 1);
            if (Functions.IsNumeric(uItem))
            {
                this.SelectItem(uItem);
            };
        }
    }
    [Vulcan.Internal.ClipperCallingConvention("x1", "x2", "y1", "y2")]
    public virtual Vulcan.__Usual __Compare(params Vulcan.__Usual[] a)
    {
        Vulcan.__Usual x1 = default, x2 = default, y1 = default, y2 = default;
        if (a != null && a.Length > 0)
        {
            x1 = a[0];
            if (a.Length > 1)
            {
                x2 = a[1];
                if (a.Length > 2)
                {
                    y1 = a[2];
                    if (a.Length > 3)
                    {
                        y2 = a[3];
                    };
                };
            };
        };
        var nResult = 0;
        // Equal primary keys fall back to the secondary pair y1/y2; if either is NIL the result
        // stays 0. Unequal primary keys never give 0.
        if (Vulcan.__Usual.__InexactEquals(x1, x2))
        {
            if ((!Functions.IsNil(y1) && !Functions.IsNil(y2)))
            {
                // Example: names equal, sizes 100 and 200 give -1; with fAscending false this
                // becomes 1, placing the larger file first.
                if (y1 < y2)
                {
                    nResult = -1;
                }
                else
                {
                    if (y1 > y2)
                    {
                        nResult = 1;
                    }
                    else
                    {
                        nResult = 0;
                    };
                };
            };
        }
        else
        {
            if (x1 < x2)
            {
                nResult = -1;
            }
            else
            {
                nResult = 1;
            };
        };
        if (this.fAscending == false)
        {
            nResult = nResult * - 1;
        };
        return nResult;
    }
    [Vulcan.Internal.ClipperCallingConvention("aFile", "lSelected")]
    public virtual Vulcan.__Usual __NewItem(params Vulcan.__Usual[] a)
    {
        Vulcan.__Usual aFile = default, lSelected = default;
        if (a != null && a.Length > 0)
        {
            aFile = a[0];
            if (a.Length > 1)
            {
                lSelected = a[1];
            };
        };
        string cName = "";
        // aFile must hold at least five elements in the order name, size, date, time, attributes.
        cName = (string)((__Array)aFile)[0];
        var oLvi = new Vulcan.VO.ListViewItem();
        oLvi.SetText(cName, new __Symbol("NAME"));
        oLvi.SetValue(cName, new __Symbol("NAME"));
        if (Functions.IsNumeric(((__Array)aFile)[1]))
        {
            // Numeric sizes are shown with digit grouping, e.g. 1234567 becomes "1,234,567" once
            // the leading blanks of the picture are trimmed.
            oLvi.SetText(Functions.AllTrim(Functions.Transform(((__Array)aFile)[1], "999,999,999,999")), new __Symbol("SIZE"));
        }
        else
        {
            oLvi.SetText(Functions.AsString(((__Array)aFile)[1]), new __Symbol("SIZE"));
        };
        if (Functions.IsString(((__Array)aFile)[1]))
        {
            // A textual size is still displayed but stored as 0, so numeric size comparisons in
            // __Compare do not meet a string.
            oLvi.SetValue(0, new __Symbol("SIZE"));
        }
        else
        {
            oLvi.SetValue(((__Array)aFile)[1], new __Symbol("SIZE"));
        };
        oLvi.SetText(Functions.AsString(((__Array)aFile)[2]), new __Symbol("DATE"));
        oLvi.SetValue(((__Array)aFile)[2], new __Symbol("DATE"));
        oLvi.SetText(((__Array)aFile)[3], new __Symbol("TIME"));
        oLvi.SetValue(((__Array)aFile)[3], new __Symbol("TIME"));
        oLvi.SetText(((__Array)aFile)[4], new __Symbol("ATTR"));
        oLvi.SetValue(((__Array)aFile)[4], new __Symbol("ATTR"));
        this.AddItem(__Usual.op_Implicit(oLvi));
        // Returns the list view itself rather than the new item.
        return __Usual.op_Implicit(this);
    }
    [Vulcan.Internal.ClipperCallingConvention("oEvent")]
    public override Vulcan.__Usual Dispatch(params Vulcan.__Usual[] a)
    {
        Vulcan.__Usual oEvent = default;
        if (a != null && a.Length > 0)
        {
            oEvent = a[0];
        };
        uint nWParam;
        // Message 257 is WM_KEYUP and wParam 116 is VK_F5, so releasing F5 asks the owner to
        // refresh the list when it has a REFRESHLISTVIEW method; the event is passed on to the
        // base class either way.
        if (Functions.IVarGet(__Usual.ToObject(oEvent), "Message") == 257)
        {
            nWParam = (uint)Functions.IVarGet(__Usual.ToObject(oEvent), "wParam");
            if (nWParam == 116)
            {
                if (Functions.IsMethod(__Usual.ToObject(this.Owner), "REFRESHLISTVIEW"))
                {
                    Functions.Send(this.Owner, Functions.String2Symbol("REFRESHLISTVIEW"), __Usual.op_Implicit(this));
                };
            };
        };
        return base.Dispatch(oEvent);
    }
    [Vulcan.Internal.ClipperCallingConvention("aDir")]
    public virtual Vulcan.__Usual FillUsing(params Vulcan.__Usual[] a)
    {
        Vulcan.__Usual aDir = default;
        if (a != null && a.Length > 0)
            aDir = a[0];
        // Existing rows are always removed first, so an empty aDir leaves an empty list.
        this.DeleteAll();
        {
            var nUpperB = Functions.ALen((__Array)aDir);
            var nCount = 1u;
            // The counter runs 1 to ALen and is turned into a zero-based index for the element
            // access.
            for (; nCount <= nUpperB; nCount++)
            {
                this.__NewItem(((__Array)aDir)[(int)(nCount - 1)]);
            };
        };
        return default(Vulcan.__Usual);
    }
    [Vulcan.Internal.ClipperCallingConvention()]
    public virtual Vulcan.__Usual FirstSelected(params Vulcan.__Usual[] a)
    {
        int nIndex;

        ushort wFlags = 0;
        wFlags |= 2; // LVNI_SELECTED
        // Resetting the cursor to -1 makes ListView_GetNextItem search from the first row.
        _nSelected = - 1;
        nIndex = VulcanVOWin32APILibrary.Functions.ListView_GetNextItem(this.Handle(), _nSelected, wFlags);
        if (nIndex == - 1)
        {
            return __Usual.op_Implicit((object)null);
        }
        else
        {
            _nSelected = nIndex;
            // The zero-based index from the control is raised by one for GetItemAttributes; NIL is
            // returned when nothing is selected.
            return this.GetItemAttributes(nIndex + 1);
        };
    }
    [Vulcan.Internal.ClipperCallingConvention("oEvent")]
    public override Vulcan.__Usual FocusChange(params Vulcan.__Usual[] a)
    {
        Vulcan.__Usual oEvent = default;
        if (a != null && a.Length > 0)
        {
            oEvent = a[0];
        };
        if (Functions.IVarGet(__Usual.ToObject(oEvent), "GotFocus") == false)
        {
            // Sent only when focus is lost, with wParam 0xffffffff (-1).
            VulcanVOWin32APILibrary.Functions.SendMessage(this.Handle(), 0x0186, 0xffffffff, 0);
        };
        return base.FocusChange(oEvent);
    }
    [Vulcan.Internal.ClipperCallingConvention("nVal")]
    public virtual Vulcan.__Usual GetItemValue(params Vulcan.__Usual[] a)
    {
        Vulcan.__Usual nVal = default;
        if (a != null && a.Length > 0)
            nVal = a[0];
        // The nVal argument is not used; the result is the NAME value of the selected row, or an
        // empty string when no row is selected.
        var cName = "";
        var oLvi = ((Vulcan.VO.ListViewItem)__Usual.ToObject(this.GetSelectedItem()));
        if (oLvi != null)
        {
            cName = (string)oLvi.GetValue(new __Symbol("NAME"));
        };
        return cName;
    }
    [Vulcan.Internal.ClipperCallingConvention()]
    public virtual Vulcan.__Usual GetSelectedItems(params Vulcan.__Usual[] a)
    {
        var aItems = new Vulcan.__Array(new __Usual[]{ });
        // FirstSelected resets the shared cursor, so each call walks the selection from the top
        // until NextSelected returns NIL; with no selection the array stays empty.
        var oLvi = __Usual.ToObject(this.FirstSelected());
        while (oLvi != null)
        {
            Functions.AAdd(aItems, __Usual.op_Implicit(oLvi));
            oLvi = __Usual.ToObject(this.NextSelected());
        };
        return aItems;
    }
    [Vulcan.Internal.ClipperCallingConvention("oLVI1", "oLVI2")]
    public virtual Vulcan.__Usual MySort(params Vulcan.__Usual[] a)
    {
        Vulcan.__Usual oLVI1 = default, oLVI2 = default;
        if (a != null && a.Length > 0)
        {
            oLVI1 = a[0];
            if (a.Length > 1)
            {
                oLVI2 = a[1];
            };
        };
        __Usual X, Y, X1, Y1;
        var nResult = 0;
        // NAME sorts by name with size as tiebreak, and DATE by date with time as tiebreak.
        if (this.symColumnName == new __Symbol("NAME"))
        {
            X = Functions.__InternalSend(oLVI1, "GetValue", new __Symbol("NAME"));
            Y = Functions.__InternalSend(oLVI2, "GetValue", new __Symbol("NAME"));
            X1 = Functions.__InternalSend(oLVI1, "GetValue", new __Symbol("SIZE"));
            Y1 = Functions.__InternalSend(oLVI2, "GetValue", new __Symbol("SIZE"));
            nResult = (int)this.__Compare(X, Y, X1, Y1);
        }
        else
        {
            if (this.symColumnName == new __Symbol("SIZE"))
            {
                X = Functions.__InternalSend(oLVI1, "GetValue", new __Symbol("SIZE"));
                Y = Functions.__InternalSend(oLVI2, "GetValue", new __Symbol("SIZE"));
                // SIZE has no tiebreak, so rows of equal size compare as 0.
                nResult = (int)this.__Compare(X, Y);
            }
            else
            {
                if (this.symColumnName == new __Symbol("DATE"))
                {
                    X = Functions.__InternalSend(oLVI1, "GetValue", new __Symbol("DATE"));
                    Y = Functions.__InternalSend(oLVI2, "GetValue", new __Symbol("DATE"));
                    X1 = Functions.__InternalSend(oLVI1, "GetValue", new __Symbol("TIME"));
                    Y1 = Functions.__InternalSend(oLVI2, "GetValue", new __Symbol("TIME"));
                    nResult = (int)this.__Compare(X, Y, X1, Y1);
                }
                else
                {
                    if (this.symColumnName == new __Symbol("TIME"))
                    {
                        // For TIME the roles swap: time is the primary key and date only breaks
                        // ties.
                        X1 = Functions.__InternalSend(oLVI1, "GetValue", new __Symbol("DATE"));
                        Y1 = Functions.__InternalSend(oLVI2, "GetValue", new __Symbol("DATE"));
                        X = Functions.__InternalSend(oLVI1, "GetValue", new __Symbol("TIME"));
                        Y = Functions.__InternalSend(oLVI2, "GetValue", new __Symbol("TIME"));
                        nResult = (int)this.__Compare(X, Y, X1, Y1);
                    };
                };
            };
        };
        // A column other than the four handled leaves the result 0 for every pair.
        return nResult;
    }
    [Vulcan.Internal.ClipperCallingConvention()]
    public virtual Vulcan.__Usual NextSelected(params Vulcan.__Usual[] a)
    {
        int nIndex;

        ushort wMask = 0;
        wMask |= 2; // LVNI_SELECTED
        wMask |= 512; // LVNI_BELOW
        // Searching below _nSelected continues after the row returned last; -1 ends the walk and
        // leaves the cursor unchanged.
        nIndex = VulcanVOWin32APILibrary.Functions.ListView_GetNextItem(this.Handle(), _nSelected, wMask);
        if (nIndex == -1)
        {
            return __Usual.op_Implicit((object)null);
        }
        else
        {
            _nSelected = nIndex;
            return this.GetItemAttributes(nIndex + 1);
        };
    }
}
