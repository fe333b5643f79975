#pragma warning disable 1591

public class _FTPWindow : EnhancedDialogWindow
{
    protected Vulcan.VO.FixedText oDCSC_Server;
    protected EnhancedSLE oDCFTPServer;
    protected Vulcan.VO.PushButton oCCSearchServer;
    protected EnhancedPB oCCFTPConnect;
    protected EnhancedPB oCCFTPDisconnect;
    protected Vulcan.VO.FixedText oDCSC_Proxy;
    protected EnhancedSLE oDCFTPProxy;
    protected EnhancedPB oCCSaveSetup;
    protected Vulcan.VO.FixedText oDCSC_FTPUser;
    protected EnhancedSLE oDCFTPUser;
    protected Vulcan.VO.FixedText oDCSC_Password;
    protected EnhancedSLE oDCFTPPassword;
    protected EnhancedCB oDCUsePassive;
    protected Vulcan.VO.FixedText oDCSC_Status;
    protected Vulcan.VO.FixedText oDCFTPStatus;
    protected EnhancedPB oCCInfoButton;
    protected EnhancedCB oDCItalian;
    protected Vulcan.VO.ProgressBar oDCFTPBar;
    protected Vulcan.VO.FixedText oDCSC_LocalDir;
    protected Vulcan.VO.FixedText oDCSC_CurDir;
    protected Vulcan.VO.SingleLineEdit oDCLocalDir;
    protected Vulcan.VO.SingleLineEdit oDCCurDir;
    protected FileListView oDCLocalBox;
    protected FileListView oDCFileBox;
    protected EnhancedPB oCCFTPPutFile;
    protected EnhancedPB oCCDeleteFile;
    protected EnhancedPB oCCCreateDir;
    protected EnhancedPB oCCRemoveDir;
    protected EnhancedPB oCCFTPGetFile;
    protected EnhancedPB oCCFTPDeleteFile;
    protected EnhancedPB oCCFTPCreateDir;
    protected EnhancedPB oCCFTPRemoveDir;
}


#pragma warning restore 1591
