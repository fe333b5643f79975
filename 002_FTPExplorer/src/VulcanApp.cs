/// <summary>
/// Application object of the Visual Objects runtime.
/// </summary>
public class VulcanApp : Vulcan.VO.App
{
	public VulcanApp() : base()
	{
	}

	/// <summary>
	/// Opens the main window centred and runs the application until it is closed.
	/// </summary>
	public override Vulcan.__Usual Start(params Vulcan.__Usual[] args)
	{
		FTP_Explorer.Exe.Functions.ogApp = this;
		new FTPWindow(this).Show(3);
		this.Exec();
		return default(Vulcan.__Usual);
	}
}
