// Stand-in for the Unity engine's built-in components and assets: Rigidbody, Collider, Camera, AudioSource,
// Animation, Renderer, particles, GUIStyle, and blank placeholders for textures, sprites, clips and fonts.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Acceleration }

	/// <summary>The host moves the transform by velocity each fixed step, less linear drag, unless kinematic.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public bool isKinematic;
		public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force * Host.Step;
		public void MovePosition(Vector3 position) => transform.position = position;
	}

	/// <summary>A trigger box of its transform's localScale around its position.</summary>
	public class Collider : Component
	{
		internal bool Overlaps(Collider other)
		{
			Vector3 d = transform.position - other.transform.position, s = transform.localScale + other.transform.localScale;
			return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.y) * 2 < s.y && Math.Abs(d.z) * 2 < s.z;
		}
	}

	public class Camera : Component
	{
		public float fieldOfView;
		public Color backgroundColor;
		public int cullingMask = -1;
		public static Camera main => Host.objects.FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public AudioClip clip;
		public void Play() => Debug.Log("sound: " + name + " plays " + clip?.name);
		public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + name + " plays " + clip?.name + " once");
		public void Stop() => Debug.Log("sound: " + name + " stops");
	}

	public class Animation : Component
	{
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Renderer : Component { public bool enabled = true; }
	public class ParticleSystem : Component { public bool enableEmission; }

	public struct Particle
	{
		public float energy;
		public Color color;
		public Vector3 position;
	}

	/// <summary>Holds the particles the scene gives it; it emits none of its own.</summary>
	public class ParticleEmitter : Component
	{
		public Particle[] particles = new Particle[0];
		public int particleCount => particles.Length;
	}

	public class GUIStyleState { public Color textColor; }

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object { }
	public class Texture2D : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class Font : Object { }
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public float fillAmount = 1;
		public Sprite overrideSprite;
	}

	public class Button : Component { }
}
