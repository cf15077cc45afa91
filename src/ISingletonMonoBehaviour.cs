/// <summary>
/// Implementers report whether they are a singleton object via a read-only flag.
/// </summary>
internal interface ISingletonMonoBehaviour
{
    bool isSingletonObject { get; }
}
