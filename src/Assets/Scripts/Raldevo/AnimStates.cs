public enum AnimStates
{
    None,
    Idel,
    Amaze,
    Discontent,
    Pleasure,
    Fen
}
