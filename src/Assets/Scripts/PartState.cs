/// <summary>
/// Whether a spare part lies on the field or is picked.
/// </summary>
public enum PartState
{
    OnField,
    Picked
}
