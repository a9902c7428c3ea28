// Stand-in for the Unity engine (not Unity's code): renderers, text, sound, colliders and the
// camera as plain data. Nothing is drawn or played; the host prints what they hold.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>An image of a size in world units.</summary>
	public class Sprite : Object {
		public readonly Vector2 size;
		public Sprite(string name, float width, float height) { this.name = name; size = new Vector2(width, height); }
	}

	public class TextAsset : Object {
		public string text;
	}

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class Material : Object {
		public Color color = Color.white;
		public void SetColor(string property, Color value) { if (property == "_Color") color = value; }
	}

	public class Renderer : Component {
		Material own_material;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		/// <summary>This renderer's own material, made on first use.</summary>
		public Material material {
			get { return own_material ?? (own_material = new Material()); }
			set { own_material = value; }
		}
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		/// <summary>The sprite's size times lossyScale, around the position.</summary>
		public override Bounds bounds {
			get {
				if (sprite == null) return base.bounds;
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(sprite.size.x * Math.Abs(s.x), sprite.size.y * Math.Abs(s.y), 0f));
			}
		}
	}

	public class MeshRenderer : Renderer {
		/// <summary>For a TextMesh: as wide as its longest line, as high as its lines.</summary>
		public override Bounds bounds {
			get {
				TextMesh tm = GetComponent<TextMesh>();
				if (tm == null) return base.bounds;
				string[] lines = (tm.text ?? "").Split('\n');
				Vector3 s = transform.lossyScale;
				float width = lines.Max(l => l.Length) * tm.characterSize * TextMesh.CharacterWidth * Math.Abs(s.x);
				float height = lines.Length * tm.characterSize * TextMesh.LineHeight * Math.Abs(s.y);
				return new Bounds(transform.position, new Vector3(width, height, 0f));
			}
		}
	}

	/// <summary>Text in the world; each character is CharacterWidth units wide at size 1.</summary>
	[RequireComponent(typeof(MeshRenderer))]
	public class TextMesh : Component {
		public const float CharacterWidth = 0.1f;
		public const float LineHeight = 0.2f;
		public string text = "";
		public float characterSize = 1f;
	}

	/// <summary>Plays nothing: PlayOneShot records the clip.</summary>
	public class AudioSource : Behaviour {
		public float pitch = 1f;
		public float volume = 1f;
		public readonly List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }
	}

	public class Collider2D : Behaviour {
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		/// <summary>True when the two boxes overlap.</summary>
		public bool IsTouching(Collider2D other) {
			Bounds a = bounds, b = other.bounds;
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
		}
	}

	public class BoxCollider2D : Collider2D {
		Vector2? box_size;
		/// <summary>Unless set, the size of the object's sprite, or 1 by 1.</summary>
		public Vector2 size {
			get {
				if (box_size.HasValue) return box_size.Value;
				SpriteRenderer sr = GetComponent<SpriteRenderer>();
				return sr != null && sr.sprite != null ? sr.sprite.size : new Vector2(1f, 1f);
			}
			set { box_size = value; }
		}
		public override Bounds bounds {
			get {
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0f));
			}
		}
	}

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		/// <summary>The camera tagged MainCamera.</summary>
		public static Camera main {
			get { return Engine.SceneComponents().OfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}

		float PixelX { get { return rect.x * Screen.width; } }
		float PixelY { get { return rect.y * Screen.height; } }
		float PixelWidth { get { return rect.width * Screen.width; } }
		float PixelHeight { get { return rect.height * Screen.height; } }
		float HalfWidth { get { return orthographicSize * PixelWidth / PixelHeight; } }

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(PixelX + ((p.x - c.x) / (2f * HalfWidth) + 0.5f) * PixelWidth,
				PixelY + ((p.y - c.y) / (2f * orthographicSize) + 0.5f) * PixelHeight, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) {
			Vector3 c = transform.position;
			return new Vector3(c.x + ((s.x - PixelX) / PixelWidth - 0.5f) * 2f * HalfWidth,
				c.y + ((s.y - PixelY) / PixelHeight - 0.5f) * 2f * orthographicSize, c.z + s.z);
		}
	}
}
