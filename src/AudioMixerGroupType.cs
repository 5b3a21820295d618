// Values index AudioManager.MixerGroups, so the order must not change.
public enum AudioMixerGroupType
{
    Master,
    Music,
    Gameplay,
    UI
}
