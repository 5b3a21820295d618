// Stand-in for audio playback: sources keep their settings and know, from game time, whether their clip still plays; no sound device.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public int priority = 128;
        public float spatialBlend;
        public AudioMixerGroup outputAudioMixerGroup;
        public float volume = 1f;
        public float pitch = 1f;

        private bool _started;
        private float _endTime;

        // Pitch is the playing speed: after the delay, a clip plays for its length over the pitch.
        public bool isPlaying => _started && clip != null && (loop || Time.time < _endTime);

        public void Play() => PlayDelayed(0f);

        public void PlayDelayed(float delay)
        {
            // The engine refuses to play a disabled or inactive source.
            if (!enabled || !gameObject.activeInHierarchy) return;
            _started = true;
            _endTime = Time.time + delay + (clip != null ? clip.length / Mathf.Abs(pitch) : 0f);
        }

        public void Stop() => _started = false;

        private void OnDisable() => Stop();
    }
}
