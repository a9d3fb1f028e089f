using UnityEngine;
using zaltevik;

/// <summary>
/// Banner ads, through the native wrapper. Nothing is done once the player has removed the
/// banner.
/// </summary>
public class ZaltevikAdManager
{
	private static ZaltevikAdManager g_Instance = null;
	public static ZaltevikAdManager instance
	{
		get
		{
			if (g_Instance == null)
			{
				g_Instance = new ZaltevikAdManager();
			}
			return g_Instance;
		}
	}
	
	// Creates the banner at the bottom of the screen, centered.
	public void GenerateAd()
	{
		if(ZaltevikWrapper.getInstance().isBannerRemoved())
		{
			return;
		}
		ZaltevikWrapper.getInstance().createBanner(ZaltevikWrapper.ANDROID_BANNER, ZaltevikWrapper.ANDROID_AD_BOTTOM | ZaltevikWrapper.ANDROID_AD_CENTER_HORIZONTAL);
	}
	
	public void ShowAd()
	{
		if(ZaltevikWrapper.getInstance().isBannerRemoved())
		{
			return;
		}
		ZaltevikWrapper.getInstance().showBanner();
	}
	
	public void HideAd()
	{
		if(ZaltevikWrapper.getInstance().isBannerRemoved())
		{
			return;
		}
		ZaltevikWrapper.getInstance().hideBanner();
	}
}
