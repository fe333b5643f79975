#pragma warning disable 1591
using Vulcan;
using Vulcan.VO;

public class _InfoDialog : EnhancedDialogWindow
{
    protected Vulcan.VO.FixedText oDCProgVersion;
    protected Vulcan.VO.FixedText oDCCredits;
    protected EnhancedPB oCCOKButton;

    // A modal dialog: the program's version and credits above the OK button.
    public _InfoDialog(params __Usual[] a) : base(a.Length > 0 ? a[0] : default(__Usual), "InfoDialog", true)
    {
        this.Size = new Dimension(330, 180);
        int nTop = ((BoundingBox)__Usual.ToObject(this.CanvasArea)).Height;

        oDCProgVersion = new FixedText(this, 100, new Point(10, nTop - 34), new Dimension(300, 24), "Prog Version");
        oDCProgVersion.HyperLabel = new HyperLabel(new __Symbol("ProgVersion"), "Prog Version");
        oDCCredits = new FixedText(this, 101, new Point(10, 44), new Dimension(300, nTop - 88), "Credits");
        oDCCredits.HyperLabel = new HyperLabel(new __Symbol("Credits"), "Credits");
        oCCOKButton = new EnhancedPB(this, 102, new Point(118, 10), new Dimension(94, 24), "OK");
        oCCOKButton.HyperLabel = new HyperLabel(new __Symbol("OKButton"), "OK");

        this.HyperLabel = new HyperLabel(new __Symbol("InfoDialog"), "Info");
        this.Caption = "Info";
        this.PostInit(a);
    }
}


#pragma warning restore 1591
