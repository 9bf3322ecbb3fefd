/// <summary>
/// A class with nothing but an empty public constructor.
/// </summary>
public class AldeniaUserInfo
{
	public AldeniaUserInfo()
	{
	}
}
