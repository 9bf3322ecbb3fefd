/*
 * A GameEvent under the tag EVT_TAG that carries a new mail count in curCount.
 */
using UnityEngine;

public class OnMailCountChangeEvent : GameEvent
{
	public const string EVT_TAG = "OnMailCountChangeEvent";

	public int curCount = -1;

	public OnMailCountChangeEvent(int count) : base(OnMailCountChangeEvent.EVT_TAG)
	{
		this.curCount = count;
	}
}
