// Stand-in for the Unity engine (not Unity's code): the scene, the frame loop in game time, the
// mouse and level loading. The host registers a builder for each level and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		/// <summary>Game seconds a frame.</summary>
		public const float FrameSeconds = 0.02f;
		internal static double time;
		internal static long frame;
		internal static bool pressed_this_frame;
		internal static Vector3 mouse_position;
		internal static string pending_level;

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly HashSet<Component> started = new HashSet<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> to_destroy = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static Vector3? press_at, move_to;
		static bool release_pending, held;
		static GameObject mouse_target;

		public static string SceneName { get; private set; }
		/// <summary>What the scripts threw: Unity logs an exception and goes on with the frame.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static Action<string> UrlOpened = url => Console.WriteLine("Opening " + url);
		/// <summary>Nothing waits: no coroutine runs, no level is pending and every component has
		/// started.</summary>
		public static bool Quiet {
			get { return coroutines.Count == 0 && pending_level == null && SceneComponents().All(c => started.Contains(c)); }
		}

		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		/// <summary>Clears the scene and the clock, as at program start.</summary>
		public static void Reset() {
			ClearScene();
			time = 0; frame = 0; pending_level = null; SceneName = null;
			Errors.Clear();
		}

		/// <summary>Destroys the scene and builds the named one now; a level without a builder
		/// stays empty.</summary>
		public static void LoadLevel(string name) {
			ClearScene();
			SceneName = name;
			Action build;
			if (builders.TryGetValue(name, out build)) build();
			else Console.WriteLine("Level " + name + " is not part of this game: the scene is empty.");
		}

		static void ClearScene() {
			foreach (GameObject go in objects) go.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear(); components.Clear(); started.Clear(); coroutines.Clear(); to_destroy.Clear();
			press_at = move_to = null; release_pending = held = false; mouse_target = null;
		}

		/// <summary>Takes a built object and its children out of the scene: a prefab gets no
		/// Start or Update and is not found, but can be instantiated.</summary>
		public static void MakePrefab(GameObject go) {
			foreach (GameObject g in go.transform.SelfAndDescendants()) { g.in_scene = false; objects.Remove(g); }
		}

		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && g.in_scene).ToList(); }

		internal static IEnumerable<Component> SceneComponents() {
			return components.Where(c => !c.destroyed && c.gameObject.in_scene && !c.gameObject.destroyed).ToList();
		}

		internal static void AddToScene(GameObject go) { go.in_scene = true; objects.Add(go); }
		internal static void ComponentAdded(Component c) { components.Add(c); }
		internal static void Destroy(Object obj) { to_destroy.Add(obj); }
		internal static void OpenURL(string url) { UrlOpened(url); }

		/// <summary>A mouse press at a screen point, delivered in the next frame.</summary>
		public static void Press(Vector3 screen_point) { press_at = screen_point; }
		/// <summary>The held mouse moves to a screen point in the next frame.</summary>
		public static void Move(Vector3 screen_point) { move_to = screen_point; }
		public static void Release() { release_pending = true; }

		public static void Run(float seconds) {
			double end = time + seconds - 1e-6;
			do Step(); while (time < end);
		}

		/// <summary>One frame: Start of new components, mouse messages, Update, coroutines, then
		/// the destroys and the level load of the frame.</summary>
		public static void Step() {
			frame++;
			time += FrameSeconds;
			pressed_this_frame = false;
			for (List<Component> fresh; (fresh = SceneComponents().Where(c => !started.Contains(c)).ToList()).Count > 0; ) {
				foreach (Component c in fresh) {
					if (c.destroyed || !started.Add(c)) continue;
					Send(c, "Start");
				}
			}
			if (press_at.HasValue) {
				mouse_position = press_at.Value;
				press_at = null;
				pressed_this_frame = held = true;
				mouse_target = HitTest(mouse_position);
				SendToObject(mouse_target, "OnMouseDown");
			} else if (held) {
				if (move_to.HasValue) { mouse_position = move_to.Value; move_to = null; }
				SendToObject(mouse_target, "OnMouseDrag");
				if (release_pending) {
					release_pending = held = false;
					SendToObject(mouse_target, "OnMouseUp");
					mouse_target = null;
				}
			}
			foreach (Component c in SceneComponents()) if (started.Contains(c)) Send(c, "Update");
			foreach (Coroutine co in coroutines.ToList()) {
				if (co.owner.destroyed || co.owner.gameObject.destroyed) { coroutines.Remove(co); continue; }
				if (co.waiting_for != null ? co.waiting_for.done : (frame >= co.resume_frame && time >= co.resume_at - 1e-6)) Advance(co);
			}
			foreach (Object obj in to_destroy.ToList()) Remove(obj);
			to_destroy.Clear();
			if (pending_level != null) {
				string level = pending_level;
				pending_level = null;
				LoadLevel(level);
			}
		}

		/// <summary>The nearest object whose collider holds the point, skipping layer 2.</summary>
		static GameObject HitTest(Vector3 screen_point) {
			Vector3 p = Camera.main.ScreenToWorldPoint(screen_point);
			return SceneComponents().OfType<Collider2D>()
				.Where(c => c.gameObject.layer != 2 && c.bounds.Contains(p))
				.Select((c, i) => (c, i)).OrderBy(t => t.c.transform.position.z).ThenByDescending(t => t.i)
				.Select(t => t.c.gameObject).FirstOrDefault();
		}

		static void SendToObject(GameObject go, string message) {
			if (go == null) return;
			foreach (Component c in go.components.ToList()) Send(c, message);
		}

		/// <summary>Calls the message found by name on the class or its bases, any access, the
		/// most derived one winning.</summary>
		static void Send(Component c, string message) {
			if (!(c is MonoBehaviour)) return;
			MethodInfo m;
			Type type = c.GetType();
			if (!messages.TryGetValue((type, message), out m)) {
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				messages[(type, message)] = m;
			}
			if (m == null) return;
			try { m.Invoke(c, null); }
			catch (TargetInvocationException e) { Fail(e.InnerException); }
		}

		static void Fail(Exception e) {
			Errors.Add(e);
			Debug.LogError(e);
		}

		/// <summary>Runs a coroutine to its next yield and sets what it waits for.</summary>
		internal static void Advance(Coroutine co) {
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Fail(e); more = false; }
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			object current = co.routine.Current;
			WaitForSeconds wait = current as WaitForSeconds;
			co.waiting_for = current as Coroutine;
			co.resume_frame = frame + 1;
			co.resume_at = wait != null ? time + wait.seconds : 0;
			if (!coroutines.Contains(co)) coroutines.Add(co);
		}

		static void Remove(Object obj) {
			GameObject go = obj as GameObject;
			if (go == null) {
				Component c = (Component)obj;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (GameObject g in go.transform.SelfAndDescendants().ToList()) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}

		/// <summary>Copies a tree with its components and their field values; references into the
		/// tree point at the copies.</summary>
		internal static GameObject Clone(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneObjects(original, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList()) {
				if (!(pair.Key is Component) || pair.Key is Transform) continue;
				for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType) {
					bool engine_type = t.Namespace == "UnityEngine";
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (!engine_type && !f.IsPublic) continue;
						object value = f.GetValue(pair.Key);
						if (value is IList && engine_type) continue;
						Object mapped;
						if (value is Object && map.TryGetValue((Object)value, out mapped)) value = mapped;
						else if (value is Material) value = new Material { color = ((Material)value).color };
						f.SetValue(pair.Value, value);
					}
				}
			}
			return copy;
		}

		static GameObject CloneObjects(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer };
			Transform t = copy.transform, o = original.transform;
			if (parent != null) parent.children.Add(t);
			t.SetParentOnly(parent);
			t.localPosition = o.localPosition; t.localRotation = o.localRotation; t.localScale = o.localScale;
			map[original] = copy;
			map[o] = t;
			foreach (Component c in original.components) {
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in o.children) CloneObjects(child.gameObject, t, map);
			return copy;
		}
	}
}
