// Stand-in for the Unity engine: textures, fonts, clips, materials, renderers, cameras, animation and audio.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object
	{
		public Font(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
	}

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Camera : Behaviour
	{
	}

	/// <summary>Serializable, so an instantiated Animation gets states of its own, as in Unity.</summary>
	[System.Serializable]
	public sealed class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1;
		public float length { get { return clip.length; } }
	}

	/// <summary>Named states with their speed and length; Play and CrossFade set the playing state.</summary>
	public class Animation : Behaviour
	{
		private readonly List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;
		/// <summary>The state last played, for the host to show.</summary>
		public string playing { get; private set; }

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip });
			if (this.clip == null) this.clip = clip;
		}

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation)
		{
			var state = this[animation];
			if (state == null) return false;
			playing = animation;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
	}

	/// <summary>What was played since the host last looked: clip names, music apart.</summary>
	public static class Audio
	{
		public static readonly List<string> Played = new List<string>();
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		public void Play()
		{
			if (clip != null) Audio.Played.Add((loop ? "music " : "sound ") + clip.name);
		}
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null) Audio.Played.Add("sound " + clip.name);
		}
	}
}
