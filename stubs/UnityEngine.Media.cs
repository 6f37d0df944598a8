// Stand-in for Unity 4's audio, legacy animation, particles and rendering types (timed by game time, nothing is heard or drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object
	{
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
		public float length { get; private set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1;
		public AudioRolloffMode rolloffMode;
		public float minDistance = 1;
		public float maxDistance = 500;
		bool playing;
		float startTime;

		internal override void AfterClone() { playing = false; }

		public void Play()
		{
			if (clip == null) return;
			playing = true;
			startTime = Time.time;
		}

		public void Stop() { playing = false; }

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || Time.time - startTime < clip.length); }
		}

		public float time
		{
			get
			{
				if (!isPlaying) return 0;
				float t = Time.time - startTime;
				return loop && clip.length > 0 ? t % clip.length : t;
			}
			set { startTime = Time.time - value; }
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1;
		public WrapMode wrapMode;
		internal bool playing;
		internal float startTime;

		public float length { get { return clip.length; } }

		public float time
		{
			get { return playing ? (Time.time - startTime) * speed : 0; }
			set { startTime = Time.time - (speed != 0 ? value / speed : 0); }
		}

		// A state stays on for length / speed of game time unless it loops.
		public bool enabled
		{
			get
			{
				if (!playing) return false;
				var mode = wrapMode == WrapMode.Default ? clip.wrapMode : wrapMode;
				if (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever) return true;
				if ((Time.time - startTime) * speed < length) return true;
				playing = false;
				return false;
			}
			set { playing = value; }
		}

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;

		internal override void AfterClone()
		{
			var copy = new List<AnimationState>();
			foreach (var s in states) { var c = s.Copy(); c.playing = false; copy.Add(c); }
			states = copy;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			var s = this[newName];
			if (s == null) { s = new AnimationState { name = newName }; states.Add(s); }
			s.clip = clip;
			if (this.clip == null) this.clip = clip;
		}

		public AnimationState this[string name]
		{
			get
			{
				foreach (var s in states) if (s.name == name) return s;
				return null;
			}
		}

		public bool Play()
		{
			foreach (var s in states) if (s.clip == clip) return Play(s.name);
			return false;
		}

		public bool Play(string animation)
		{
			var s = this[animation];
			if (s == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			Stop();
			s.playing = true;
			s.startTime = Time.time;
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }

		/// <summary>
		/// Both CrossFade overloads switch at once to the named state with no blend, and fadeLength
		/// is ignored in this stub, unlike Unity, which fades over that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		public void Stop() { foreach (var s in states) s.playing = false; }

		public void Stop(string name)
		{
			var s = this[name];
			if (s != null) s.playing = false;
		}

		public bool isPlaying
		{
			get
			{
				foreach (var s in states) if (s.enabled) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			var s = this[name];
			return s != null && s.enabled;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;

		internal override void AfterClone() { if (mat != null) mat = (Material)mat.ShallowCopy(); }

		public Material material
		{
			get { return mat ?? (mat = new Material()); }
			set { mat = value; }
		}
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Texture texture;
		public Color color = Color.grey;
	}
}
