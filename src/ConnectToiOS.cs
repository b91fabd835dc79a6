/// <summary>
/// Adapter the Launcher adds for channel 102 and for unknown channels on iPhone. It keeps the
/// no-op defaults of SdkBase.
/// </summary>
public class ConnectToiOS : SdkBase
{
}
