/// <summary>
/// Phases of a match: none, player selection, gameplay, score.
/// </summary>
public enum CurrentGameState
{
    None,
    PlayerSelection,
    Gameplay,
    Score
}
