// Stand-in for the rest of the Unity engine API the scripts call (application, resources,
// PlayerPrefs, random numbers, math, vectors, colours, screen, audio, colliders), which can't be
// had outside Unity. Audio clips are names only: no sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName = "";
		public static int targetFrameRate;

		/// <summary>The host builds the scene at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.quit = true; }
		public static void OpenURL(string url) { Engine.Log("OpenURL: " + url); }
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Kept in a JSON file the host names, written on every change.</summary>
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.json";
		static Dictionary<string, JsonElement> values;

		static Dictionary<string, JsonElement> Values()
		{
			if (values == null)
			{
				values = File.Exists(path)
					? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
					: new Dictionary<string, JsonElement>();
			}
			return values;
		}

		static void Set(string key, object value)
		{
			Values()[key] = JsonSerializer.SerializeToElement(value);
			File.WriteAllText(path, JsonSerializer.Serialize(values));
		}

		public static int GetInt(string key, int defaultValue)
		{
			JsonElement v;
			return Values().TryGetValue(key, out v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
		}
		public static string GetString(string key, string defaultValue)
		{
			JsonElement v;
			return Values().TryGetValue(key, out v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		/// <summary>Reads the file again at the next access (a new start).</summary>
		public static void Reload() { values = null; }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>The maximum is excluded.</summary>
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}

	public static class Mathf
	{
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static int Abs(int a) { return Math.Abs(a); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color green { get { return new Color(0, 1, 0); } }
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public enum TextAnchor { LowerCenter }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class BoxCollider : Behaviour { }
}
