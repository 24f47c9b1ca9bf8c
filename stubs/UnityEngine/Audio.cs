// Stand-in for Unity's AudioSource and AudioClip (plain stand-in, makes no sound): a source keeps its
// clip, loop flag and playing state; it counts as playing only while enabled and active.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        private bool m_Playing;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get { return m_Playing && enabled && gameObject.activeInHierarchy; } }

        public void Play() { m_Playing = true; }
        public void Pause() { m_Playing = false; }
        public void Stop() { m_Playing = false; }
    }
}
