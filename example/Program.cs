/*
 * Runs the model manager from the command line: it reads a tag, server URL, bundle version and
 * item ids, initialises the manager, and drives frames until the manager's start-up routines
 * finish. It then prints what each item loads as. An item without a 3D model is downloaded, frames
 * run again so the download completes, and the item is loaded and printed once more.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: builds the manager for a tag, then loads each item, downloading those with no 3D model.
/// Usage: &lt;tag&gt; &lt;serverUrl&gt; &lt;version&gt; &lt;itemId&gt;...
/// </summary>
public class Program
{
	public static void Main(string[] args)
	{
		// The ids start at the fourth argument, and ToList parses them here, so a non-integer id
		// throws before any manager exists.
		List<int> ids = args.Skip(3).Select(int.Parse).ToList();
		ModelDownloadManager manager = ModelDownloadManager.GetInstance(args[0]);
		manager.Init(args[1], "Models", "Shell", "Default", "Spine", int.Parse(args[2]), ids);
		MonoBehaviour.RunFrames();
		// One SkeletonAnimation serves every load, so a Spine result prints whichever data asset
		// the last load set.
		SkeletonAnimation anim = new GameObject().AddComponent<SkeletonAnimation>();
		foreach (int id in ids)
		{
			Program.Print(id, manager.LoadModel(id, anim), anim);
			if (!manager.Has3DModel(id))
			{
				manager.DownloadModel(id, delegate(bool found)
				{
					Console.WriteLine("{0}: download of {1} gave {2}", id, manager.GetDownloadUrl(id), found);
				});
				MonoBehaviour.RunFrames();
				Program.Print(id, manager.LoadModel(id, anim), anim);
			}
		}
	}

	private static void Print(int id, ModelResult result, SkeletonAnimation anim)
	{
		if (result.is3DModel)
		{
			Console.WriteLine("{0}: 3D shell {1} holding {2}", id, result.prefab.name, result.prefab.transform.GetChild(0).name);
		}
		else if (result.isSpineAni)
		{
			Console.WriteLine("{0}: Spine data {1}", id, anim.skeletonDataAsset.name);
		}
		else
		{
			Console.WriteLine("{0}: default figure {1}", id, result.default2DModel.name);
		}
	}
}
