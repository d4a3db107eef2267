/// <summary>
/// Marks info text as negative or positive, implicitly numbered 0 and 1.
/// </summary>
public enum InfoTextType {
    NEGATIVE,
    POSITIVE
}
