/// <summary>
/// Three difficulty levels, declared in order from easy to hard.
/// </summary>
public enum Difficulty
{
    easy,
    medium,
    hard
}
