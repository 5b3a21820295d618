/*
 * Asset that pairs a food item with its localization key and illustration sprite. Equality comes
 * from ScriptableObject_Base, which compares by asset name.
 */
using UnityEngine;

[CreateAssetMenu(
    fileName = "fooditem_",
    menuName = "Perfect Lunch/Food Item"
)]
public class FoodItem_ScriptableObject : ScriptableObject_Base
{
    [field: SerializeField, Tooltip("tooltip")]
    public string LocalizationKey { get; set; }
    [field: SerializeField, Tooltip("tooltip")]
    public Sprite IllustrationSprite { get; set; }
}
