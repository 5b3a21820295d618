using UnityEngine;

/// <summary>
/// Assets compare equal when their names hash the same, so two distinct assets with one name count
/// as equal.
/// </summary>
public class ScriptableObject_Base : ScriptableObject
{
    public override int GetHashCode()
    {
        return name.GetHashCode();
    }

    public override bool Equals(object other)
    {
        if (other == null)
        {
            return false;
        }
        // Compares hash codes only, so any object whose hash equals this name's hash counts as
        // equal.
        return GetHashCode() == other.GetHashCode();
    }
}
