#pragma warning disable 1591

public class _NewDirDialog : EnhancedDialogWindow
{
    protected Vulcan.VO.FixedText oDCFixedText1;
    protected EnhancedSLE oDCNewDir;
    protected EnhancedPB oCCOKButton;
    protected EnhancedPB oCCCancelButton;
}


#pragma warning restore 1591
