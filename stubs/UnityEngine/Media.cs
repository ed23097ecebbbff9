// Stand-in for the Unity engine's animation, audio and art types (Animator, AudioSource, AudioClip,
// AudioListener, Material, Renderer, Sprite, ContextMenuAttribute): plain, they keep what they are told.
// An audible AudioSource reports each sound it plays, so a player of the host hears it as a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : MonoBehaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public float speed { get; set; } = 1;
		public string state { get; private set; }

		public void Play(string stateName)
		{
			Play(stateName, -1, 0);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName;
		}

		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }

		public int GetInteger(string name)
		{
			object value;
			return parameters.TryGetValue(name, out value) ? (int)value : 0;
		}
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume { get; set; } = 1;
	}

	public class AudioSource : MonoBehaviour
	{
		public bool mute { get; set; }
		public float pitch { get; set; } = 1;
		public bool ignoreListenerVolume { get; set; }
		public bool isPlaying { get; private set; }

		bool Audible { get { return !mute && (ignoreListenerVolume || AudioListener.volume > 0); } }

		public void PlayOneShot(AudioClip clip)
		{
			if (Audible) Report(clip);
		}

		public void Play()
		{
			isPlaying = true;
			if (Audible) Console.WriteLine("♪ " + name);
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			if (AudioListener.volume > 0) Report(clip);
		}

		static void Report(AudioClip clip)
		{
			Console.WriteLine("♪ " + (clip ? clip.name : "(no clip)"));
		}
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset { get; set; }
	}

	public class Renderer : Component
	{
		public Material material { get; set; }
	}

	public class Sprite : Object
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class ContextMenuAttribute : Attribute
	{
		public ContextMenuAttribute(string itemName)
		{
		}
	}
}
