/// <summary>
/// Adapter the Launcher adds for channel 2. It keeps the no-op defaults of SdkBase.
/// </summary>
public class ConnectToAndroid : SdkBase
{
}
