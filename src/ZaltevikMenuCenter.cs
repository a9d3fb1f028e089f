/*
 * Drives the main menu's centre screen: a share image, Facebook and Twitter buttons, sound and
 * music toggles, and more-games and no-more-ads buttons. Subclasses may call the protected setters
 * to supply texture names, positions and sizes, which only take effect if set before
 * preInitScreen. preInitScreen fills any unset normal texture with a default, builds every widget,
 * then picks the entry screen from static flags set by the game scene: a direct jump to the world
 * or level screen, or an animated move to the world screen. postDrawScreen draws the widgets and
 * preProcessTouch passes touches to the buttons, and the sound and music icons are re-synced after
 * every toggle.
 */
using UnityEngine;
using zaltevik;

public class ZaltevikMenuCenter : ZaltevikGUIMenuScreen 
{
	/// <summary>
	/// Read by the jump calls in preInitScreen as the source screen of each move.
	/// </summary>
	public static string screenName;
	
	public static bool zaltevikAccountLaunched;
	
	/// <summary>
	/// Static, so it survives scene reloads and the application stats are sent only on the first
	/// menu load of the process.
	/// </summary>
	private static bool firstLaunch = true;
	
	private ZaltevikGUISprite mSpriteShare;
	
	private ZaltevikGUIImageButton mIButtonFacebook;
	private ZaltevikGUIImageButton mIButtonTwitter;
	
	private ZaltevikGUIImageButton mIButtonSound;
	private ZaltevikGUIImageButton mIButtonMusic;
	private ZaltevikGUIImageButton mIButtonMoreGames;
	private ZaltevikGUIImageButton mIButtonNoMoreAds;
	
	
	
	private Texture2D textureButtonSound;
	private Texture2D textureButtonSoundPressed;
	private Texture2D textureButtonSoundDisabled;
	private Texture2D textureButtonSoundDisabledPressed;
	private Texture2D textureButtonMusic;
	private Texture2D textureButtonMusicPressed;
	private Texture2D textureButtonMusicDisabled;
	private Texture2D textureButtonMusicDisabledPressed;
	
	private Texture2D textureSocialShare;	
	private Texture2D textureSocialFacebook;
	private Texture2D textureSocialFacebookPressed;	
	private Texture2D textureSocialTwitter;
	private Texture2D textureSocialTwitterPressed;
	
	private Vector2 positionSocialShare;
	private Vector2 positionSocialFacebook;	
	private Vector2 positionSocialTwitter;
	
	private Vector2 sizeSocialShare;
	private Vector2 sizeSocialFacebook;	
	private Vector2 sizeSocialTwitter;
	
	private Texture2D textureMoreGames;
	private Texture2D textureMoreGamesPressed;
	private Texture2D textureNoMoreAds;
	private Texture2D textureNoMoreAdsPressed;
	
	private Vector2 sizeNoMoreAds;
			
	
	public override void preDefineScreen()
	{			
		// Uses the runtime type, so a subclass registers under its own name, and makes this screen
		// the menu's current one.
		screenName = this.GetType().ToString();
		setScreenPosition(0.0f, 0.0f);
		ZaltevikGUIMenu.instance.setCurrentScreen(this);
	}		
	
	/// <summary>
	/// Loads both states of each toggle; if left unset, preInitScreen supplies defaults only for
	/// the normal and disabled images, not the pressed ones.
	/// </summary>
	protected virtual void setTextureSoundButtons(string _sound, string _soundPressed, string _soundDisabled,string _soundDisabledPressed, string _music, string _musicPressed,string _musicDisabled,string _musicDisabledPressed)
	{
		textureButtonSound = ZaltevikGUIUtil.loadTexture(_sound);
		textureButtonSoundPressed = ZaltevikGUIUtil.loadTexture(_soundPressed);
		textureButtonSoundDisabled = ZaltevikGUIUtil.loadTexture(_soundDisabled);
		textureButtonSoundDisabledPressed = ZaltevikGUIUtil.loadTexture(_soundDisabledPressed);
		textureButtonMusic = ZaltevikGUIUtil.loadTexture(_music);
		textureButtonMusicPressed = ZaltevikGUIUtil.loadTexture(_musicPressed);
		textureButtonMusicDisabled = ZaltevikGUIUtil.loadTexture(_musicDisabled);
		textureButtonMusicDisabledPressed = ZaltevikGUIUtil.loadTexture(_musicDisabledPressed);
	}
	
