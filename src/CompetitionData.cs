/// <summary>
/// Holds a competition's id, title, image links and overTime, plus one rank entry and an array of
/// others.
/// </summary>
public class CompetitionData
{
	public string id = "";

	public string title = "";

	public int overTime = 0;

	public AldeniaUserInfo[] otherRankInfos;

	public AldeniaUserInfo mRankInfo;

	public string imgURL = "";

	public string bannerURL = "";

	public CompetitionData()
	{
	}
}
