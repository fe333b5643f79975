#pragma warning disable 1591
using Vulcan;
using Vulcan.VO;

public class _ChoiceDialog : EnhancedDialogWindow
{
    protected EnhancedLB oDCGrid;
    protected EnhancedPB oCCOKButton;
    protected EnhancedPB oCCFilterButton;
    protected EnhancedPB oCCCancelButton;

    // A modal dialog: the list of choices above a row of three buttons.
    public _ChoiceDialog(params __Usual[] a) : base(a.Length > 0 ? a[0] : default(__Usual), "ChoiceDialog", true)
    {
        this.Size = new Dimension(330, 380);
        int nTop = ((BoundingBox)__Usual.ToObject(this.CanvasArea)).Height;

        oDCGrid = new EnhancedLB(this, 100, new Point(10, 44), new Dimension(300, nTop - 54));
        oDCGrid.HyperLabel = new HyperLabel(new __Symbol("Grid"), "Grid");
        oCCOKButton = new EnhancedPB(this, 101, new Point(10, 10), new Dimension(94, 24), "OK");
        oCCOKButton.HyperLabel = new HyperLabel(new __Symbol("OKButton"), "OK");
        oCCFilterButton = new EnhancedPB(this, 102, new Point(113, 10), new Dimension(94, 24), "Filter");
        oCCFilterButton.HyperLabel = new HyperLabel(new __Symbol("FilterButton"), "Filter");
        oCCCancelButton = new EnhancedPB(this, 103, new Point(216, 10), new Dimension(94, 24), "Cancel");
        oCCCancelButton.HyperLabel = new HyperLabel(new __Symbol("CancelButton"), "Cancel");

        this.HyperLabel = new HyperLabel(new __Symbol("ChoiceDialog"), "Choice");
        this.Caption = "Choice";
        this.PostInit(a);
    }
}


#pragma warning restore 1591