	protected virtual void setTextureSocialButtons(string _share, string _facebook,string _facebookPressed, string _twitter, string _twitterPressed)
	{
		textureSocialShare = ZaltevikGUIUtil.loadTexture(_share);
		textureSocialFacebook = ZaltevikGUIUtil.loadTexture(_facebook);
		textureSocialFacebookPressed = ZaltevikGUIUtil.loadTexture(_facebookPressed);
		textureSocialTwitter = ZaltevikGUIUtil.loadTexture(_twitter);
		textureSocialTwitterPressed = ZaltevikGUIUtil.loadTexture(_twitterPressed);		
	}
	
	/// <summary>
	/// Vector2.zero means unset: preInitScreen swaps it for a built-in default, so a button cannot
	/// be placed exactly at the origin through this setter.
	/// </summary>
	protected virtual void setPositionSocialButtons(Vector2 _share, Vector2 _facebook, Vector2 _twitter)
	{		
		positionSocialShare = _share;
		positionSocialFacebook = _facebook;
		positionSocialTwitter = _twitter;
	}
	
	protected virtual void setSizeSocialButtons(Vector2 _share, Vector2 _facebook, Vector2 _twitter)
	{		
		sizeSocialShare = _share;
		sizeSocialFacebook = _facebook;
		sizeSocialTwitter = _twitter;
	}
	
	protected virtual void setMoreGamesTexture(string _moreGames, string _moreGamesPressed)
	{
		textureMoreGames = ZaltevikGUIUtil.loadTexture(_moreGames);
		textureMoreGamesPressed = ZaltevikGUIUtil.loadTexture(_moreGamesPressed);	
	}
	
