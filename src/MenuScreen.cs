/*
 * Lays out a panel of button slots. With ads enabled, slot 0 is a remove-ads purchase button and
 * the other slots show effect buttons, scrolled through the texture arrays by mEffectPosition
 * using the next and previous arrows. Pressing an effect turns the button's command into an effect
 * number. Effect 1 starts the native Android view, and any other number is stored in currentEffect
 * before scene 2 loads. ZaltevikUIManager's isSceneLoading flag blocks input while a load is
 * pending.
 */
using UnityEngine;
using zaltevik;

public class MenuScreen : MonoBehaviour
{
    /// <summary>
    /// Read by SoundManager to index its sounds and timeSound arrays. It is set to the effect
    /// number minus 2.
    /// </summary>
    static public int currentEffect = 0;
    /// <summary>
    /// Static, so the scroll offset is kept when this scene is loaded again. It is added to the
    /// slot index to pick a texture.
    /// </summary>
    private static int mEffectPosition;

    private ZaltevikGUIPanel mEffectsPanel;
    private ZaltevikGUIImageButton[] mEffectsImageButton;
    private ZaltevikGUIImageButton mIButtonNext;
    private ZaltevikGUIImageButton mIButtonPrevious;

    private Texture2D[] textureButtonArray;
    private Texture2D[] textureButtonPressedArray;

    private void loadMenuTextures()
    {
        // Indices 0 to 6 are filled below. The array length also sets the scroll limits in
        // onNextButtonPressed and OnGUI.
        textureButtonArray = new Texture2D[8];
        textureButtonPressedArray = new Texture2D[textureButtonArray.Length];

        textureButtonArray[0] = ZaltevikGUIUtil.loadTexture("Menu/btn_spark");
        textureButtonPressedArray[0] = ZaltevikGUIUtil.loadTexture("Menu/btn_spark_pressed");

        textureButtonArray[1] = ZaltevikGUIUtil.loadTexture("Menu/btn_firework");
        textureButtonPressedArray[1] = ZaltevikGUIUtil.loadTexture("Menu/btn_firework_pressed");

        textureButtonArray[2] = ZaltevikGUIUtil.loadTexture("Menu/btn_sparkle_spray");
        textureButtonPressedArray[2] = ZaltevikGUIUtil.loadTexture("Menu/btn_sparkle_spray_pressed");

        textureButtonArray[3] = ZaltevikGUIUtil.loadTexture("Menu/btn_harmonic_flow");
        textureButtonPressedArray[3] = ZaltevikGUIUtil.loadTexture("Menu/btn_harmonic_flow_pressed");

        textureButtonArray[4] = ZaltevikGUIUtil.loadTexture("Menu/btn_dynamic_explosion");
        textureButtonPressedArray[4] = ZaltevikGUIUtil.loadTexture("Menu/btn_dynamic_explosion_pressed");

        textureButtonArray[5] = ZaltevikGUIUtil.loadTexture("Menu/btn_emerald_glow");
        textureButtonPressedArray[5] = ZaltevikGUIUtil.loadTexture("Menu/btn_emerald_glow_pressed");

        textureButtonArray[6] = ZaltevikGUIUtil.loadTexture("Menu/btn_shiny_circles");
        textureButtonPressedArray[6] = ZaltevikGUIUtil.loadTexture("Menu/btn_shiny_circles_pressed");
    }

	// Use this for initialization
	void Start ()
	{
        loadMenuTextures();
        
        mEffectsPanel = new ZaltevikGUIPanel(new Vector2(-0.145f, 0.25f), new Vector2(0.9f, 0.65f));
        Rect[] tRect = ZaltevikGUIUtil.RectQuadrillageInRect(mEffectsPanel.rect, 7, 1, 0.01f);

        // The number of slots follows tRect.Length, and the scrolling math treats that length as
        // the number of visible slots.
        mEffectsImageButton = new ZaltevikGUIImageButton[tRect.Length];
        // First effect is the button to remove Ad
        ZaltevikGUIPanel tPanel = new ZaltevikGUIPanel(mEffectsPanel, tRect[0]);
        mEffectsImageButton[0] = new ZaltevikGUIImageButton(tPanel, Vector2.zero, SparkWrapper.isAdEnabled ? new Vector2(1.455f, 1.28f) : new Vector2(1.45f, 1.26f), ZaltevikGUIUtil.loadTexture("Menu/btn_remove_ads"), ZaltevikGUIUtil.loadTexture("Menu/btn_remove_ads_pressed"), onNoMoreAdsPressed, null);
        mEffectsImageButton[0].setTouchableRect(0.25f, 0.2f, 0.5f, 0.65f);

        // All other effects
        for (int i = 1; i < tRect.Length; i++)
        {
            tPanel = new ZaltevikGUIPanel(mEffectsPanel, tRect[i]);
            // Slot i first shows texture i-1 with command i. updateEffectsImageButton then
            // reassigns both according to the ad state and the scroll offset.
            mEffectsImageButton[i] = new ZaltevikGUIImageButton(tPanel, Vector2.zero, new Vector2(1.45f, 1.26f), textureButtonArray[i - 1], textureButtonPressedArray[i - 1], onEffectButtonPressed, i);
            mEffectsImageButton[i].setTouchableRect(0.25f, 0.2f, 0.5f, 0.65f);
        }

        updateEffectsImageButton();

        mIButtonNext = new ZaltevikGUIImageButton(null, new Vector2(0.885f, 0.83f), new Vector2(0.08f, 0.08f), ZaltevikGUIUtil.loadTexture("Menu/btn_next"), null, onNextButtonPressed);
        mIButtonPrevious = new ZaltevikGUIImageButton(null, new Vector2(0.885f, 0.26f), new Vector2(0.08f, 0.08f), ZaltevikGUIUtil.loadTexture("Menu/btn_previous"), null, onPreviousButtonPressed);

        // Init banner Ad
        SparkWrapper.getInstance().createBanner();
        SparkWrapper.getInstance().showBanner();

        ZaltevikUIManager.instance.isSceneLoading = false;
	}

