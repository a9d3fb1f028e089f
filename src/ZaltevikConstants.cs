using UnityEngine;

/// <summary>
/// Texts and links used to share the game. The two messages are set by ZaltevikGameManager at
/// the end of each level.
/// </summary>
public class ZaltevikConstants
{
	public static string MESSAGE_WIN = string.Empty;
	public static string MESSAGE_LOST = string.Empty;
	
	// Placeholders for the Facebook post: the picture's URL and the text under the link.
	public static string URL_FACEBOOK_IMAGE = "YOUR_FACEBOOK_IMAGE_URL";
	public static string DESCRIPTION = "YOUR_FACEBOOK_DESCRIPTION";
}