	protected virtual void setNoMoreAdsTexture(string _noMoreAds, string _noMoreAdsPressed, Vector2 _noMoreAdsSize)
	{
		textureNoMoreAds = ZaltevikGUIUtil.loadTexture(_noMoreAds);
		textureNoMoreAdsPressed = ZaltevikGUIUtil.loadTexture(_noMoreAdsPressed);
		sizeNoMoreAds = _noMoreAdsSize;
	}
	
	 
	public override void preInitScreen()
	{				
		// Only textures still null get a default, so values from the setters called earlier take
		// precedence.
		if(textureButtonSound == null)
		{
			textureButtonSound = ZaltevikGUIUtil.loadTexture("default_btn_sound");
		}
		if(textureButtonSoundDisabled == null)
		{
			textureButtonSoundDisabled = ZaltevikGUIUtil.loadTexture("default_btn_sound_disabled");
		}
		if(textureButtonMusic == null)
		{
			textureButtonMusic = ZaltevikGUIUtil.loadTexture("default_btn_music");
		}
		if(textureButtonMusicDisabled == null)
		{
			textureButtonMusicDisabled = ZaltevikGUIUtil.loadTexture("default_btn_music_disabled");
		}
		if(textureSocialShare == null)
		{
			textureSocialShare = ZaltevikGUIUtil.loadTexture("default_img_share");
		}
		if(textureSocialFacebook == null)
		{
			textureSocialFacebook = ZaltevikGUIUtil.loadTexture("default_btn_facebook");
		}
		if(textureSocialTwitter == null)
		{
			textureSocialTwitter = ZaltevikGUIUtil.loadTexture("default_btn_twitter");
		}
		if(textureMoreGames == null)
		{
			textureMoreGames = ZaltevikGUIUtil.loadTexture("default_btn_more_games");
		}
		if(textureNoMoreAds == null)
		{
			textureNoMoreAds = ZaltevikGUIUtil.loadTexture("default_btn_no_more_ads");
		}
		
		//SOCIAL
		mSpriteShare = new ZaltevikGUISprite(
					null, 
					(positionSocialShare == Vector2.zero) ? new Vector2(0.06f, 0.85f):positionSocialShare, 
					(sizeSocialShare == Vector2.zero)?new Vector2(0.17f, 0.17f):sizeSocialShare, 					
					textureSocialShare);
		// Defaults when position or size is still zero: Facebook at (-0.05, 0.75) and Twitter at
		// (0.07, 0.75), both 0.25 by 0.18; the share image above sits at (0.06, 0.85), 0.17
		// square.
		mIButtonFacebook = new ZaltevikGUIImageButton(
					null, 
					(positionSocialFacebook == Vector2.zero) ? new Vector2(-0.05f, 0.75f):positionSocialFacebook,
					(sizeSocialFacebook == Vector2.zero)?new Vector2(0.25f, 0.18f):sizeSocialFacebook, 					
					textureSocialFacebook,					
					textureSocialFacebookPressed,
					onFacebookButtonPressed);		
		mIButtonTwitter = new ZaltevikGUIImageButton(
					null, 
					(positionSocialTwitter == Vector2.zero) ? new Vector2(0.07f, 0.75f):positionSocialTwitter,
					(sizeSocialTwitter == Vector2.zero)?new Vector2(0.25f, 0.18f):sizeSocialTwitter, 					
					textureSocialTwitter,					
					textureSocialTwitterPressed,
					onTwitterButtonPressed);
		mIButtonFacebook.setTouchableRect(0.32f, 0.0f, 0.38f, 1.0f);
		mIButtonTwitter.setTouchableRect(0.32f, 0.0f, 0.38f, 1.0f);
		//SOUNDS		
		mIButtonSound = new ZaltevikGUIImageButton(
					null, 
					new Vector2(0.75f, 0.05f),
					new Vector2(0.15f, 0.15f), 					
					textureButtonSound,					
					textureButtonSoundPressed,
					onSoundButtonPressed);		
		// Unlike the social buttons, sound and music use fixed positions and sizes; only their
		// textures change later, in updateSoundButtonsState.
		mIButtonMusic = new ZaltevikGUIImageButton(
					null, 
					new Vector2(0.85f, 0.05f),
					new Vector2(0.15f, 0.15f), 					
					textureButtonMusic,					
					textureButtonMusicPressed,
					onMusicButtonPressed);
		mIButtonSound.setTouchableRect(0.2f, 0.0f, 0.6f, 1.0f);
		mIButtonMusic.setTouchableRect(0.2f, 0.0f, 0.6f, 1.0f);
		//MORE GAMES / NO MORE ADS
		mIButtonMoreGames = new ZaltevikGUIImageButton(
					null, 
					Vector2.zero,
					new Vector2(0.15f, 0.15f*Screen.width/Screen.height), 					
					textureMoreGames,					
					textureMoreGamesPressed,
					onMoreGamesPressed);
		// The more-games button above is 0.15 wide and 0.15*width/height tall, with the float
		// multiply done first; on a 1280x720 screen that is 192/720, about 0.267, and 0.15*1280
		// and 0.267*720 both give 192. This button uses sizeNoMoreAds, or 0.24 by 0.1 when unset.
		mIButtonNoMoreAds = new ZaltevikGUIImageButton(
					null, 
					new Vector2(0.4f, 0.0f),
					(sizeNoMoreAds == Vector2.zero)?new Vector2(0.24f, 0.1f):sizeNoMoreAds, 					
					textureNoMoreAds,					
					textureNoMoreAdsPressed,
					onNoMoreAdsPressed);
		// Hidden once the banner is removed, but still built, since draw and touch are called on
		// it unconditionally.
		if(ZaltevikWrapper.getInstance().isBannerRemoved())
		{
			mIButtonNoMoreAds.setVisible(false);
		}
		
		// jumpToWorld (set after a world is won) jumps centre to world; jumpToLevel (set when
		// going home from a level) chains centre to world to level; otherwise the menu animates
		// from centre to world. Each flag is cleared so a later load starts normally, and if both
		// are set jumpToWorld wins and jumpToLevel stays set.
		if(ZaltevikMenuWorld.jumpToWorld)
		{
			ZaltevikGUIMenu.instance.jumpToScreen(screenName, ZaltevikMenuWorld.screenName);		
			ZaltevikMenuWorld.jumpToWorld = false;
		}
		else if(ZaltevikMenuLevel.jumpToLevel)
		{
			ZaltevikGUIMenu.instance.jumpToScreen(screenName, ZaltevikMenuWorld.screenName);		
			ZaltevikGUIMenu.instance.jumpToScreen(ZaltevikMenuWorld.screenName, ZaltevikMenuLevel.screenName);
			ZaltevikMenuLevel.jumpToLevel = false;
		}
		else
		{
			StartCoroutine(ZaltevikGUIMenu.instance.initMoveToScreen(screenName, ZaltevikMenuWorld.screenName));
		}
		// Runs on every menu load: unpauses the game and asks the stats manager to send its saved
		// data.
		ZaltevikPauseManager.instance.UnPauseGame();
		ZaltevikStatsManager.instance.sendAllSavedData();
		if(firstLaunch)
		{
			firstLaunch = false;
			ZaltevikStatsManager.instance.StartSendApplicationData();
		}
		ZaltevikAudioManager.instance.PlaySound("intro_loop", ZaltevikAudioManager.SOUND_TYPE.LOOP);
		// Sets icons to match the current audio settings before anything is drawn.
		updateSoundButtonsState();
	}
	
