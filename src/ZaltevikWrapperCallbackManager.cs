using UnityEngine;

/// <summary>
/// Receives native purchase callbacks by method name, so the object and method names must stay as
/// they are.
/// </summary>
public class ZaltevikWrapperCallbackManager: MonoBehaviour
{
	void Start()
	{
		// keep this object alive across scene loads
		DontDestroyOnLoad(gameObject);
	}

	// callback for post item purchase action
	public void CallbackItemPurchaseSuccess(string iMessage)
	{
		// Only the remove-ads product is handled; any other product id is ignored.
		if ( iMessage.Equals( "iap_spark_remove_ads" ))
		{
			// deactivate the ad because the item was purchased
			PlayerPrefs.SetInt("PREF_AD_ENABLED",1);
			SparkWrapper.getInstance().hideBanner();
			// The flag is set after the native calls, so reading isAdEnabled does not show the new
			// state until hideBanner and activateAd have returned.
			SparkWrapper.getInstance().activateAd(0);
			SparkWrapper.isAdEnabled = false;
			
			// reload the menu screen if we're in it
			GameObject background = GameObject.Find( "Background" );
			if ( background != null && background.GetComponent<MenuScreen>() )
			{
				ZaltevikUIManager.instance.isSceneLoading = true;
				// Setting isSceneLoading first makes ParticlesManager.Update skip frames while
				// level 1 loads.
				Application.LoadLevel( 1 );
			}
		}
	}
	
	// callback for post item cancellation
	public void CallbackItemPurchaseCancel(string iMessage)
	{
		// Rolls back to the ad-enabled state, mirroring the success branch with inverted values.
		if ( iMessage.Equals( "iap_spark_remove_ads" ))
		{
			// re-activate the ad because the purchase failed/cancelled
			PlayerPrefs.SetInt("PREF_AD_ENABLED",0);
			SparkWrapper.getInstance().showBanner();
			SparkWrapper.getInstance().activateAd(1);
			SparkWrapper.isAdEnabled = true;
			
			// reload the menu screen if we're in it
			GameObject background = GameObject.Find( "Background" );
			if ( background != null && background.GetComponent<MenuScreen>() )
			{
				ZaltevikUIManager.instance.isSceneLoading = true;
				Application.LoadLevel( 1 );
			}
		}
	}
}
