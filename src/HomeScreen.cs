/*
 * Builds two image buttons in Start, passes touches to them in Update and draws them in OnGUI. One
 * button opens a store search page. The other marks a scene load as pending and loads scene 1.
 */
using UnityEngine;
using zaltevik;


public class HomeScreen : MonoBehaviour
{
    private ZaltevikGUIImageButton mIButtonSolvoviaGames;
    private ZaltevikGUIImageButton mIButtonOpenSpark;

	// Use this for initialization
	void Start ()
	{
        // Both buttons share the same size and horizontal value and differ only in the second
        // position component.
        mIButtonSolvoviaGames  = new ZaltevikGUIImageButton(null, new Vector2(0.15f, 0.2f), new Vector2(0.7f, 0.2f), "Home/btn_nelphy_games", "Home/btn_nelphy_games_pressed", onNelphyGamesButtonPressed);
        mIButtonOpenSpark   = new ZaltevikGUIImageButton(null, new Vector2(0.15f, 0.3f), new Vector2(0.7f, 0.2f), "Home/btn_open_spark", "Home/btn_open_spark_pressed", onOpenSparkButtonPressed);

        mIButtonSolvoviaGames.setTouchableRect(0.1f, 0.3f, 0.8f, 0.4f);
        mIButtonOpenSpark.setTouchableRect(0.1f, 0.3f, 0.8f, 0.4f);

        // Fill value for Ad
        SparkWrapper.isAdEnabled = (PlayerPrefs.GetInt("PREF_AD_ENABLED", 0) == 0);
        // The ad flag set just above is true when PREF_AD_ENABLED is missing or stored as 0, and
        // false for any other stored value.
        ZaltevikUtil.displayLogs    = false;
	}

    private void onNelphyGamesButtonPressed(object _cmd)
    {
        Application.OpenURL("https://market.android.com/search?q=nelphy&so=1&c=apps");
    }

    private void onOpenSparkButtonPressed(object _cmd)
    {
        // MenuScreen ignores touches and effect presses while this flag is set, and its Start
        // clears it once the new scene is ready.
        ZaltevikUIManager.instance.isSceneLoading = true;
        Application.LoadLevel(1);
    }

	// Update is called once per frame
	void Update ()
	{
        mIButtonSolvoviaGames.processTouch();
        mIButtonOpenSpark.processTouch();

		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

    void OnGUI()
    {
        mIButtonSolvoviaGames.draw();
        mIButtonOpenSpark.draw();
    }
}
