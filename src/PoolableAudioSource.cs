/*
 * Plays one audio asset on a pooled AudioSource and hands itself back to ObjectPoolingManager when
 * done. InitializeAudioSource must run first to copy the asset's fixed settings onto the source.
 * PlayAudioClip then picks a random volume and pitch, picks a clip when there are several, and
 * records the play time for the asset's cooldown. PlayOneShot adds a timed return to the pool for
 * non-looping sounds. StopAndResetForStorage fades the sound out and then returns the object.
 * Initialization and both play methods stop a pending fade-out coroutine, so a reused source is
 * not put away while it plays again.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;

public class PoolableAudioSource : PoolableObject
{
    /// <summary>
    /// Taken from the same GameObject in Awake.
    /// </summary>
    private AudioSource _audioSource;
    private AudioAsset_ScriptableObject _audioAsset;
    private Coroutine _resetForStorageCoroutine;

    private void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    public void InitializeAudioSource(
        AudioAsset_ScriptableObject audio_asset
    )
    {
        _audioAsset = audio_asset;

        // A single clip is assigned once here. With several clips, PlayAudioClip picks one on each
        // play.
        if (audio_asset.audioClips.Length == 1)
        {
            _audioSource.clip = audio_asset.audioClips[0];
        }

        _audioSource.loop = audio_asset.loop;
        _audioSource.priority = audio_asset.priority;
        _audioSource.spatialBlend = audio_asset.spacialMix;
        _audioSource.outputAudioMixerGroup = AudioManager.Instance.GetAudioMixerGroup(audio_asset.mixerGroupType);

        // Cancels a return-to-pool coroutine that was started before this source was reused.
        if (_resetForStorageCoroutine != null)
        {
            StopCoroutine(_resetForStorageCoroutine);
        }
    }

    public void StopAndResetForStorage(float fade_out_duration = 0.5f)
    {
        // The handle is kept so a later initialize or play call can cancel the pending return.
        _resetForStorageCoroutine = StartCoroutine(ResetForStorageCoroutine());
        IEnumerator ResetForStorageCoroutine()
        {
            // Fades to silence over the same duration the coroutine then waits, before handing the
            // object to the pool.
            DuckVolume(fade_out_duration);
            yield return new WaitForSeconds(fade_out_duration);
            ObjectPoolingManager.Instance.Put(this);
        }
    }

    public override void ResetForStorageFromPoolManager()
    {
        base.ResetForStorageFromPoolManager();
        // Runs after the base method has deactivated the object and raised ObjectStored.
        _audioSource.Stop();
        // Cleared because the return has happened, so the next initialize or play has nothing to
        // cancel.
        _resetForStorageCoroutine = null;
    }

    public void PlayAudioClip()
    {
        if (!_audioAsset)
        {
            Debug.LogError("Audio Asset is not set!", this);
            return;
        }

        // Random.Range with floats includes both ends, so the default (1, 1) range gives exactly
        // 1.
        _audioSource.volume = Random.Range(_audioAsset.volumeRange.x, _audioAsset.volumeRange.y);
        _audioSource.pitch = Random.Range(_audioAsset.pitchRange.x, _audioAsset.pitchRange.y);

        if (_audioAsset.audioClips.Length > 1)
        {
            // The integer Random.Range excludes its maximum, so the index runs from 0 to Length -
            // 1.
            _audioSource.clip = _audioAsset.audioClips[Random.Range(0, _audioAsset.audioClips.Length)];
        }

        if (_audioAsset.playbackDelay > 0)
        {
            _audioSource.PlayDelayed(_audioAsset.playbackDelay);
        }
        else
        {
            _audioSource.Play();
        }

        // Records the play on the shared asset, so CanBePlayed measures the cooldown from now for
        // every source using it.
        _audioAsset.UpdateLastTimePlayed();

        if (_resetForStorageCoroutine != null)
        {
            StopCoroutine(_resetForStorageCoroutine);
        }
    }

    public void PlayOneShot()
    {
        if (!_audioAsset)
        {
            Debug.LogError("Audio Asset is not set!", this);
            return;
        }


        PlayAudioClip();

        // Do not store if the audio clip is looping, otherwise add a wait which will put back the instance in the pool manager when it's done playing
        if (!_audioAsset.loop)
        {
            // The wait covers the playback delay and the clip played at its pitch.
            StartCoroutine(WaitForSoundToFinish());
        }
    }

    private IEnumerator WaitForSoundToFinish()
    {
        // For example, a 0.2 s delay and a 1 s clip at pitch 0.5 give a wait of 0.2 + 1 / 0.5 =
        // 2.2 s. The wait is computed when the coroutine starts, so a later SetPitch does not
        // change it.
        yield return new WaitForSeconds(_audioAsset.playbackDelay + _audioSource.clip.length / Mathf.Abs(_audioSource.pitch));
        ObjectPoolingManager.Instance.Put(this);
    }

    public void DuckVolume(float duration = .5f)
    {
        // Only a playing source is faded; DOFade tweens AudioSource.volume down to 0.
        if (_audioSource.isPlaying)
            _audioSource.DOFade(0, duration);
    }

    public void RestoreVolume(float duration = .5f)
    {
        if (_audioSource.isPlaying)
            _audioSource.DOFade(Random.Range(_audioAsset.volumeRange.x, _audioAsset.volumeRange.y), duration);
    }

    public void SetPitch(float pitch)
    {
        _audioSource.pitch = pitch;
    }
}
