/// <summary>
/// The two sexes a character can have, male or female.
/// </summary>
public enum Sex
{
    male,
    female
}
