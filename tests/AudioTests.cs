/*
 * Runs the audio manager on the Host's simulated clock and reads back its pooled sources. Two
 * requests in the same instant give one playing source, while one 0.15 s later plays beside the
 * first. A clip slowed to half pitch after a delay keeps its source past the clip's length.
 * Stopping looping music lowers the volume over time before the source stops and is released.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class AudioTests : GameTest
{
    [Fact]
    public void OneShot_RespectsItsCooldown_AndGoesBackToThePoolWhenDone()
    {
        AudioAsset_ScriptableObject link_click = AudioManager.Instance.LinkClickAudioAsset;
        AudioManager.Instance.PlayOneShot(link_click);
        AudioManager.Instance.PlayOneShot(link_click);
        // The second call in the same instant starts nothing, so one source plays.
        Assert.Single(Playing());

        // After 0.15 s a third call is accepted and plays beside the first, which is still
        // running.
        Host.Run(0.15f);
        AudioManager.Instance.PlayOneShot(link_click);
        Assert.Equal(2, Playing().Length);

        // 0.5 s later no PoolableAudioSource is found, so both clips have ended within 0.65 s of
        // the first call and their sources were taken out of play.
        Host.Run(0.5f);
        Assert.Empty(Object.FindObjectsOfType<PoolableAudioSource>());

        // Half speed after a delay: the source plays on past the clip's length.
        var slow = ScriptableObject.CreateInstance<AudioAsset_ScriptableObject>();
        slow.audioClips = new[] { new AudioClip("Slow", 1f) };
        slow.pitchRange = new Vector2(0.5f, 0.5f);
        slow.playbackDelay = 0.5f;
        AudioManager.Instance.PlayOneShot(slow);
        // At pitch 0.5 the 1 s clip lasts 2 s, and the 0.5 s delay brings its end to 2.5 s, so it
        // still plays at 2.25 s and is gone by 2.75 s.
        Host.Run(2.25f);
        Assert.Single(Playing());
        Host.Run(0.5f);
        Assert.Empty(Object.FindObjectsOfType<PoolableAudioSource>());
    }

    [Fact]
    public void StopMusic_FadesTheLoopOut_ThenReturnsItsSource()
    {
        var music = ScriptableObject.CreateInstance<AudioAsset_ScriptableObject>();
        music.audioClips = new[] { new AudioClip("Loop", 5f) };
        music.loop = true;
        AudioManager.Instance.PlayMusic(music);
        Host.Run(6f); // longer than the clip: a loop plays on
        AudioSource source = Assert.Single(Playing());

        AudioManager.Instance.StopMusic();
        // 0.25 s into the fade the volume is strictly between 0.1 and 0.9, and by 0.75 s the
        // source has stopped and been released.
        Host.Run(0.25f);
        Assert.InRange(source.volume, 0.1f, 0.9f);

        Host.Run(0.5f);
        Assert.False(source.isPlaying);
        Assert.Empty(Object.FindObjectsOfType<PoolableAudioSource>());
    }

    private static AudioSource[] Playing() => Object.FindObjectsOfType<AudioSource>().Where(source => source.isPlaying).ToArray();
}
