#pragma warning disable 1591

public class _InputDialog : EnhancedDialogWindow
{
    protected Vulcan.VO.FixedText oDCSC_InputText;
    protected EnhancedSLE oDCInputText;
    protected EnhancedPB oCCOKButton;
    protected EnhancedPB oCCCancelButton;
}


#pragma warning restore 1591
