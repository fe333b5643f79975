using Vulcan;
using Vulcan.Internal;

/// <summary>
/// The transfer of one file between the local folder and the server's current folder, which
/// FtpGetFile and FtpPutFile call: not written yet (the remote pane is a later step).
/// </summary>
public partial class FTPWindow
{
	[ClipperCallingConvention(new string[] { "cRemote", "nSize" })]
	public virtual __Usual GetLowLevel(params __Usual[] args)
	{
		throw new System.NotImplementedException("FTPWindow:GetLowLevel: the remote pane is not wired yet");
	}

	[ClipperCallingConvention(new string[] { "cLocal", "nSize" })]
	public virtual __Usual PutLowLevel(params __Usual[] args)
	{
		throw new System.NotImplementedException("FTPWindow:PutLowLevel: the remote pane is not wired yet");
	}
}
