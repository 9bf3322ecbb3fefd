// Stand-in for the Unity engine (UnityEngine), which can't be had here: only the members the game's
// scripts call, doing the engine's part plainly. There is no scene, and the host drives the frames;
// assets are blank placeholder files under Resources/ of the current directory, and a bundle is a
// text file that lists its asset names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object x, Object y)
		{
			if (Object.IsNull(x) || Object.IsNull(y))
			{
				return Object.IsNull(x) && Object.IsNull(y);
			}
			return object.ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public override bool Equals(object other)
		{
			return this == other as Object;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		private static bool IsNull(Object obj)
		{
			return object.ReferenceEquals(obj, null) || obj.destroyed;
		}

		internal virtual Object Copy()
		{
			return (Object)base.MemberwiseClone();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			Object copy = original.Copy();
			copy.name = string.Concat(original.name, "(Clone)");
			return (T)copy;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// There are no scenes to load here, so every object already outlives them.
		}

		public static void Destroy(Object obj)
		{
			obj.destroyed = true;
			if (obj is GameObject gameObject)
			{
				foreach (Component component in gameObject.components)
				{
					component.destroyed = true;
				}
			}
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public Transform transform;

		public GameObject()
		{
			this.name = "New Game Object";
			this.transform = this.AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			return component;
		}

		internal override Object Copy()
		{
			GameObject copy = (GameObject)base.Copy();
			copy.components = new List<Component>();
			foreach (Component component in this.components)
			{
				Component componentCopy = (Component)component.Copy();
				componentCopy.gameObject = copy;
				copy.components.Add(componentCopy);
			}
			copy.transform = copy.components.OfType<Transform>().First();
			return copy;
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			this.Send(methodName, new object[] { value }, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			this.Send(methodName, new object[0], options);
		}

		private void Send(string methodName, object[] args, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component component in this.components.ToList())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (method != null)
				{
					method.Invoke(component, args.Take(method.GetParameters().Length).ToArray());
					received = true;
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError(string.Concat("SendMessage ", methodName, " has no receiver!"));
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name
		{
			get
			{
				return this.gameObject.name;
			}
			set
			{
				this.gameObject.name = value;
			}
		}

		public Transform transform
		{
			get
			{
				return this.gameObject.transform;
			}
		}
	}

	public class Transform : Component
	{
		private Transform parentTransform;

		private List<Transform> children = new List<Transform>();

		public Vector3 localPosition;

		public Transform parent
		{
			get
			{
				return this.parentTransform;
			}
			set
			{
				if (this.parentTransform != null)
				{
					this.parentTransform.children.Remove(this);
				}
				this.parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
				}
			}
		}

		public Transform GetChild(int index)
		{
			return this.children[index];
		}

		internal override Object Copy()
		{
			Transform copy = (Transform)base.Copy();
			copy.children = new List<Transform>();
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		// Routines waiting for a later frame, each with its behaviour and the name it was started by.
		private static List<(MonoBehaviour owner, string name, IEnumerator routine)> waiting = new List<(MonoBehaviour owner, string name, IEnumerator routine)>();

		public void StartCoroutine(IEnumerator routine)
		{
			this.Begin(null, routine);
		}

		public void StartCoroutine(string methodName, object value)
		{
			MethodInfo method = this.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			this.Begin(methodName, (IEnumerator)method.Invoke(this, new object[] { value }));
		}

		private void Begin(string name, IEnumerator routine)
		{
			// As in the engine, the routine runs to its first yield now, and goes on from RunFrames.
			if (routine.MoveNext())
			{
				MonoBehaviour.waiting.Add((this, name, routine));
			}
		}

		public void StopCoroutine(string methodName)
		{
			// Only routines started by name can be stopped by name.
			MonoBehaviour.waiting.RemoveAll(w => object.ReferenceEquals(w.owner, this) && w.name == methodName);
		}

		/// <summary>
		/// The engine's frame loop, which the host drives: each frame resumes every waiting routine
		/// once, since all they wait on is done when made, until none waits.
		/// </summary>
		public static void RunFrames()
		{
			while (MonoBehaviour.waiting.Count > 0)
			{
				foreach ((MonoBehaviour owner, string name, IEnumerator routine) entry in MonoBehaviour.waiting.ToList())
				{
					if (MonoBehaviour.waiting.Remove(entry) && entry.routine.MoveNext())
					{
						MonoBehaviour.waiting.Add(entry);
					}
				}
			}
		}
	}

	public struct Vector3
	{
		public float x;

		public float y;

		public float z;

		public static Vector3 zero
		{
			get
			{
				return new Vector3();
			}
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3 { x = a.x * d, y = a.y * d, z = a.z * d };
		}
	}

	public static class Resources
	{
		private static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Resources.Load(path, typeof(Object));
		}

		/// <summary>
		/// Loads Resources/&lt;path&gt;.&lt;TypeName&gt;: the file's extension names the asset's type.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string folder = Path.Combine(Directory.GetCurrentDirectory(), "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, string.Concat(Path.GetFileName(path), ".*")).FirstOrDefault() : null;
			if (file == null)
			{
				return null;
			}
			Object asset;
			if (!Resources.loaded.TryGetValue(file, out asset))
			{
				Type type = typeof(Object).Assembly.GetTypes().First(t => t.Name == Path.GetExtension(file).Substring(1));
				asset = (Object)Activator.CreateInstance(type);
				asset.name = Path.GetFileName(path);
				Resources.loaded[file] = asset;
			}
			return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
		}

		public static void UnloadUnusedAssets()
		{
			// Assets are freed by the garbage collector once nothing holds them.
		}
	}

	public static class Caching
	{
		internal static Dictionary<(string, int), byte[]> bundles = new Dictionary<(string, int), byte[]>();

		public static bool IsVersionCached(string url, int version)
		{
			return Caching.bundles.ContainsKey((url, version));
		}
	}

	public class WWW : IDisposable
	{
		public string error;

		public AssetBundle assetBundle;

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW www = new WWW();
			byte[] bytes;
			if (!Caching.bundles.TryGetValue((url, version), out bytes))
			{
				try
				{
					Uri uri = new Uri(url);
					if (uri.IsFile)
					{
						bytes = File.ReadAllBytes(uri.LocalPath);
					}
					else
					{
						using (HttpClient client = new HttpClient())
						{
							bytes = client.GetByteArrayAsync(uri).GetAwaiter().GetResult();
						}
					}
				}
				catch (Exception e)
				{
					www.error = e.Message;
					return www;
				}
				Caching.bundles[(url, version)] = bytes;
			}
			www.assetBundle = AssetBundle.FromBytes(bytes);
			return www;
		}

		public void Dispose()
		{
			this.assetBundle = null;
		}
	}

	public class AssetBundle : Object
	{
		private string[] assetNames;

		public void Unload(bool unloadAllLoadedObjects)
		{
			// Only Unload(false) is called: the assets loaded from the bundle stay, and the bundle goes.
			this.destroyed = true;
		}

		internal static AssetBundle FromBytes(byte[] bytes)
		{
			string[] names = Encoding.UTF8.GetString(bytes).Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
			return names.Length == 0 ? null : new AssetBundle { assetNames = names };
		}

		public Object LoadAsset(string name, Type type)
		{
			if (!this.assetNames.Contains(name))
			{
				return null;
			}
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = name;
			return asset;
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return PlayerPrefs.ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.ints[key] = value;
		}

		public static void Save()
		{
			// Kept in memory for this process: there is nothing to write.
		}
	}

	public static class Debug
	{
		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
