/// <summary>
/// Contract with one parameterless, result-less Create method that implementers use to build
/// something.
/// </summary>
public interface IGameElementCreator
{
    void Create();
}
