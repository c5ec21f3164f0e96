// Stand-in for the Unity engine's built-in components and assets. Nothing is drawn, sounded or
// simulated: each keeps its state (clip playing, particles emitted, animation last played, material,
// colour, text) so that a run shows what happened.
namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class GUISkin : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material() { }
		public Material(string name) { this.name = name; }
		/// <summary>
		/// The name ID is ignored in this stub, so every call replaces mainTexture; Unity sets only
		/// the texture property that the ID names.
		/// </summary>
		public void SetTexture(int nameID, Texture texture) { mainTexture = texture; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		/// <summary>
		/// In this stub, reading material gives the shared material itself and creates an empty one
		/// when none is set; Unity instead gives this renderer its own copy of the shared material
		/// on first access.
		/// </summary>
		public Material material { get { return sharedMaterial ?? (sharedMaterial = new Material()); } set { sharedMaterial = value; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
	}
	public class CapsuleCollider : Collider
	{
		public float height, radius;
		public Vector3 center;
	}
	public class CharacterController : Collider { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true in this stub until Stop is called, even for a clip that does not
		/// loop; in Unity it turns false when a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public static AudioClip lastClipAtPoint;
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { lastClipAtPoint = clip; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float aspect = 1.5f;
		public static Camera main { get { GameObject go = GameObject.FindWithTag("MainCamera"); return go != null ? go.camera : null; } }
		/// <summary>No projection: the point's offset from the camera.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position) { return position - transform.position; }
	}

	public class GUIElement : Behaviour { }
	public class GUIText : GUIElement
	{
		public string text;
	}
	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color;
		public Rect pixelInset;
	}

	public static class GUI
	{
		public static GUISkin skin;
	}

	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name) { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
		public int emitted;
		public void Emit() { emitted++; }
		public void ClearParticles() { }
	}
	public class ParticleAnimator : Component { }
	public class ParticleRenderer : Component { }
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Simulate(float t) { }
		public void Play() { isPlaying = true; }
	}

	public class Animation : Behaviour
	{
		public string lastPlayed;
		public bool Play() { lastPlayed = "default"; return true; }
		public bool Play(string animation) { lastPlayed = animation; return true; }
	}
}
