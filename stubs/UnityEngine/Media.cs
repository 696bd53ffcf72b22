// A stand-in for Unity's engine: what the game shows and plays. Art and sound are placeholders with a name.
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Behaviour {
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class ParticleSystem : Component {
		public bool enableEmission;
	}

	// Keeps what it was last told.
	public class Animator : Behaviour {
		public string told;
		public void SetBool(string name, bool value) { told = name + " " + value; }
		public void SetFloat(string name, float value) { told = name + " " + value; }
		public void SetTrigger(string name) { told = name; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		// seconds played since the last Play
		public float time;
		public void Play() { isPlaying = true; time = 0; }
		public void Stop() { isPlaying = false; time = 0; }
	}

	public class GUIStyle { }

	public class GUISkin : Object {
		public GUIStyle[] customStyles;
	}

	// Records what is drawn in the frame, for the host to show.
	public static class GUI {
		public static GUISkin skin;
		public static readonly List<(string kind, Rect rect, string text)> drawn = new List<(string, Rect, string)>();

		// True when the mouse went down in this frame inside the rect (GUI y runs down from the top).
		public static bool Button(Rect position, string text, GUIStyle style = null) {
			drawn.Add(("Button", position, text));
			return Input.GetMouseButtonDown(0) && position.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}
		public static void Label(Rect position, string text) { drawn.Add(("Label", position, text)); }
		public static void Box(Rect position, string text) { drawn.Add(("Box", position, text)); }
		public static void DrawTexture(Rect position, Texture image) { drawn.Add(("Texture", position, image == null ? "" : image.name)); }
	}
}
