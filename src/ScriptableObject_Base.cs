using UnityEngine;

/// <summary>
/// Assets compare equal when their names are the same, so two distinct assets with one name count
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
        return other is ScriptableObject_Base other_asset && name == other_asset.name;
    }
}
