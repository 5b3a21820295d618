/*
 * Plays a burst of stars on a VFX Graph effect, flying from the last selected food item's center
 * to a given point. The effect is fetched in Start and kept in a static field, so PlayParticles
 * needs no instance reference but works only after Start has run.
 */
using UnityEngine;
using UnityEngine.VFX;

public class StarsParticlesFeedbackManager : Singleton<StarsParticlesFeedbackManager>
{
    /// <summary>
    /// IDs are resolved once for the effect's exposed event and properties.
    /// </summary>
    private static readonly int StarsEvent = Shader.PropertyToID("OnActivation");
    private static readonly int StarsPositionEmission = Shader.PropertyToID("StarsPositionEmission");
    private static readonly int StarsPositionDestination = Shader.PropertyToID("StarsPositionDestination");

    private Vector3 _starsEmissionDestination;

    private static VisualEffect StarsVisualEffect;

    private void Start()
    {
        StarsVisualEffect = GetComponent<VisualEffect>();
    }

    public static void PlayParticles(Vector3 destination_position)
    {
        FoodItem current_item = GameManager.Instance.GetLastSelectedFoodItem();
        StarsVisualEffect.SetVector3(StarsPositionEmission, current_item.GetCenter());
        StarsVisualEffect.SetVector3(StarsPositionDestination, destination_position);
        // Both positions are set before the event is sent, so the stars it spawns use them.
        StarsVisualEffect.SendEvent(StarsEvent);
    }
}
