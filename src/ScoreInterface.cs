/*
 * Shows the score as a row of half stars, one for each point, and reacts to score and phase events
 * from GameManager. The half stars get this instance, and its public methods play the gain and
 * loss sounds.
 */
using DG.Tweening;
using NaughtyAttributes;
using UnityEngine;

public class ScoreInterface : MonoBehaviour
{
    [field: SerializeField, Tooltip("Reference to all half stars for the score")]
    private SpriteScaleOnEnableHandler[] HalfStars { get; set; }

    [field: SerializeField, Tooltip("Audio played when activating this star")]
    private AudioAsset_ScriptableObject StarGainedAudio { get; set; }

    [field: SerializeField, Tooltip("Audio played when disabling this star")]
    private AudioAsset_ScriptableObject StarLostAudio { get; set; }

    private void Start()
    {
        foreach (SpriteScaleOnEnableHandler item in HalfStars)
        {
            // Done before subscribing, so each half star has this reference before any score event
            // arrives.
            item.Initialize(this);
        }
        GameManager.Instance.CurrentScoreChanged += GameManager_OnCurrentScoreChanged;
        GameManager.Instance.CurrentPhaseChanged += GameManager_OnCurrentPhaseChanged;
    }

    private void GameManager_OnCurrentPhaseChanged(GamePhase new_phase)
    {
        if (new_phase == GamePhase.Finished)
        {
            // At Finished the score grows to 1.5 times its size over 2 seconds.
            transform.DOScale(Vector3.one * 1.5f, 2f);
        }
    }

    public void PlayGainedStarAudio()
    {
        AudioManager.Instance.PlayOneShot(StarGainedAudio);
    }

    public void PlayLostStarAudio()
    {
        AudioManager.Instance.PlayOneShot(StarLostAudio);
    }

    private void GameManager_OnCurrentScoreChanged(int new_score, int previous_score)
    {
        // True when an odd score rises by exactly 2: 3 to 5 gives true and 2 to 4 gives false.
        bool has_just_changed_score = previous_score % 2 == 1 && new_score - previous_score == 2;

        for (int i = 0; i < HalfStars.Length; i++)
        {
            // Half star i is lit when i < new_score, so a score of 3 lights indices 0 to 2. The
            // just-changed flag goes to index new_score - 1 alone; for 3 to 5 that is index 4.
            HalfStars[i].SetSpriteActive(i < new_score, has_just_changed_score && i == new_score - 1, true);
        }
    }
}
