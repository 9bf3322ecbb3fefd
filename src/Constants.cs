/// <summary>
/// Holds the string constant PKG_PATH, whose value ends in a dot.
/// </summary>
public class Constants
{
	public const string PKG_PATH = "com.dorteza.";

	public Constants()
	{
	}
}
