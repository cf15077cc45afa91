/// <summary>
/// Implementers report the Type of the base class they register under.
/// </summary>
public interface IRegisteredComponent
{
    System.Type GetRegisteredComponentBaseClassType();
}
