// Stand-in for the Unity engine (not Unity's code): objects, components, transforms and
// coroutines, with the scene itself kept by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string object_name = "";
		internal bool destroyed;

		public virtual string name { get { return object_name; } set { object_name = value; } }

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b) {
			bool a_null = (object)a == null || a.destroyed;
			bool b_null = (object)b == null || b.destroyed;
			if (a_null || b_null) return a_null && b_null;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object obj) { if (obj) Engine.Destroy(obj); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Engine.Clone(go);
			copy.name = go.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? copy : (Object)copy.GetComponent(original.GetType());
		}

		public static T FindObjectOfType<T>() where T : Object {
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object {
			return Engine.SceneComponents().OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object {
		/// <summary>
		/// Any string is accepted here, unlike Unity, where setting a tag that is not defined in
		/// the project's tag list throws.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		internal readonly List<Component> components = new List<Component>();
		internal bool in_scene;

		public GameObject() : this("New Game Object") {}

		/// <summary>A new object belongs to the scene unless Engine.MakePrefab takes it out.</summary>
		public GameObject(string name) {
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			Engine.AddToScene(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Honours [RequireComponent]; public fields of [Serializable] plain classes start
		/// as new instances, as Unity's serializer leaves them.</summary>
		public Component AddComponent(Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach (Type needed in new[] { req.m_Type0, req.m_Type1 }) {
					if (needed != null && GetComponent(needed) == null) AddComponent(needed);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				Type ft = f.FieldType;
				if (f.GetValue(c) == null && ft.IsClass && ft.IsSerializable && ft != typeof(string) && !ft.IsArray
					&& !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null) {
					f.SetValue(c, Activator.CreateInstance(ft));
				}
			}
			Attach(c);
			return c;
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			Engine.ComponentAdded(c);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
		}

		/// <summary>Matches the class or any of its base classes by name.</summary>
		public Component GetComponent(string type) {
			return components.FirstOrDefault(c => {
				if (c.destroyed) return false;
				for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return true;
				return false;
			});
		}

		/// <summary>This object and all its descendants.</summary>
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }

		public Component[] GetComponentsInChildren(Type type) {
			List<Component> found = new List<Component>();
			foreach (GameObject go in transform.SelfAndDescendants()) {
				found.AddRange(go.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
			}
			return found.ToArray();
		}

		/// <summary>
		/// Only an exact whole-name match is found here, unlike Unity, whose GameObject.Find also
		/// takes a hierarchy path with slashes.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.SceneObjects().FirstOrDefault(g => g.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.SceneObjects().FirstOrDefault(g => g.tag == tag);
		}
	}

	public class Component : Object {
		GameObject game_object;
		public GameObject gameObject { get { return game_object; } internal set { game_object = value; } }
		public Transform transform { get { return game_object.transform; } }
		public string tag { get { return game_object.tag; } }
		public override string name { get { return game_object.name; } set { game_object.name = value; } }
		public T GetComponent<T>() { return game_object.GetComponent<T>(); }
		public Component GetComponent(Type type) { return game_object.GetComponent(type); }
		public Component GetComponent(string type) { return game_object.GetComponent(type); }
		public T[] GetComponentsInChildren<T>() { return game_object.GetComponentsInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return game_object.GetComponentsInChildren(type); }
	}

	public class Transform : Component {
		Transform parent_transform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get { return parent_transform; }
			set {
				Vector3 world_position = position;
				Quaternion world_rotation = rotation;
				Vector3 world_scale = lossyScale;
				if (parent_transform != null) parent_transform.children.Remove(this);
				parent_transform = value;
				if (value != null) value.children.Add(this);
				position = world_position;
				rotation = world_rotation;
				Vector3 p = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(world_scale.x / p.x, world_scale.y / p.y, world_scale.z / p.z);
			}
		}

		public Vector3 position {
			get {
				if (parent_transform == null) return localPosition;
				return parent_transform.position + parent_transform.rotation * Vector3.Scale(parent_transform.lossyScale, localPosition);
			}
			set {
				if (parent_transform == null) { localPosition = value; return; }
				Vector3 p = Quaternion.Inverse(parent_transform.rotation) * (value - parent_transform.position);
				Vector3 s = parent_transform.lossyScale;
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		public Quaternion rotation {
			get { return parent_transform == null ? localRotation : parent_transform.rotation * localRotation; }
			set { localRotation = parent_transform == null ? value : Quaternion.Inverse(parent_transform.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return parent_transform == null ? localScale : Vector3.Scale(parent_transform.lossyScale, localScale); }
		}

		internal void SetParentOnly(Transform p) { parent_transform = p; }

		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }

		internal IEnumerable<GameObject> SelfAndDescendants() {
			yield return gameObject;
			foreach (Transform child in children.ToList())
				foreach (GameObject go in child.SelfAndDescendants()) yield return go;
		}
	}

	public class Behaviour : Component {}

	public class YieldInstruction {}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal double resume_at;
		internal long resume_frame;
		internal Coroutine waiting_for;
		internal bool done;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
	}

	public class MonoBehaviour : Behaviour {
		/// <summary>Runs the body at once to its first yield; the rest follows in the frame loop.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(this, routine);
			Engine.Advance(c);
			return c;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute {
		/// <summary>
		/// Only two required types fit here, unlike Unity's attribute, which also takes a third.
		/// </summary>
		public Type m_Type0, m_Type1;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}
