#pragma warning disable 1591

public class _InfoDialog : EnhancedDialogWindow
{
    protected Vulcan.VO.FixedText oDCProgVersion;
    protected Vulcan.VO.FixedText oDCCredits;
    protected EnhancedPB oCCOKButton;
}


#pragma warning restore 1591
