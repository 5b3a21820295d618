/*
 * Fades a canvas group in over a quarter second while F1 is held alone, and fades it out
 * otherwise. SetUpdate(true) runs these tweens on unscaled time, so the panel still animates while
 * the game is paused.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.InputSystem;

public class CheatInterface : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    
    void Update()
    {
        // F1 counts as pressed only while Ctrl, Alt and Shift are all up, so any modified F1 chord
        // takes the fade-out branch.
        if (Keyboard.current.f1Key.isPressed && !Keyboard.current.ctrlKey.isPressed && !Keyboard.current.altKey.isPressed && !Keyboard.current.shiftKey.isPressed)
        {
            if (canvasGroup.alpha < 1f)
            {
                //F1 is pressed, so set interface open
                DOTween.To(() => canvasGroup.alpha, value => canvasGroup.alpha = value, 1f, 0.25f).SetUpdate(true);    
            }
        }
        else
        {
            //F1 was released or not pressed, so set interface closed
            if (canvasGroup.alpha > 0f)
            {
                DOTween.To(() => canvasGroup.alpha, value => canvasGroup.alpha = value, 0f, 0.25f).SetUpdate(true);
            }
        }        
    }

    void Start()
    {
        canvasGroup.alpha = 0f;
    }
}