    /// <summary>
    /// With ads on, adjustIndex is 1, so slot 0 keeps the remove-ads button and slot i shows
    /// texture mEffectPosition+i-1. With ads off, slot 0 also becomes an effect button showing
    /// texture mEffectPosition+i, and its remove-ads callback is replaced. The command is always
    /// mEffectPosition+i. For example, at offset 0 with ads on, slot 1 gets texture 0 and command
    /// 1. With ads off, slot 0 gets texture 0 and command 0, which onEffectButtonPressed shifts to
    /// 1.
    /// </summary>
    public void updateEffectsImageButton()
    {
        int adjustIndex = SparkWrapper.isAdEnabled ? 1 : 0;
        for (int i = adjustIndex; i < mEffectsImageButton.Length; i++)
        {
            mEffectsImageButton[i].setTextures(textureButtonArray[mEffectPosition + i - adjustIndex], textureButtonPressedArray[mEffectPosition + i - adjustIndex]);
            mEffectsImageButton[i].setOnButtonPressed(onEffectButtonPressed);
            mEffectsImageButton[i].setCommand(mEffectPosition + i);
        }
    }

    private void onNextButtonPressed(object _cmd)
    {
        // Scrolling stops once the last visible slot would pass the end of the texture array;
        // with ads off every slot shows an effect, so that is one step earlier, as in OnGUI.
        if (mEffectPosition + mEffectsImageButton.Length < textureButtonArray.Length - (SparkWrapper.isAdEnabled ? 0 : 1))
        {
            // If tRect held 7 rects, then with ads on 0+7<8 allows one step to offset 1, where
            // 1+7<8 fails. With ads off, 0+7<7 already fails.
            mEffectPosition++;
            updateEffectsImageButton();
        }
    }

    private void onPreviousButtonPressed(object _cmd)
    {
        // The offset never drops below 0, which keeps the texture index at least 0.
        if (mEffectPosition > 0)
        {
            mEffectPosition--;
            updateEffectsImageButton();
        }
    }
    
    private void onNoMoreAdsPressed(object _cmd)
    {
        // Passes this item id to the Java in-app purchase dialog through SparkWrapper.
        SparkWrapper.getInstance().startInAppDialog("iap_spark_remove_ads");
    }

    // Command is the ID number of the effect (-1 the cause index begin at 0 and button remove ad is 0)
    private void onEffectButtonPressed(object _cmd)
    {
        // Drops presses that arrive after a scene load has been requested, so one press cannot
        // trigger a second load.
        if (ZaltevikUIManager.instance.isSceneLoading)
        {
            return;
        }

        int effectPressed = (int)_cmd;
        int adjustIndex = ((SparkWrapper.isAdEnabled) ? 0 : 1);
        // Adding 1 when ads are off lines up both layouts: texture 0 always ends up as effect 1.
        effectPressed += adjustIndex;
        
        SparkWrapper.getInstance().trackEvent("Spark", SystemInfo.deviceUniqueIdentifier + "ELaunch", "ELaunch" + effectPressed, 0);

        if (effectPressed == 1)
        {
            // No scene change happens here, so isSceneLoading stays false and the menu keeps
            // taking input.
            SparkWrapper.getInstance().launchSparkAndroid();
            SparkWrapper.getInstance().hideBanner();
        }
        else
        {
            // With ads on at offset 0, slot 2 sends command 2, giving effect 2 and currentEffect
            // 0.
            currentEffect = effectPressed - 2;
            ZaltevikUIManager.instance.isSceneLoading = true;
            Application.LoadLevel(2);
        }   
    }

	// Update is called once per frame
	void Update ()
	{
        // Touches are ignored while a load is pending, but Escape below still quits.
        if (!ZaltevikUIManager.instance.isSceneLoading)
        {
            mEffectsPanel.processTouch();
            mIButtonNext.processTouch();
            mIButtonPrevious.processTouch();
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
	}

    void OnGUI()
    {
        mEffectsPanel.draw();

        // This is one past the last texture index the slots reach when ads are off, and the same
        // value the next-arrow check uses.
        int totalShow = mEffectPosition + mEffectsImageButton.Length;
        int totalEffects = textureButtonArray.Length;
        int adjustIndex;

        if (!SparkWrapper.isAdEnabled)
        {
            adjustIndex = 1;
        }
        else
        {
            adjustIndex = 0;
        }

        // Matches onNextButtonPressed: the arrow hides one step earlier when ads are off.
        if (totalShow < (totalEffects - adjustIndex))
        {
            mIButtonNext.draw();
        }

        // The previous arrow appears only after scrolling, matching the limit in
        // onPreviousButtonPressed.
        if (mEffectPosition != 0)
        {
            mIButtonPrevious.draw();
        }
    }
}
