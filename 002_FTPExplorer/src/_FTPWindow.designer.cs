#pragma warning disable 1591
using Vulcan;
using Vulcan.VO;
using FTP_Explorer.Exe;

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

    // The window with its controls, laid out on an 800 x 560 canvas (each row given by the
    // distance of its bottom edge from the top); the window is modeless and can be sized.
    public _FTPWindow(params __Usual[] a) : base(a.Length > 0 ? a[0] : default(__Usual), "FTPWindow", false)
    {
        this.SetStyle(0x00070000, true);
        this.Size = new Dimension(808, 590);
        int nTop = ((BoundingBox)__Usual.ToObject(this.CanvasArea)).Height;
        System.Func<int, int, Point> At = (nX, nBottom) => new Point(nX, nTop - nBottom);

        oDCSC_Server = new FixedText(this, 100, At(10, 26), new Dimension(70, 22), "Server:");
        oDCSC_Server.HyperLabel = new HyperLabel(new __Symbol("SC_Server"), "Server:");
        oDCFTPServer = new EnhancedSLE(this, 101, At(85, 26), new Dimension(250, 22));
        oDCFTPServer.HyperLabel = new HyperLabel(new __Symbol("FTPServer"), "FTP Server");
        oCCSearchServer = new PushButton(this, 102, At(335, 26), new Dimension(60, 24), "Search");
        oCCSearchServer.HyperLabel = new HyperLabel(new __Symbol("SearchServer"), "Search Server");
        oCCFTPConnect = new EnhancedPB(this, 103, At(400, 26), new Dimension(120, 24), "Connect");
        oCCFTPConnect.HyperLabel = new HyperLabel(new __Symbol("FTPConnect"), "FTP Connect");
        oCCFTPDisconnect = new EnhancedPB(this, 104, At(530, 26), new Dimension(120, 24), "Disconnect");
        oCCFTPDisconnect.HyperLabel = new HyperLabel(new __Symbol("FTPDisconnect"), "FTP Disconnect");

        oDCSC_Proxy = new FixedText(this, 105, At(10, 52), new Dimension(70, 22), "Proxy:");
        oDCSC_Proxy.HyperLabel = new HyperLabel(new __Symbol("SC_Proxy"), "Proxy:");
        oDCFTPProxy = new EnhancedSLE(this, 106, At(85, 52), new Dimension(250, 22));
        oDCFTPProxy.HyperLabel = new HyperLabel(new __Symbol("FTPProxy"), "FTP Proxy");
        oCCSaveSetup = new EnhancedPB(this, 107, At(400, 52), new Dimension(120, 24), "Save Setup");
        oCCSaveSetup.HyperLabel = new HyperLabel(new __Symbol("SaveSetup"), "Save Setup");

        oDCSC_FTPUser = new FixedText(this, 108, At(10, 78), new Dimension(70, 22), "User:");
        oDCSC_FTPUser.HyperLabel = new HyperLabel(new __Symbol("SC_FTPUser"), "User:");
        oDCFTPUser = new EnhancedSLE(this, 109, At(85, 78), new Dimension(150, 22));
        oDCFTPUser.HyperLabel = new HyperLabel(new __Symbol("FTPUser"), "FTP User");
        oDCSC_Password = new FixedText(this, 110, At(245, 78), new Dimension(70, 22), "Password:");
        oDCSC_Password.HyperLabel = new HyperLabel(new __Symbol("SC_Password"), "Password:");
        oDCFTPPassword = new EnhancedSLE(this, 111, At(320, 78), new Dimension(150, 22));
        oDCFTPPassword.HyperLabel = new HyperLabel(new __Symbol("FTPPassword"), "FTP Password");
        oDCUsePassive = new EnhancedCB(this, 112, At(480, 78), new Dimension(150, 22), "Use Passive");
        oDCUsePassive.HyperLabel = new HyperLabel(new __Symbol("UsePassive"), "Use Passive");

        oDCSC_Status = new FixedText(this, 113, At(10, 104), new Dimension(70, 22), "Status:");
        oDCSC_Status.HyperLabel = new HyperLabel(new __Symbol("SC_Status"), "Status:");
        oDCFTPStatus = new FixedText(this, 114, At(85, 104), new Dimension(300, 22), "");
        oDCFTPStatus.HyperLabel = new HyperLabel(new __Symbol("FTPStatus"), "FTP Status");
        oCCInfoButton = new EnhancedPB(this, 115, At(400, 104), new Dimension(120, 24), "Info");
        oCCInfoButton.HyperLabel = new HyperLabel(new __Symbol("InfoButton"), "Info");
        oDCItalian = new EnhancedCB(this, 116, At(530, 104), new Dimension(150, 22), "Italian");
        oDCItalian.HyperLabel = new HyperLabel(new __Symbol("Italian"), "Italian");

        oDCFTPBar = new ProgressBar(this, 117, At(10, 120), new Dimension(780, 12));
        oDCFTPBar.HyperLabel = new HyperLabel(new __Symbol("FTPBar"), "FTP Bar");

        oDCSC_LocalDir = new FixedText(this, 118, At(10, 140), new Dimension(200, 16), "Local Dir");
        oDCSC_LocalDir.HyperLabel = new HyperLabel(new __Symbol("SC_LocalDir"), "Local Dir");
        oDCSC_CurDir = new FixedText(this, 119, At(402, 140), new Dimension(200, 16), "Cur Dir");
        oDCSC_CurDir.HyperLabel = new HyperLabel(new __Symbol("SC_CurDir"), "Cur Dir");
        oDCLocalDir = new SingleLineEdit(this, 120, At(10, 164), new Dimension(388, 22));
        oDCLocalDir.HyperLabel = new HyperLabel(new __Symbol("LocalDir"), "Local Dir");
        oDCCurDir = new SingleLineEdit(this, 121, At(402, 164), new Dimension(388, 22));
        oDCCurDir.HyperLabel = new HyperLabel(new __Symbol("CurDir"), "Cur Dir");

        oDCLocalBox = new FileListView(this, 122, new Point(10, 30), new Dimension(388, nTop - 30 - 172));
        oDCLocalBox.HyperLabel = new HyperLabel(new __Symbol("LocalBox"), "Local Box");
        oDCFileBox = new FileListView(this, 123, new Point(402, 30), new Dimension(388, nTop - 30 - 172));
        oDCFileBox.HyperLabel = new HyperLabel(new __Symbol("FileBox"), "File Box");
        foreach (FileListView oList in new FileListView[] { oDCLocalBox, oDCFileBox })
        {
            oList.AddColumn(new ListViewColumn(150, new HyperLabel(new __Symbol("Name"), "Name")));
            oList.AddColumn(new ListViewColumn(70, new HyperLabel(new __Symbol("Size"), "Size")));
            oList.AddColumn(new ListViewColumn(80, new HyperLabel(new __Symbol("Date"), "Date")));
            oList.AddColumn(new ListViewColumn(70, new HyperLabel(new __Symbol("Time"), "Time")));
            oList.AddColumn(new ListViewColumn(40, new HyperLabel(new __Symbol("Attr"), "Attr")));
            oList.SortRoutineName = new __Symbol("MYSORT");
        }

        oCCFTPPutFile = new EnhancedPB(this, 124, new Point(10, 3), new Dimension(94, 24), "Put File");
        oCCFTPPutFile.HyperLabel = new HyperLabel(new __Symbol("FTPPutFile"), "FTP Put File");
        oCCDeleteFile = new EnhancedPB(this, 125, new Point(106, 3), new Dimension(94, 24), "Delete File");
        oCCDeleteFile.HyperLabel = new HyperLabel(new __Symbol("DeleteFile"), "Delete File");
        oCCCreateDir = new EnhancedPB(this, 126, new Point(202, 3), new Dimension(94, 24), "Create Dir");
        oCCCreateDir.HyperLabel = new HyperLabel(new __Symbol("CreateDir"), "Create Dir");
        oCCRemoveDir = new EnhancedPB(this, 127, new Point(298, 3), new Dimension(94, 24), "Remove Dir");
        oCCRemoveDir.HyperLabel = new HyperLabel(new __Symbol("RemoveDir"), "Remove Dir");
        oCCFTPGetFile = new EnhancedPB(this, 128, new Point(402, 3), new Dimension(94, 24), "Get File");
        oCCFTPGetFile.HyperLabel = new HyperLabel(new __Symbol("FTPGetFile"), "FTP Get File");
        oCCFTPDeleteFile = new EnhancedPB(this, 129, new Point(498, 3), new Dimension(94, 24), "Delete File");
        oCCFTPDeleteFile.HyperLabel = new HyperLabel(new __Symbol("FTPDeleteFile"), "FTP Delete File");
        oCCFTPCreateDir = new EnhancedPB(this, 130, new Point(594, 3), new Dimension(94, 24), "Create Dir");
        oCCFTPCreateDir.HyperLabel = new HyperLabel(new __Symbol("FTPCreateDir"), "FTP Create Dir");
        oCCFTPRemoveDir = new EnhancedPB(this, 131, new Point(690, 3), new Dimension(94, 24), "Remove Dir");
        oCCFTPRemoveDir.HyperLabel = new HyperLabel(new __Symbol("FTPRemoveDir"), "FTP Remove Dir");

        this.Caption = "FTP Explorer";
        this.HyperLabel = new HyperLabel(new __Symbol("FTPWindow"), "FTP Explorer");
        this.PostInit(a);
    }
}


#pragma warning restore 1591
