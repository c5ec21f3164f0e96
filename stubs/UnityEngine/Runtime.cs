// Stand-in for the Unity engine's static services: Time, Application, Screen, PlayerPrefs (in memory),
// Resources (files under the output's Resources/ and the host's registered assets), Debug (the console),
// Input (keys the host pressed this frame) and Physics (no simulation: raycasts against box colliders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
		public static int frameCount;
	}

	public enum RuntimePlatform { Android, IPhonePlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName;
		/// <summary>
		/// This stub always reports Android, whatever the real platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// This stub always reports no internet connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }
		/// <summary>The scene is loaded at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static void LoadLevel(int index) { Engine.pending = index; }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	public static class Screen
	{
		public static int width = 480, height = 320, sleepTimeout;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		/// <summary>
		/// Save does nothing in this stub: prefs live only in memory and are lost when the process
		/// ends; Unity writes them to disk.
		/// </summary>
		public static void Save() { }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static Object Load(string path, Type type)
		{
			if (Engine.assets.TryGetValue(path, out Object found) && type.IsInstanceOfType(found)) return found;
			if (type == typeof(TextAsset))
				foreach (string ext in new[] { ".txt", ".xml" })
				{
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (File.Exists(file)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
				}
			return null;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
	}

	public enum KeyCode { None, Escape, Space }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		internal static readonly List<Tuple<Collider, Collider>> ignored = new List<Tuple<Collider, Collider>>();
		public static void IgnoreCollision(Collider a, Collider b) { ignored.Add(Tuple.Create(a, b)); }
		public static bool Ignores(Collider a, Collider b) { return ignored.Any(p => (p.Item1 == a && p.Item2 == b) || (p.Item1 == b && p.Item2 == a)); }

		/// <summary>True when the segment meets an active box collider on a layer of the mask.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			foreach (GameObject go in Engine.Scene())
				foreach (BoxCollider box in go.GetComponents(typeof(BoxCollider)))
				{
					if (!box.enabled || (layerMask & (1 << go.layer)) == 0) continue;
					Vector3 c = go.transform.position + box.center, s = go.transform.localScale;
					Vector3 half = new Vector3(box.size.x * s.x / 2, box.size.y * s.y / 2, box.size.z * s.z / 2);
					if (Hits(origin.x - c.x, direction.x, half.x, origin.y - c.y, direction.y, half.y, origin.z - c.z, direction.z, half.z, distance)) return true;
				}
			return false;
		}
		static bool Hits(float ox, float dx, float hx, float oy, float dy, float hy, float oz, float dz, float hz, float distance)
		{
			float len = (float)Math.Sqrt(dx * dx + dy * dy + dz * dz), near = 0, far = distance;
			if (len == 0) return false;
			float[] o = { ox, oy, oz }, d = { dx / len, dy / len, dz / len }, h = { hx, hy, hz };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-6f) { if (Math.Abs(o[i]) > h[i]) return false; continue; }
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far;
		}
	}
}
