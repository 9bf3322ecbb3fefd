/*
 * Keeps one manager per tag, each on its own GameObject that survives scene loads. Init sets the
 * paths and version, loads the shell prefab and starts InitModel, which fills models from local
 * Resources or from already cached bundles for each listed id. DownloadModel fetches a missing
 * bundle through the Download coroutine, stores its GameObject and reports success to the
 * callback. LoadModel then builds a ModelResult: a shell-wrapped copy of the 3D model when one is
 * held, else a Spine animation or a default 2D figure. A per-item version saved through
 * PlayerUtils picks the cached bundle and can be raised after a failed load.
 */
using GMGSDK;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ModelDownloadManager : MonoBehaviour
{
	/// <summary>
	/// GetInstance drops an entry here once its Unity object has been destroyed, then makes a fresh
	/// manager for that tag.
	/// </summary>
	private static Dictionary<string, ModelDownloadManager> managers;

	/// <summary>
	/// Init adds a trailing slash to this path, the local model path and the Spine path; the prefab
	/// and default model paths are used as given.
	/// </summary>
	private string _SERVER_URL = "";

	private string _TAG = "";

	private string _LOCAL_MODEL_PATH = "";

	private string _PREFAB_PATH = "";

	private string _DEFAULT_MODEL_PATH = "";

	private string _SPINE_ASSET_PATH = "";

	/// <summary>
	/// Only part of the download file name, not the cache version; the cache version comes from
	/// GetModelVersion for each item.
	/// </summary>
	private int _VERSION = 1;

	/// <summary>
	/// One slot for all downloads: each DownloadModel call replaces it, so every download that
	/// finishes calls the latest callback.
	/// </summary>
	private CallBack_Void_B OnDownResult;

	private List<int> modelIds = new List<int>();

	private GameObject prefabInstance = null;

	/// <summary>
	/// An entry can hold null when LoadAsset finds nothing; Has3DModel treats that the same as a
	/// missing entry.
	/// </summary>
	private Dictionary<int, GameObject> models = new Dictionary<int, GameObject>();

	/// <summary>
	/// Null results are cached too, so a missing Spine asset is looked up in Resources only once
	/// per item.
	/// </summary>
	private Dictionary<int, SkeletonDataAsset> spineAssets = new Dictionary<int, SkeletonDataAsset>();

	private WWW downLink;

	static ModelDownloadManager()
	{
		ModelDownloadManager.managers = new Dictionary<string, ModelDownloadManager>();
	}

	public ModelDownloadManager()
	{
	}

	public void CancelDownload()
	{
		try
		{
			// Download is started by name, so stopping it by name stops every running download.
			base.StopCoroutine("Download");
			if (this.downLink != null)
			{
				this.downLink.Dispose();
			}
			this.downLink = null;
		}
		catch
		{
		}
	}

	/// <summary>
	/// Stores the loaded model and unloads the bundle, then always reports through OnDownResult and
	/// disposes the request, whatever the outcome.
	/// </summary>
	private IEnumerator Download(int itemId)
	{
		// Read before the request so a failed load raises the version one above the version
		// actually used.
		int version = this.GetModelVersion(itemId);
		WWW www = WWW.LoadFromCacheOrDownload(this.GetDownloadUrl(itemId), version);
		this.downLink = www;
		yield return www;
		try
		{
			if (www != null && string.IsNullOrEmpty(www.error))
			{
				this.models[itemId] = www.assetBundle.LoadAsset(this.GetModelName(itemId), typeof(GameObject)) as GameObject;
				// Unload(false) frees the bundle but keeps the GameObject just loaded, so the
				// entry in models stays usable.
				www.assetBundle.Unload(false);
				Resources.UnloadUnusedAssets();
			}
		}
		catch
		{
			// An exception while loading is ignored; only when there is a connection is the stored
			// version raised, so that the next download skips the bad cached bundle.
			if (PaymentManager.instance.paymentSdk.isHaveInternet)
			{
				this.SetModelVersion(itemId, version + 1);
			}
		}
		finally
		{
			if (this.OnDownResult != null)
			{
				// Has3DModel gives false here for a network error, an exception or a missing asset
				// alike.
				this.OnDownResult(this.Has3DModel(itemId));
			}
			www.Dispose();
			this.downLink = null;
		}
	}

	/// <summary>
	/// Example: tag "hero", item 7 and _VERSION 2 give "hero_7_2", so GetDownloadUrl yields the
	/// server path plus "hero_7_2.unity3d".
	/// </summary>
	public string GetDownloadModelName(int itemId)
	{
		return string.Concat(this._TAG, "_", itemId, "_", this._VERSION);
	}

	public string GetDownloadUrl(int itemId)
	{
		return string.Concat(this._SERVER_URL, this.GetDownloadModelName(itemId), ".unity3d");
	}

	public static ModelDownloadManager GetInstance(string tag)
	{
		ModelDownloadManager modelDownloadManager = null;
		if (ModelDownloadManager.managers.ContainsKey(tag))
		{
			modelDownloadManager = ModelDownloadManager.managers[tag];
			// Unity's == reports a destroyed component as null, so a manager lost with its
			// GameObject gets replaced.
			if (modelDownloadManager == null)
			{
				ModelDownloadManager.managers.Remove(tag);
			}
			else
			{
				return modelDownloadManager;
			}
		}
		GameObject managerObject = new GameObject();
		modelDownloadManager = managerObject.AddComponent<ModelDownloadManager>();
		managerObject.name = string.Concat("ModelDownloadManager_", tag);
		// Keeps the manager and its running coroutines alive across scene changes.
		UnityEngine.Object.DontDestroyOnLoad(managerObject);
		modelDownloadManager._TAG = tag;
		ModelDownloadManager.managers[tag] = modelDownloadManager;
		return modelDownloadManager;
	}

	/// <summary>
	/// The asset name inside the bundle, without _VERSION: "hero_7" for tag "hero" and item 7.
	/// </summary>
	public string GetModelName(int itemId)
	{
		return string.Concat(this._TAG, "_", itemId);
	}

	private int GetModelVersion(int itemId)
	{
		// Items never saved before start at version 1.
		return PlayerUtils.GetInt(string.Concat("model_version___", itemId), 1);
	}

	public bool Has3DModel(int itemId)
	{
		if (!this.models.ContainsKey(itemId))
		{
			return false;
		}
		return this.models[itemId] != null;
	}

	/// <summary>
	/// A local Resources model wins; otherwise only a bundle version already in the cache is
	/// loaded, so this never goes to the network.
	/// </summary>
	private IEnumerator InitModel()
	{
		foreach (int itemId in this.modelIds)
		{
			GameObject model = Resources.Load(string.Concat(this._LOCAL_MODEL_PATH, this._TAG, "_", itemId), typeof(GameObject)) as GameObject;
			if (model != null)
			{
				this.models[itemId] = model;
			}
			else
			{
				string url = this.GetDownloadUrl(itemId);
				int modelVersion = this.GetModelVersion(itemId);
				if (Caching.IsVersionCached(url, modelVersion))
				{
					WWW www = WWW.LoadFromCacheOrDownload(url, modelVersion);
					yield return www;
					if (string.IsNullOrEmpty(www.error))
					{
						this.models[itemId] = www.assetBundle.LoadAsset(this.GetModelName(itemId), typeof(GameObject)) as GameObject;
						www.assetBundle.Unload(false);
					}
					www.Dispose();
				}
			}
		}
		// Models fill in over later frames, so Has3DModel can be false for a listed id right after
		// Init.
		yield return 1;
	}

	public ModelResult LoadModel(int itemId)
	{
		return this.LoadModel(itemId, null, null);
	}

	public ModelResult LoadModel(int itemId, Dictionary<string, object> messages)
	{
		return this.LoadModel(itemId, null, messages);
	}

	public ModelResult LoadModel(int itemId, SkeletonAnimation anim)
	{
		return this.LoadModel(itemId, anim, null);
	}

	/// <summary>
	/// Checks for a 3D model first, then a Spine asset when anim is given, and falls back to the
	/// default 2D model.
	/// </summary>
	public ModelResult LoadModel(int itemId, SkeletonAnimation anim, Dictionary<string, object> messages)
	{
		ModelResult modelResult = new ModelResult();
		if (this.Has3DModel(itemId))
		{
			modelResult.is3DModel = true;
			modelResult.isSpineAni = false;
			// Each call makes a new shell and a new model copy; the caller owns and must destroy
			// them.
			GameObject shell = UnityEngine.Object.Instantiate<GameObject>(this.prefabInstance);
			GameObject model = UnityEngine.Object.Instantiate<GameObject>(this.models[itemId]);
			model.transform.parent = shell.transform;
			model.name = string.Concat(this._TAG, "Model");
			// Places the model at the shell's local origin.
			model.transform.localPosition = Vector3.zero * 0.8f;
			modelResult.prefab = shell;
			// Each key is sent to the shell as a method name; a null value calls the method with
			// no argument, and missing receivers are ignored.
			if (messages != null)
			{
				foreach (KeyValuePair<string, object> message in messages)
				{
					if (message.Value != null)
					{
						shell.SendMessage(message.Key, message.Value, SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						shell.SendMessage(message.Key, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
		else
		{
			modelResult.is3DModel = false;
			GameObject figure = null;
			if (anim != null)
			{
				// Only the first call for an item touches Resources; later calls reuse the cached
				// result, null included.
				if (!this.spineAssets.ContainsKey(itemId))
				{
					SkeletonDataAsset skeletonDataAsset = Resources.Load(string.Concat(this._SPINE_ASSET_PATH, this._TAG, "_", itemId, "_SkeletonData")) as SkeletonDataAsset;
					this.spineAssets[itemId] = skeletonDataAsset;
				}
				if (this.spineAssets.ContainsKey(itemId) && this.spineAssets[itemId] != null)
				{
					modelResult.isSpineAni = true;
					anim.skeletonDataAsset = this.spineAssets[itemId];
					// The caller's SkeletonAnimation is reused, not copied, and reset after its
					// data asset is swapped.
					anim.Reset();
					figure = anim.gameObject;
				}
			}
			// Reached with no anim, or when no Spine asset exists for the item.
			if (figure == null)
			{
				modelResult.isSpineAni = false;
				figure = UnityEngine.Object.Instantiate<GameObject>(Resources.Load(this._DEFAULT_MODEL_PATH, typeof(GameObject)) as GameObject);
			}
			modelResult.default2DModel = figure;
		}
		return modelResult;
	}

	/// <summary>
	/// Call once after GetInstance and before LoadModel, since LoadModel needs the shell prefab
	/// loaded here.
	/// </summary>
	public void Init(string serverUrl, string localModelPath, string prefabPath, string defaultModelPath, string spineAssetPath, int version, List<int> modelIds)
	{
		this._SERVER_URL = serverUrl;
		this._LOCAL_MODEL_PATH = localModelPath;
		this._PREFAB_PATH = prefabPath;
		this._DEFAULT_MODEL_PATH = defaultModelPath;
		this._SPINE_ASSET_PATH = spineAssetPath;
		this._VERSION = version;
		// Example: "Models" becomes "Models/", so concatenation gives "Models/hero_7".
		if (!this._LOCAL_MODEL_PATH.EndsWith("/"))
		{
			this._LOCAL_MODEL_PATH = string.Concat(this._LOCAL_MODEL_PATH, "/");
		}
		if (!this._SERVER_URL.EndsWith("/"))
		{
			this._SERVER_URL = string.Concat(this._SERVER_URL, "/");
		}
		if (!this._SPINE_ASSET_PATH.EndsWith("/"))
		{
			this._SPINE_ASSET_PATH = string.Concat(this._SPINE_ASSET_PATH, "/");
		}
		this.prefabInstance = Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
		if (this.prefabInstance == null)
		{
			Log.e(string.Concat(this._TAG, " 下载管理的外壳预支体加载失败，请检查你的代码或者资源是否正常"));
		}
		this.modelIds.Clear();
		// The ids are copied, and a second Init replaces the earlier list.
		this.modelIds.AddRange(modelIds);
		base.StartCoroutine(this.InitModel());
	}

	private void SetModelVersion(int itemId, int version)
	{
		PlayerUtils.Save(string.Concat("model_version___", itemId), version);
	}

	public WWW DownloadModel(int itemId, CallBack_Void_B downResult)
	{
		this.OnDownResult = downResult;
		// Started by name so CancelDownload can stop it with StopCoroutine("Download").
		base.StartCoroutine("Download", itemId);
		// The coroutine's first step, which runs before StartCoroutine returns, assigns downLink.
		return this.downLink;
	}
}
