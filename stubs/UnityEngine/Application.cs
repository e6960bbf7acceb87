// Stand-in for the Unity engine (the host, not rebuilt): application, saved preferences, log,
// resources, sprites, text, sound and animation. Called members only; the sound source writes a line
// naming the clip it plays, in place of the speaker.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName;

		public static void LoadLevel(string name) { loadedLevelName = name; }
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return values.GetValueOrDefault(key) is int value ? value : 0; }

		public static string GetString(string key) { return values.GetValueOrDefault(key) as string ?? ""; }

		public static void SetInt(string key, int value) { values[key] = value; }

		public static void SetString(string key, string value) { values[key] = value; }

		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Resources {
		// A sprite named after the file when Resources/<path>.png lies beside the assemblies.
		public static Object Load(string path, Type systemTypeInstance) {
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Sprite { name = Path.GetFileName(path) } : null;
		}
	}

	public class Sprite : Object {}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class AudioClip : Object {}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float pitch = 1;

		public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip.name); }

		public void PlayDelayed(float delay) { Debug.Log("sound: " + clip.name + (loop ? ", looped," : "") + " after " + delay + " s"); }

		public void Stop() { Debug.Log("sound stops: " + clip?.name); }
	}

	public class Animation : Component {
		public string playing;

		public void Play(string animation) { playing = animation; }

		public void Stop() { playing = null; }
	}
}
