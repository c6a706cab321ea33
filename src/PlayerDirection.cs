/// <summary>
/// Player movement directions: the four screen directions plus a Reverse entry.
/// </summary>
public enum PlayerDirection
{
    Up,
    Down,
    Left,
    Right,
    Reverse
}
