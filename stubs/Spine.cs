// Stand-in for the Spine runtime for Unity, which can't be had here: the skeleton data asset and the
// animation component, with the members the game's scripts call.
using UnityEngine;

public class SkeletonDataAsset : Object
{
}

public class SkeletonAnimation : MonoBehaviour
{
	public SkeletonDataAsset skeletonDataAsset;

	public void Reset()
	{
		// Rebuilds the skeleton from skeletonDataAsset; a blank placeholder asset has no bones to build.
	}
}
