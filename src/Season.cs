// Values index GameUIInterface.SeasonSprites, so the order must not change.
public enum Season
{
    Summer,
    Fall,
    Winter,
    Spring,
    None
}