	/// <summary>
	/// Picks the enabled or disabled texture pair for each toggle from the audio manager's current
	/// state.
	/// </summary>
	private void updateSoundButtonsState()
	{
		if(ZaltevikAudioManager.instance.isSoundEnabled())
		{
			mIButtonSound.setTextures(textureButtonSound, textureButtonSoundPressed);
		}
		else
		{	
			mIButtonSound.setTextures(textureButtonSoundDisabled, textureButtonSoundDisabledPressed);
		}
		if(ZaltevikAudioManager.instance.isMusicEnabled())
		{
			mIButtonMusic.setTextures(textureButtonMusic, textureButtonMusicPressed);
		}
		else
		{	
			mIButtonMusic.setTextures(textureButtonMusicDisabled, textureButtonMusicDisabledPressed);
		}
	}
	
	protected void onAccountPressed(object _command)
	{
		zaltevikAccountLaunched = true;
		ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
		ZaltevikWrapper.getInstance().launchZaltevikAccount();		
	}
	
	private void onFacebookButtonPressed(object _command)
	{		
		ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.INTERRUPTABLE);
		ZaltevikSocialManager.instance.PostShare(ZaltevikSocialManager.SOCIAL_NETWORK.FACEBOOK);				
	}
	
	private void onTwitterButtonPressed(object _command)
	{		
		ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
		ZaltevikSocialManager.instance.PostShare(ZaltevikSocialManager.SOCIAL_NETWORK.TWITTER);		
	}
	
	/// <summary>
	/// The audio manager flips the setting, and the icons are refreshed right after so they show
	/// the new state.
	/// </summary>
	private void onSoundButtonPressed(object _command)
	{			
		ZaltevikAudioManager.instance.onSoundButtonPressed();
		updateSoundButtonsState();
	}
	
	private void onMusicButtonPressed(object _command)
	{			
		ZaltevikAudioManager.instance.onMusicButtonPressed();
		updateSoundButtonsState();
	}
	
	private void onMoreGamesPressed(object _command)
	{			
		ZaltevikWrapper.getInstance().launchZaltevikReferenceList();
	}
	
	private void onNoMoreAdsPressed(object _command)
	{			
		// Opens the wrapper's banner-removal popup with the share image, link and description,
		// passing the share message twice.
		ZaltevikWrapper.getInstance().showPopupDisableBanner(ZaltevikConstants.URL_FACEBOOK_IMAGE, ZaltevikSocialManager.instance.getLinkToShare(), ZaltevikConstants.DESCRIPTION, ZaltevikSocialManager.instance.getShareMessage(), ZaltevikSocialManager.instance.getShareMessage());
	}
	
	
	public override void postDrawScreen()
	{
		
		// The share image is drawn after the Facebook and Twitter buttons, and every widget is
		// drawn even when hidden, so visibility is handled by each widget.
		mIButtonFacebook.draw();
		mIButtonTwitter.draw();		
		mSpriteShare.draw();
			
		mIButtonSound.draw();
		mIButtonMusic.draw();
		mIButtonMoreGames.draw();
		mIButtonNoMoreAds.draw();		
	}

	/// <summary>
	/// Routes touches to the six buttons in the same groups as drawing; the share image takes none,
	/// and the no-more-ads button is processed even when hidden.
	/// </summary>
	public override void preProcessTouch()
	{
		//SOCIAL
		mIButtonFacebook.processTouch();
		mIButtonTwitter.processTouch();
		//SOUND
		mIButtonSound.processTouch();
		mIButtonMusic.processTouch();
		//MORE GAMES / NO MORE ADS		
		mIButtonMoreGames.processTouch();
		mIButtonNoMoreAds.processTouch();
	}
}
