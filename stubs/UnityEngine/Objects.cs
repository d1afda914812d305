// Stand-in for the Unity engine: its objects and components, as far as src/ calls them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		// The object leaves the scene at the end of the frame.
		public static void Destroy (Object obj) {
			((GameObject)obj).destroyed = true;
		}
	}

	public class GameObject : Object {
		// The objects of the loaded scene, inactive ones included.
		public static readonly List<GameObject> scene = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool active = true;
		internal bool destroyed;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			// Every object gets a Renderer in this stub, unlike Unity, where a new GameObject has
			// only a Transform and renderer is null.
			AddComponent<Renderer> ();
			scene.Add (this);
		}

		public Transform transform { get { return GetComponent<Transform> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public GUIText guiText { get { return GetComponent<GUIText> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public static GameObject Find (string name) {
			return scene.FirstOrDefault (g => g.active && g.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return scene.FirstOrDefault (g => g.active && g.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) {
			// Returns nothing here, where Unity's StartCoroutine returns a Coroutine.
			Application.Resume (new Application.Routine { owner = this, steps = routine });
		}

		public static void print (object message) {
			// Writes to the console, where Unity's print logs through Debug.Log.
			System.Console.WriteLine (message);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);

		// Nothing here turns, so the object's own axes are the world's.
		public void Translate (Vector3 translation, Space relativeTo = Space.Self) {
			position = position + translation;
		}
	}

	public class Material {
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2 (1f, 1f);
		/// <summary>
		/// No such field exists on Unity's Material: the color setter turns it on here.
		/// </summary>
		public bool colorSet;
		private Color tint = new Color (1f, 1f, 1f, 1f);
		public Color color { get { return tint; } set { tint = value; colorSet = true; } }
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public class GUIText : Component {
		public string text;
		public int fontSize;
		public Material material = new Material ();
	}

	// Marks what a ray can hit.
	public class Collider : Component {
	}

	// There is no audio device here: it plays nothing.
	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip, float volumeScale) {
		}
	}

	public class AudioClip : Object {
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class GUIStyle {
	}
}
