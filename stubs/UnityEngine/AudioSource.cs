// Stand-in for the Unity 4 engine: AudioSource and AudioListener (no sound; clips are art, a played source plays until stopped).
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool m_Playing;
		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = true; }
		public void Stop() { m_Playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
	}
}
