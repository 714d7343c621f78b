/// <summary>
/// Which turn signal is lit.
/// </summary>
public enum LightDirType
{
    Left,
    Right,
    Null
}
