/// <summary>
/// Application object of the Visual Objects runtime.
/// </summary>
public class VulcanApp : Vulcan.VO.App
{
	public VulcanApp() : base()
	{
	}
}
