/*
 * Gives other code the serialized scene camera through the singleton's Instance.
 */
using UnityEngine;

public class CameraManager : Singleton<CameraManager>
{
    [field: SerializeField, Tooltip("The camera that renders the scene and converts cursor positions")]
    public Camera MainCamera { get; private set; }
}
