/// <summary>
/// Subclasses the library HTTP client, adding only a protected owner field.
/// </summary>
public class HttpEx : Vulcan.VO.CHttp
{
    protected object oOwner;
}
