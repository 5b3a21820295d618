// Names are parsed from the table's Emote column; values index FeedbackInterface.EmoteSprites.
public enum FeedbackEmote
{
    Happy,
    Neutral,
    Sad
}
