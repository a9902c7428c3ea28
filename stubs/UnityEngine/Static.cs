// Stand-in for the Unity engine (not Unity's code): time, input, screen, log, levels and
// resources, all fed by Engine and the host.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Time {
		/// <summary>Game time at the start of this frame, advanced by the frame loop.</summary>
		public static float time { get { return (float)Engine.time; } }
	}

	public static class Input {
		/// <summary>"Fire1" is the left mouse button: true in the frame of a press.</summary>
		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && Engine.pressed_this_frame; }
		public static Vector3 mousePosition { get { return Engine.mouse_position; } }
	}

	public static class Cursor {
		public static bool visible = true;
	}

	public static class Screen {
		public static int width { get; set; } = 1600;
		public static int height { get; set; } = 900;
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("ERROR: " + message); }
	}

	public static class Application {
		/// <summary>At the end of the frame the scene is destroyed and the named one built.</summary>
		public static void LoadLevel(string name) { Engine.pending_level = name; }
		public static void OpenURL(string url) { Engine.OpenURL(url); }
	}

	/// <summary>Loads from the Resources folder beside the program: .xml as a TextAsset, .png as
	/// a Sprite of its pixel size at 100 pixels a unit.</summary>
	public static class Resources {
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) {
			string file = Path.Combine(Root, path);
			if (File.Exists(file + ".xml")) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".xml") };
			if (File.Exists(file + ".png")) return LoadSprite(file + ".png");
			return null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		public static T[] LoadAll<T>(string path) where T : Object {
			string folder = Path.Combine(Root, path);
			if (!Directory.Exists(folder)) return new T[0];
			return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f))) as T)
				.Where(o => o != null).ToArray();
		}

		static Sprite LoadSprite(string file) {
			byte[] png = File.ReadAllBytes(file);
			int width = (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
			int height = (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
			return new Sprite(Path.GetFileNameWithoutExtension(file), width / 100f, height / 100f);
		}
	}
}
