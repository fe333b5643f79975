#pragma warning disable 1591

public class _ChoiceDialog : EnhancedDialogWindow
{
    protected EnhancedLB oDCGrid;
    protected EnhancedPB oCCOKButton;
    protected EnhancedPB oCCFilterButton;
    protected EnhancedPB oCCCancelButton;
}


#pragma warning restore 1591
