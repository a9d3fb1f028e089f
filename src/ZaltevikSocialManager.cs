using UnityEngine;
using zaltevik;

/// <summary>
/// Shares the game or a level's result on Facebook or Twitter, through the native wrapper.
/// </summary>
public class ZaltevikSocialManager
{
	public enum SOCIAL_NETWORK
	{
		FACEBOOK,
		TWITTER
	}
	
	private static ZaltevikSocialManager g_Instance = null;
	public static ZaltevikSocialManager instance
	{
		get
		{
			if (g_Instance == null)
			{
				g_Instance = new ZaltevikSocialManager();
			}
			return g_Instance;
		}
	}
	
	// Shares the game itself.
	public void PostShare(SOCIAL_NETWORK _network)
	{
		post(_network, getShareMessage());
	}
	
	public void PostMessageWin(SOCIAL_NETWORK _network)
	{
		post(_network, ZaltevikConstants.MESSAGE_WIN);
	}
	
	public void PostMessageLost(SOCIAL_NETWORK _network)
	{
		post(_network, ZaltevikConstants.MESSAGE_LOST);
	}
	
	// The game's page on the market.
	public string getLinkToShare()
	{
		return "https://play.google.com/store/apps/details?id=" + ZaltevikWrapper.getInstance().getPackageName();
	}
	
	public string getShareMessage()
	{
		return "I'm playing " + ProjectConstants.productName + "! Come and play with me!";
	}
	
	// Facebook gets the link apart from the message; Twitter has only the message, so the link
	// is added to it.
	private void post(SOCIAL_NETWORK _network, string _message)
	{
		if(_network == SOCIAL_NETWORK.FACEBOOK)
		{
			ZaltevikWrapper.getInstance().shareOnFacebook(ZaltevikConstants.URL_FACEBOOK_IMAGE, getLinkToShare(), ZaltevikConstants.DESCRIPTION, _message);
		}
		else
		{
			ZaltevikWrapper.getInstance().shareOnTwitter(_message + " " + getLinkToShare());
		}
	}
}
