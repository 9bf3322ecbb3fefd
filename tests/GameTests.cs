/*
 * Checks that an event carries its EVT_TAG, that an empty UI implementation returns no panel, and
 * that a resource string holds its expected text.
 */
using Xunit;

public class GameTests
{
	[Fact]
	public void OnMailCountChangeEvent_CarriesItsEventTag()
	{
		Assert.Equal(OnMailCountChangeEvent.EVT_TAG, new OnMailCountChangeEvent(3).tag);
	}

	[Fact]
	public void EmptyGameDataInf_GivesNoPanel()
	{
		Assert.Null(new EmptyGameDataInf().getPanel("MailPanel"));
	}

	[Fact]
	public void Resources_UpdateInfoGivesTheEntry()
	{
		Assert.Equal("A new version is available.", ServerLib.Properties.Resources.UpdateInfo);
	}
}
