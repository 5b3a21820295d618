/*
 * Holds the settings for playing one sound: candidate clips, looping, spatial blend, mixer group,
 * start delay, priority, random volume and pitch ranges, and a cooldown. CanBePlayed checks the
 * cooldown against the time that UpdateLastTimePlayed last recorded.
 */
using System;
using NaughtyAttributes;
using UnityEngine;

[CreateAssetMenu(
    fileName = "NewAudioAsset",
    menuName = "Perfect Lunch/Audio Asset"
)]
public class AudioAsset_ScriptableObject : ScriptableObject
{
    [field: SerializeField, Tooltip("Duration before being able to play this sound again. -1 means no cooldown")]
    private float PlayCooldown { get; set; } = 0.1f;
    private float _lastTimePlayed;

    public AudioClip[] audioClips;

    public bool loop;

    [Range(0, 1)]
    public float spacialMix;

    public AudioMixerGroupType mixerGroupType;

    public float playbackDelay;

    [MinMaxSlider(0, 1)]
    public Vector2 volumeRange = new(1, 1);

    [MinMaxSlider(0, 2)]
    public Vector2 pitchRange = new(1, 1);

    [Range(0, 256)]
    public int priority = 128;

    public bool CanBePlayed()
    {
        // When the stored time is later than the current clock, it is cleared to zero and the play
        // is allowed without checking the cooldown.
        if (_lastTimePlayed > Time.time)
        {
            _lastTimePlayed = 0;
            return true;
        }

        // The comparison is strict. For example, with a cooldown of 0.1, a last play at 5.0 and a
        // current time of 5.05, the difference is 0.05, so the play is refused.
        return Time.time - _lastTimePlayed > PlayCooldown;
    }

    public void UpdateLastTimePlayed()
    {
        _lastTimePlayed = Time.time;
    }
}
