/*
 * Tests ModelDownloadManager by placing placeholder assets and bundle files in a temp folder and
 * initialising a manager for items 1, 3, 7 and 9 at bundle version 2. Each test drives the frame
 * loop so the manager's routines finish before it asserts. Parallel runs are off because the
 * current directory, the waiting routine list, loaded assets and cached bundles are all shared
 * across the process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs in a temp folder of its own, which it makes the current directory for Resources,
/// and uses a tag of its own, since managers are kept per tag.
/// </summary>
public class ModelDownloadManagerTests : IDisposable
{
	/// <summary>
	/// The field initializer runs before the constructor changes the current directory, so this
	/// captures the directory Dispose must restore.
	/// </summary>
	private string previousDirectory = Directory.GetCurrentDirectory();

	private string folder = Directory.CreateTempSubdirectory().FullName;

	public ModelDownloadManagerTests()
	{
		Directory.SetCurrentDirectory(this.folder);
	}

	public void Dispose()
	{
		Directory.SetCurrentDirectory(this.previousDirectory);
		Directory.Delete(this.folder, true);
	}

	private void Write(string path, string text)
	{
		// Creates any missing parent folders first, so nested paths such as Resources/Spine/ can
		// be written directly.
		Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(this.folder, path)));
		File.WriteAllText(Path.Combine(this.folder, path), text);
	}

	/// <summary>
	/// Ships the shell, the default figure, a local model for item 1 and Spine data for item 3.
	/// </summary>
	private ModelDownloadManager Init(string tag)
	{
		this.Write("Resources/Shell.GameObject", "");
		this.Write("Resources/Default.GameObject", "");
		this.Write(string.Concat("Resources/Models/", tag, "_1.GameObject"), "");
		this.Write(string.Concat("Resources/Spine/", tag, "_3_SkeletonData.SkeletonDataAsset"), "");
		ModelDownloadManager manager = ModelDownloadManager.GetInstance(tag);
		manager.Init(string.Concat("file://", this.folder, "/bundles"), "Models", "Shell", "Default", "Spine", 2, new List<int> { 1, 3, 7, 9 });
		// Lets every routine that Init started run to its end before the test uses the manager.
		MonoBehaviour.RunFrames();
		return manager;
	}

	private bool? Download(ModelDownloadManager manager, int itemId)
	{
		// This stays null if the callback never runs, so Assert.True or Assert.False on the result
		// also fails when no answer came back.
		bool? answer = null;
		manager.DownloadModel(itemId, delegate(bool found)
		{
			answer = found;
		});
		MonoBehaviour.RunFrames();
		return answer;
	}

	[Fact]
	public void GetInstance_KeepsOneManagerPerTagAndReplacesADestroyedOne()
	{
		ModelDownloadManager first = ModelDownloadManager.GetInstance("one");
		Assert.Same(first, ModelDownloadManager.GetInstance("one"));
		Assert.NotSame(first, ModelDownloadManager.GetInstance("two"));
		// Destroy marks the manager's components destroyed, so the manager compares equal to null
		// and GetInstance is expected to build a new one.
		UnityEngine.Object.Destroy(first.gameObject);
		ModelDownloadManager second = ModelDownloadManager.GetInstance("one");
		Assert.NotSame(first, second);
		Assert.True(second != null);
	}

	[Fact]
	public void Init_AddsTheMissingSlashToTheServerUrl()
	{
		ModelDownloadManager manager = this.Init("url");
		// The expected URL has a slash before the file name <tag>_<item>_<version>.unity3d, which
		// for item 7 at version 2 is url_7_2.unity3d.
		Assert.Equal(string.Concat("file://", this.folder, "/bundles/url_7_2.unity3d"), manager.GetDownloadUrl(7));
	}

	private class Receiver : MonoBehaviour
	{
		// Static, since the messages reach the copy that Instantiate makes, not this receiver.
		public static List<string> calls = new List<string>();

		private void SetColor(string color)
		{
			Receiver.calls.Add(string.Concat("SetColor ", color));
		}

		private void Show()
		{
			Receiver.calls.Add("Show");
		}
	}

	[Fact]
	public void LoadModel_PutsTheLocalModelInTheShellAndSendsItTheMessages()
	{
		ModelDownloadManager manager = this.Init("local");
		((GameObject)Resources.Load("Shell", typeof(GameObject))).AddComponent<Receiver>();
		// Show takes no parameter, so Send drops the value passed with it, and Missing matches no
		// method on any component.
		Dictionary<string, object> messages = new Dictionary<string, object> { { "SetColor", "red" }, { "Show", null }, { "Missing", 1 } };
		ModelResult result = manager.LoadModel(1, messages);
		Assert.True(result.is3DModel);
		Assert.Equal("localModel", result.prefab.transform.GetChild(0).name);
		Assert.Equal(new List<string> { "SetColor red", "Show" }, Receiver.calls);
	}

	[Fact]
	public void LoadModel_WithNoModelGivesTheSpineDataElseTheDefaultFigure()
	{
		ModelDownloadManager manager = this.Init("flat");
		SkeletonAnimation anim = new GameObject().AddComponent<SkeletonAnimation>();
		ModelResult spine = manager.LoadModel(3, anim);
		Assert.True(spine.isSpineAni);
		Assert.Same(anim.gameObject, spine.default2DModel);
		Assert.Equal("flat_3_SkeletonData", anim.skeletonDataAsset.name);
		ModelResult figure = manager.LoadModel(9, anim);
		Assert.False(figure.is3DModel || figure.isSpineAni);
		// Item 9 has neither a model nor Spine data, so it gets a copy of Default, named with the
		// (Clone) suffix from Instantiate.
		Assert.Equal("Default(Clone)", figure.default2DModel.name);
	}

	[Fact]
	public void DownloadModel_LoadsEachOfTwoOverlappingDownloadsFromItsBundle()
	{
		// Each bundle file lists the asset name <tag>_<item> that the manager is expected to load
		// from it.
		this.Write("bundles/down_7_2.unity3d", "down_7\n");
		this.Write("bundles/down_9_2.unity3d", "down_9\n");
		ModelDownloadManager manager = this.Init("down");
		// No callback is passed, and the download is not driven yet, so both downloads are in
		// flight when Download(7) runs the frames.
		manager.DownloadModel(9, null);
		Assert.True(this.Download(manager, 7));
		Assert.True(manager.LoadModel(7).is3DModel && manager.Has3DModel(9));
	}

	[Fact]
	public void DownloadModel_AnswersFalseForAMissingBrokenOrOtherBundle()
	{
		// A bundle holding only a newline has no names, so FromBytes yields no bundle. Item 9's
		// bundle lists only bad_7, and item 7 has no file at all.
		this.Write("bundles/bad_3_2.unity3d", "\n");
		this.Write("bundles/bad_9_2.unity3d", "bad_7\n");
		ModelDownloadManager manager = this.Init("bad");
		Assert.False(this.Download(manager, 7));
		Assert.False(this.Download(manager, 3));
		Assert.False(this.Download(manager, 9));
		Assert.False(manager.LoadModel(9).is3DModel);
	}

	[Fact]
	public void Init_FindsABundleDownloadedBeforeInTheCache()
	{
		this.Write("bundles/cache_7_2.unity3d", "cache_7\n");
		ModelDownloadManager first = this.Init("cache");
		Assert.True(this.Download(first, 7));
		UnityEngine.Object.Destroy(first.gameObject);
		// With the bundle files gone, only the process-wide Caching entry, keyed by URL and
		// version, can supply item 7.
		Directory.Delete(Path.Combine(this.folder, "bundles"), true);
		Assert.True(this.Init("cache").Has3DModel(7));
	}
}
