using UnityEngine;

/// <summary>
/// Dependencies: Requires a Collider component to work as a trigger 
/// Script for sending a trigger events to other objects
/// </summary>
public class TriggerEventSender : MonoBehaviour
{
    /// <summary>
    /// Public fields, so subscribers are replaced by plain assignment as well as combined with +=.
    /// </summary>
    public ColliderHandler TriggerEnter;
    public ColliderHandler TriggerExit;
    
    /// <summary>
    /// Unity only calls these when the collider is a trigger and one of the objects has a
    /// Rigidbody.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        TriggerEnter?.Invoke(other);
    }

    private void OnTriggerExit(Collider other)
    {
        TriggerExit?.Invoke(other);
    }

    public delegate void ColliderHandler(Collider other);
}
