// Stand-in for Unity's static services: Time, Input, Screen, SystemInfo, Application, PlayerPrefs, Physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { C, R, Escape }

	// set by the player loop from the typed commands
	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetMouseButton(int button) { return held.Contains("Mouse" + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("Mouse" + button); }
		/// <summary>
		/// Returns only -1, 0 or 1 at once, unlike Unity, which smooths keyboard axes. Any name but
		/// Horizontal reads the vertical keys, where Unity throws for an axis that is not set up.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			string[] keys = axisName == "Horizontal" ? new[] { "D", "Right", "A", "Left" } : new[] { "W", "Up", "S", "Down" };
			return (held.Contains(keys[0]) || held.Contains(keys[1]) ? 1 : 0) - (held.Contains(keys[2]) || held.Contains(keys[3]) ? 1 : 0);
		}
	}

	public static class Screen
	{
		public static int width = 1136, height = 640;
		public static bool showCursor = true, lockCursor;
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		// Desktop unless the game is started with --handheld
		public static DeviceType deviceType = Environment.GetCommandLineArgs().Contains("--handheld") ? DeviceType.Handheld : DeviceType.Desktop;
	}

	public static class Application
	{
		// the scenes of the build, by index: a name and what builds it
		public static KeyValuePair<string, Action>[] levels = new KeyValuePair<string, Action>[0];
		internal static int pending = -1;
		public static int loadedLevel;
		public static string loadedLevelName { get { return levels[loadedLevel].Key; } }
		public static int targetFrameRate;
		// the level is loaded at the end of the frame
		public static void LoadLevel(int index) { pending = index; }
		public static void LoadLevel(string name) { pending = Array.FindIndex(levels, l => l.Key == name); }
	}

	// kept in a file in the working directory
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> ints;
		static Dictionary<string, float> floats;

		static void Load()
		{
			if (ints != null)
				return;
			ints = new Dictionary<string, int>();
			floats = new Dictionary<string, float>();
			if (File.Exists(file))
				foreach (string[] line in File.ReadAllLines(file).Select(l => l.Split('\t')))
				{
					if (line[0] == "int")
						ints[line[1]] = int.Parse(line[2]);
					else
						floats[line[1]] = float.Parse(line[2], System.Globalization.CultureInfo.InvariantCulture);
				}
		}
		static void Save()
		{
			File.WriteAllLines(file, ints.Select(p => "int\t" + p.Key + "\t" + p.Value)
				.Concat(floats.Select(p => "float\t" + p.Key + "\t" + p.Value.ToString("R", System.Globalization.CultureInfo.InvariantCulture))));
		}
		public static int GetInt(string key) { Load(); int v; ints.TryGetValue(key, out v); return v; }
		public static float GetFloat(string key) { Load(); float v; floats.TryGetValue(key, out v); return v; }
		public static bool HasKey(string key) { Load(); return ints.ContainsKey(key) || floats.ContainsKey(key); }
		/// <summary>
		/// Every set rewrites the whole file at once, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt(string key, int value) { Load(); ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Load(); floats[key] = value; Save(); }
		public static void DeleteAll() { Load(); ints.Clear(); floats.Clear(); Save(); }
	}

	public static class Physics
	{
		// the first collider on the masked layers that the ray meets within distance
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			// Only sphere colliders are tested, unlike Unity, which hits every collider type.
			foreach (SphereCollider c in Player.Colliders().OfType<SphereCollider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Vector3 to = c.transform.position - ray.origin;
				float along = Vector3.Dot(to, ray.direction), off = (to - ray.direction * along).magnitude;
				if (off > c.radius)
					continue;
				float t = along - Mathf.Sqrt(c.radius * c.radius - off * off);
				if (t >= 0 && t <= best)
				{
					best = t;
					hitInfo.point = ray.origin + ray.direction * t;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider;
		}
	}
}
