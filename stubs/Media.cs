// Stand-in for Unity's rendering, sound and animation components (UnityEngine): camera, GUI,
// textures, sky and fog, audio, animation, line and particle renderers. Nothing is drawn or heard:
// sounds are written as lines, GUI.DrawTexture records what it would draw.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// ScreenPointToRay ignores its screen point here and always gives the ray from the camera
	/// along its forward, unlike Unity, which casts through the given point.
	/// </summary>
	public class Camera : Behaviour
	{
		/// <summary>The enabled camera tagged "MainCamera".</summary>
		public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

		/// <summary>The camera's forward through the screen centre.</summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
	}

	public static class GUI
	{
		public static readonly List<(Rect rect, Texture texture)> drawn = new List<(Rect, Texture)>();
		public static void DrawTexture(Rect position, Texture image) => drawn.Add((position, image));
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public static class RenderSettings
	{
		public static Color fogColor;
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// Here isPlaying stays true after Play until Stop is called, unlike Unity, where it turns
		/// false once the clip ends.
		/// </summary>
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Sound(clip);
		}

		public void Stop()
		{
			isPlaying = false;
			Debug.Log("[sound] " + clip?.name + " stopped");
		}

		public void PlayOneShot(AudioClip oneShot) => Sound(oneShot);

		static void Sound(AudioClip c) => Debug.Log("[sound] " + c?.name + (AudioListener.volume == 0 ? " (muted)" : ""));
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;

		public AnimationState this[string animationName] =>
			states.TryGetValue(animationName, out AnimationState s) ? s : states[animationName] = new AnimationState();

		/// <summary>
		/// Always returns true here and never checks the name, unlike Unity, which returns false
		/// when there is no such animation.
		/// </summary>
		public bool Play(string animationName)
		{
			playing = animationName;
			return true;
		}
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string parameterName, bool value) => bools[parameterName] = value;
	}

	public class LineRenderer : Behaviour
	{
		public readonly Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Slider : Behaviour
	{
		float max = 1f, current;
		/// <summary>
		/// A fixed, read-only zero here, unlike Unity's Slider, whose minValue can be set.
		/// </summary>
		public float minValue => 0f;

		public float maxValue
		{
			get => max;
			set { max = value; this.value = current; }
		}

		/// <summary>Clamped to minValue..maxValue.</summary>
		public float value
		{
			get => current;
			set => current = value < minValue ? minValue : value > max ? max : value;
		}
	}
}
