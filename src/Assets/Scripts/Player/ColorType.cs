/// <summary>
/// Eight colours: black, the three primaries, their three two-colour mixes, and white.
/// </summary>
public enum ColorType
{
    Black,
    Red,
    Green,
    Blue,
    Magenta,
    Yellow,
    Cyan,
    White
}
