using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays sound assets on pooled sources and drives the mixer volumes stored in the player prefs.
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    [field: SerializeField, Tooltip("The mixer whose exposed volume parameters the settings drive")]
    private AudioMixer Mixer { get; set; }

    [field: SerializeField, Tooltip("Master, Music, Gameplay, UI, in the order of AudioMixerGroupType")]
    private AudioMixerGroup[] MixerGroups { get; set; }

    [field: SerializeField, Tooltip("The pooled audio source every sound plays on")]
    private PoolableAudioSource AudioSourcePrefab { get; set; }

    [field: SerializeField, Tooltip("Played when a link in a text is clicked")]
    public AudioAsset_ScriptableObject LinkClickAudioAsset { get; private set; }

    private PoolableAudioSource _musicSource;

    private void Start()
    {
        // Same defaults as SettingsInterface.
        SetMasterVolume(PlayerPrefs.GetFloat("masterVolume", 0.75f));
        SetMusicVolume(PlayerPrefs.GetFloat("musicVolume", 1f));
        SetGameplayVolume(PlayerPrefs.GetFloat("gameplayVolume", 1f));
        SetUIVolume(PlayerPrefs.GetFloat("uiVolume", 1f));
    }

    public AudioMixerGroup GetAudioMixerGroup(AudioMixerGroupType mixer_group_type)
    {
        return MixerGroups[(int)mixer_group_type];
    }

    /// <summary>
    /// A sound still in its cooldown is skipped; the source goes back to the pool once the clip ends.
    /// </summary>
    public void PlayOneShot(AudioAsset_ScriptableObject audio_asset)
    {
        if (!audio_asset.CanBePlayed())
        {
            return;
        }

        GetAudioSource(audio_asset).PlayOneShot();
    }

    public void PlayMusic(AudioAsset_ScriptableObject audio_asset)
    {
        _musicSource = GetAudioSource(audio_asset);
        _musicSource.PlayAudioClip();
    }

    public void StopMusic()
    {
        if (_musicSource)
        {
            _musicSource.StopAndResetForStorage();
        }

        _musicSource = null;
    }

    public void SetMasterVolume(float value) => SetVolume("masterVolume", "MasterVolume", value);

    public void SetMusicVolume(float value) => SetVolume("musicVolume", "MusicVolume", value);

    public void SetGameplayVolume(float value) => SetVolume("gameplayVolume", "GameplayVolume", value);

    public void SetUIVolume(float value) => SetVolume("uiVolume", "UIVolume", value);

    private PoolableAudioSource GetAudioSource(AudioAsset_ScriptableObject audio_asset)
    {
        PoolableAudioSource audio_source = ObjectPoolingManager.Instance.Get(AudioSourcePrefab, Vector3.zero) as PoolableAudioSource;
        audio_source.InitializeAudioSource(audio_asset);
        return audio_source;
    }

    /// <summary>
    /// The mixer works in decibels; the floor keeps a zero slider at -80 dB instead of minus infinity.
    /// </summary>
    private void SetVolume(string player_prefs_key, string mixer_parameter, float value)
    {
        PlayerPrefs.SetFloat(player_prefs_key, value);
        Mixer.SetFloat(mixer_parameter, 20f * Mathf.Log10(Mathf.Max(value, 0.0001f)));
    }
}
