/// <summary>
/// Three card border colors: blue, green and purple.
/// </summary>
public enum CardBorder
{
    blue, green, purple
}
