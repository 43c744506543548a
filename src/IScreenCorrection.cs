/// <summary>
/// Exposes a read-only vertical offset value that implementers must supply.
/// </summary>
public interface IScreenCorrection
{
    float OffsetYPosition { get; }
}
