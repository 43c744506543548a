/// <summary>
/// Declares an empty BaseBehaviour component with no members of its own.
/// </summary>
public class iOSLocalNotification : BaseBehaviour
{
}
