/// <summary>
/// Three-way side choice: left, right, or both together.
/// </summary>
public enum Direction
{

    Left,
    Right,
    Both
}
