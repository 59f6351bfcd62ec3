// Stand-in for the engine's cameras, sound, animation, rendering, particles and immediate-mode GUI.
// Nothing is drawn or heard: sounds, particle bursts and GUI text are printed, one line each.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				return Host.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		public static Camera mainCamera { get { return main; } }

		float TanHalf { get { return (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			float x = (2f * position.x / Screen.width - 1f) * TanHalf * Aspect, y = (2f * position.y / Screen.height - 1f) * TanHalf;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((p.x / (p.z * TanHalf * Aspect) + 1f) * 0.5f * Screen.width, (p.y / (p.z * TanHalf) + 1f) * 0.5f * Screen.height, p.z);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		/// <summary>A named silent clip: the blank placeholder for sound art.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		bool playing;
		float startedAt;

		public bool isPlaying { get { return playing && clip != null && Time.realtimeSinceStartup - startedAt < clip.length; } }
		public void Play()
		{
			if (clip == null) return;
			playing = true;
			startedAt = Time.realtimeSinceStartup;
			Console.WriteLine("[sound] " + clip.name);
		}
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null) Console.WriteLine("[sound] " + clip.name);
		}
	}

	public enum WrapMode { Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		public float length { get; set; }
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public float time, speed = 1f;
		internal AnimationClip clip;
		internal bool playing;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;

		public AnimationState this[string name] { get { return states[name]; } }
		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }
		public bool isPlaying { get { return states.Values.Any(s => s.playing); } }
		public bool IsPlaying(string name) { return states[name].playing; }
		public bool Play(string name)
		{
			foreach (var s in states.Values) s.playing = false;
			states[name].playing = true;
			return true;
		}
		public void Stop(string name) { states[name].playing = false; }

		/// <summary>Time runs by speed; a clip that is not looped stops at either end.</summary>
		internal void Step(float dt)
		{
			if (!enabled) return;
			foreach (var s in states.Values.Where(s => s.playing))
			{
				s.time += s.speed * dt;
				if (s.clip.wrapMode == WrapMode.Loop) s.time = Mathf.Repeat(s.time, s.length);
				else if (s.time >= s.length || s.time <= 0f)
				{
					s.time = Mathf.Clamp(s.time, 0f, s.length);
					s.playing = false;
				}
			}
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Shader shader;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared = new Material();
		public Material material { get { return shared; } }
		public Bounds bounds { get { return new Bounds(transform.lossyScale); } }

		internal override Component CloneEngineComponent()
		{
			var copy = (Renderer)base.CloneEngineComponent();
			copy.shared = new Material { name = shared.name, color = shared.color, shader = shared.shader };
			return copy;
		}
	}

	public class ParticleEmitter : Component
	{
		public float minEmission, maxEmission;
		public void Emit() { Console.WriteLine("[emit] " + name); }
	}

	public class ParticleAnimator : Component
	{
		public Vector3 force;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class GUIStyle
	{
		public static GUIStyle none { get { return new GUIStyle(); } }
	}

	public static class GUI
	{
		internal static readonly Dictionary<string, string> shown = new Dictionary<string, string>();

		/// <summary>Prints the text when the area at that place shows something new.</summary>
		public static string TextArea(Rect position, string text)
		{
			string key = position.x + "," + position.y, last;
			if (!shown.TryGetValue(key, out last) || last != text) Console.WriteLine("[gui] " + text);
			shown[key] = text;
			return text;
		}

		/// <summary>True on the frame the mouse goes down inside it; GUI y counts from the top.</summary>
		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			var m = Input.mousePosition;
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
		}
	}
}
