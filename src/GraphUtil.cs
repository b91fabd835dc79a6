/// <summary>
/// Graph API helpers for MyFacebook.
/// </summary>
public class GraphUtil
{
	/// <summary>
	/// The Graph path of a user's picture at the given size, answered with the image itself.
	/// </summary>
	public string GetPictureQuery(string id, int width, int height)
	{
		return "/" + id + "/picture?width=" + width + "&height=" + height;
	}
}
