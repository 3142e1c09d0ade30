// Stand-in for the Unity engine (not Unity's code): sound goes to standard output as "audio: <clip name>".
using System;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			if (enabled) Console.WriteLine("audio: " + clip.name);
		}

		public void Stop() { }
	}

	public class AudioListener : Behaviour { }
}
