#pragma warning disable 1591
using Vulcan;
using Vulcan.VO;
using FTP_Explorer.Exe;

public class _InputDialog : EnhancedDialogWindow
{
    protected Vulcan.VO.FixedText oDCSC_InputText;
    protected EnhancedSLE oDCInputText;
    protected EnhancedPB oCCOKButton;
    protected EnhancedPB oCCCancelButton;

    // A modal dialog: a prompt, the edit for the value and the OK and Cancel buttons.
    public _InputDialog(params __Usual[] a) : base(a.Length > 0 ? a[0] : default(__Usual), "InputDialog", true)
    {
        this.Size = new Dimension(400, 150);
        int nTop = ((BoundingBox)__Usual.ToObject(this.CanvasArea)).Height;

        oDCSC_InputText = new FixedText(this, 100, new Point(10, nTop - 30), new Dimension(370, 20), "Input Text");
        oDCSC_InputText.HyperLabel = new HyperLabel(new __Symbol("SC_InputText"), "Input Text");
        oDCInputText = new EnhancedSLE(this, 101, new Point(10, nTop - 60), new Dimension(370, 22));
        oDCInputText.HyperLabel = new HyperLabel(new __Symbol("InputText"), "Input Text");
        oCCOKButton = new EnhancedPB(this, 102, new Point(90, 10), new Dimension(94, 24), "OK");
        oCCOKButton.HyperLabel = new HyperLabel(new __Symbol("OKButton"), "OK");
        oCCCancelButton = new EnhancedPB(this, 103, new Point(200, 10), new Dimension(94, 24), "Cancel");
        oCCCancelButton.HyperLabel = new HyperLabel(new __Symbol("CancelButton"), "Cancel");

        this.HyperLabel = new HyperLabel(new __Symbol("InputDialog"), "Input");
        this.Caption = "Input";
        this.PostInit(a);
    }
}


#pragma warning restore 1591
