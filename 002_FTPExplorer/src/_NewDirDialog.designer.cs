#pragma warning disable 1591
using Vulcan;
using Vulcan.VO;
using FTP_Explorer.Exe;

public class _NewDirDialog : EnhancedDialogWindow
{
    protected Vulcan.VO.FixedText oDCFixedText1;
    protected EnhancedSLE oDCNewDir;
    protected EnhancedPB oCCOKButton;
    protected EnhancedPB oCCCancelButton;

    // A modal dialog: the edit for the new folder's name and the OK and Cancel buttons.
    public _NewDirDialog(params __Usual[] a) : base(a.Length > 0 ? a[0] : default(__Usual), "NewDirDialog", true)
    {
        this.Size = new Dimension(400, 150);
        int nTop = ((BoundingBox)__Usual.ToObject(this.CanvasArea)).Height;

        oDCFixedText1 = new FixedText(this, 100, new Point(10, nTop - 30), new Dimension(370, 20), "New Dir");
        oDCFixedText1.HyperLabel = new HyperLabel(new __Symbol("FixedText1"), "New Dir");
        oDCNewDir = new EnhancedSLE(this, 101, new Point(10, nTop - 60), new Dimension(370, 22));
        oDCNewDir.HyperLabel = new HyperLabel(new __Symbol("NewDir"), "New Dir");
        oCCOKButton = new EnhancedPB(this, 102, new Point(90, 10), new Dimension(94, 24), "OK");
        oCCOKButton.HyperLabel = new HyperLabel(new __Symbol("OKButton"), "OK");
        oCCCancelButton = new EnhancedPB(this, 103, new Point(200, 10), new Dimension(94, 24), "Cancel");
        oCCCancelButton.HyperLabel = new HyperLabel(new __Symbol("CancelButton"), "Cancel");

        this.HyperLabel = new HyperLabel(new __Symbol("NewDirDialog"), "New Dir");
        this.Caption = "New Dir";
        this.PostInit(a);
    }
}


#pragma warning restore 1591
