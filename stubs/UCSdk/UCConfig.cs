// Stand-in for UCConfig of the UC (九游) SDK's Unity code: it keeps the session id the SDK's
// sign-in hands back.
public class UCConfig
{
	public static string sid;
}
