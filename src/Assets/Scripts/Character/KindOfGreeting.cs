/// <summary>
/// The three kinds of greeting, each named by one value.
/// </summary>
public enum KindOfGreeting
{
    KNIKSON,
    IN_FAINT,
    CONGRATULATION
}
