// Stand-in for Unity (UnityEngine): AudioSource, without sound. A playing source's time runs on with the frames.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        private float vol = 1f;

        public float volume
        {
            get { return vol; }
            set { vol = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }

        // Seconds into the clip; Engine.Step advances it by the unscaled frame step while playing.
        public float time { get; set; }

        internal bool isPlaying { get; private set; }

        // As in Unity, on by default. The source starts in the first Engine.Step after its Awake,
        // after the Starts of that frame (so a script's Start can set volume and time first).
        public bool playOnAwake { get; set; } = true;

        // Starts from time (0 unless set); a playing source starts again from 0. Raises Engine.SoundPlayed.
        public void Play()
        {
            if (isPlaying)
            {
                time = 0f;
            }
            isPlaying = true;
            Engine.RaiseSoundPlayed(this);
        }

        internal override void OnAwake()
        {
            if (playOnAwake)
            {
                Engine.QueuePlayOnAwake(this);
            }
        }

        internal override void CopyFrom(Component src)
        {
            base.CopyFrom(src);
            var a = (AudioSource)src;
            vol = a.vol;
            playOnAwake = a.playOnAwake;
        }
    }
}
