/*
 * Animates a UI star sprite between gained and lost states. Start caches the sprite's parts and
 * its resting pose, then collapses the scale to zero. Initialize stores the ScoreInterface used
 * for audio and starts the hidden state. SetSpriteActive restarts a coroutine that waits, then
 * either pops the sprite up to full scale or makes it fall, tilt and fade. _isSpriteActive keeps
 * the last state, so particles and sounds fire only on real changes.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpriteScaleOnEnableHandler : MonoBehaviour
{
    [field: SerializeField, Tooltip("Duration of the animation")] 
    private float ApparitionDuration { get; set; } = 0.35f;
    
    [field: SerializeField, Tooltip("Duration of the apparition animation")] 
    private AnimationCurve ApparitionAnimationCurve { get; set;}

    [field: SerializeField, Tooltip("Curve of the scale disappear animation")] 
    private float DisappearDuration { get; set; } = 1f;

    [field: SerializeField, Tooltip("Curve of the scale animation")] 
    private AnimationCurve DisappearColorAnimationCurve { get; set;}
    
    [field: SerializeField, Tooltip("Curve of the rotation disappear animation")] 
    private AnimationCurve DisappearRotationAnimationCurve { get; set;}
    
    [field: SerializeField, Tooltip("Curve of the position animation")] 
    private AnimationCurve DisappearPositionAnimationCurve { get; set;}
    
    [field: SerializeField, Tooltip("Apparition delay in second")] 
    private float WaitToAppearDelay { get; set; } = 1.5f;

    [field: SerializeField, Tooltip("Apparition delay in second")] 
    private float ApparitionDelay { get; set; } = 0f;

    private RectTransform spriteRectTransform { get; set;}

    private ScoreInterface _scoreInterface;
    
    private Image _spriteImage;
    /// <summary>
    /// Only one state change runs at a time, because SetSpriteActive stops the pending coroutine
    /// before it starts another.
    /// </summary>
    private Coroutine _setSpriteActiveCoroutine;
    
    private Vector2 _baseAnchoredPosition;
    private Quaternion _baseRotation;
    private bool _isSpriteActive;
    /// <summary>
    /// FallDistance is measured in anchored-position units below the resting y. RotationAngle is in
    /// degrees around z and is applied negatively.
    /// </summary>
    private const float FallDistance = 200f;
    private const float RotationAngle = 45f;

    private void Start()
    {
        spriteRectTransform = GetComponent<RectTransform>();
        spriteRectTransform.localScale = Vector3.zero;   
        _spriteImage = GetComponent<Image>();
        _baseAnchoredPosition = spriteRectTransform.anchoredPosition;
        _baseRotation = spriteRectTransform.localRotation;
    }

    public void Initialize(ScoreInterface score_interface)
    {
        _scoreInterface = score_interface;
        
        // Hides with no ApparitionDelay and no audio, but the WaitToAppearDelay pause still runs
        // first.
        SetSpriteActive(false, false, false);
    }

    public void SetSpriteActive(bool is_active, bool should_wait, bool play_audio)
    {
        if(_setSpriteActiveCoroutine != null)
        {
            StopCoroutine(_setSpriteActiveCoroutine);
        }

        _setSpriteActiveCoroutine = StartCoroutine(SetSpriteActiveCoroutine());
        
        IEnumerator SetSpriteActiveCoroutine()
        {
            // Particles play at once, before any delay, and only on a change from inactive to
            // active. The parent's screen position is converted to world space through the main
            // camera.
            if (is_active && !_isSpriteActive)
            {
                //To spawn only once
                StarsParticlesFeedbackManager.PlayParticles(CameraManager.Instance.MainCamera.ScreenToWorldPoint(transform.parent.position));
            }
            // Every change waits WaitToAppearDelay, and should_wait adds ApparitionDelay on top.
            // With the defaults that is 1.5 + 0 seconds.
            yield return new WaitForSeconds(WaitToAppearDelay);
            if (should_wait)
            {
                yield return new WaitForSeconds(ApparitionDelay);
            }

            if (is_active)
            {
                // Only a hidden sprite is reset to its resting pose, zero scale and white color;
                // an already active one just scales to one.
                if (!_isSpriteActive)
                {
                    // Killing the running tweens first stops an unfinished disappear sequence from
                    // overwriting this reset.
                    spriteRectTransform.DOKill();
                    _spriteImage.DOKill();
                    spriteRectTransform.anchoredPosition = _baseAnchoredPosition;
                    spriteRectTransform.localRotation = _baseRotation;
                    spriteRectTransform.localScale = Vector3.zero;
                    _spriteImage.color = Color.white;
                    _isSpriteActive = true;

                    if (play_audio)
                    {
                        _scoreInterface.PlayGainedStarAudio();    
                    }
                }
                
                spriteRectTransform.DOScale(Vector3.one, ApparitionDuration).SetEase(ApparitionAnimationCurve);

            }
            else
            {
                spriteRectTransform.DOKill();
                _spriteImage.DOKill();

                // Joining the tweens runs position, rotation and color in parallel over
                // DisappearDuration.
                var sequence = DOTween.Sequence();
                sequence.Join(spriteRectTransform
                    .DOAnchorPosY(_baseAnchoredPosition.y - FallDistance, DisappearDuration)
                    .SetEase(DisappearPositionAnimationCurve));
                sequence.Join(spriteRectTransform.DORotate(new Vector3(0f, 0f, -RotationAngle), DisappearDuration)
                    .SetEase(DisappearRotationAnimationCurve));
                sequence.Join(_spriteImage.DOColor(Color.clear, DisappearDuration).SetEase(DisappearColorAnimationCurve));
                
                // Lost-star audio plays only if the star was shown, so repeated hides stay silent.
                if (_isSpriteActive && play_audio)
                {
                    _scoreInterface.PlayLostStarAudio();    
                }

                _isSpriteActive = false;
            }
        }
    }
}
