/*
 * Each frame places this object at a position taken from three targets: x from xTarget, y from
 * yTarget and z from zTarget.
 */
using UnityEngine;

public class TargetFollower : MonoBehaviour
{
    [Tooltip("The transform to follow along the x axis")]
    public Transform xTarget;

    [Tooltip("The transform to follow along the y axis")]
    public Transform yTarget;

    [Tooltip("The transform to follow along the z axis")]
    public Transform zTarget;

    public void Update()
    {
        transform.position = new Vector3(xTarget.position.x, yTarget.position.y, zTarget.position.z);
    }
}
