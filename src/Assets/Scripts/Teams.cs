/// <summary>
/// The two sides, Yellow and Blue, that rockets and scores belong to.
/// </summary>
public enum Teams
{
    Yellow,
    Blue
}
