/*
 * A serializable pair of a prefab and a starting count for its pool.
 */
using System;
using UnityEngine;

[Serializable]
public class PoolableDescription
{
    public GameObject poolablePrefab;
    public int initialCount;
}
