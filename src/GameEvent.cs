public class GameEvent
{
	/// <summary>
	/// Listeners match it against the event's EVT_TAG.
	/// </summary>
	public string tag;

	public GameEvent(string tag)
	{
		this.tag = tag;
	}
}
