/*
 * Builds and runs an immediate-mode level interface: a level label, a pause/replay button group
 * with three top stars, a win popup, a fail popup and a pause menu, all placed in normalized
 * screen coordinates. Subclasses hook in through gameDefineTextures, gamePreStart, gamePostStart,
 * gameUpdate and gameOnGUI. Start first lets gameDefineTextures load textures, fills any
 * still-null unpressed texture with a default, and then builds the widget trees. Update then
 * routes touches to the panels and OnGUI draws them each frame. StartShowPopup and
 * StartUpdateStarTexture run coroutines on this component, and the navigation handlers stop all of
 * them.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Subclasses customise textures and layout through the protected setters and the two override
/// flags. Those calls have effect only if made inside the hooks that Start calls before it reads
/// the values.
/// </summary>
public class ZaltevikGameGUIManager : MonoBehaviour {

	/// <summary>
	/// Picks the game-button layout: HORIZONTAL puts replay and pause side by side, and VERTICAL
	/// stacks pause above replay in a narrow column.
	/// </summary>
	public enum GAME_BUTTONS_ORIENTATION { HORIZONTAL, VERTICAL }

	/// <summary>
	/// Built once in Start from the current world and level. It is not refreshed afterwards.
	/// </summary>
	protected zaltevik.ZaltevikGUILabel mLabelCurrentLevel;
	/// <summary>
	/// Created in Start, parked off-screen above and slid in by StartShowPopupWithDelay when the
	/// game state is LOST.
	/// </summary>
	protected zaltevik.ZaltevikGUIPanel mPanelPopupFail;
	/// <summary>
	/// Slid in on WON or WON_WORLD. When its slide ends, onCongratulationPopupMoveInsideFinished
	/// starts the star animation.
	/// </summary>
	protected zaltevik.ZaltevikGUIPanel mPanelPopupCongratulation;
	/// <summary>
	/// Update, OnGUI, onPauseButtonPressed and StartShowPopupWithDelay all dereference it, so a
	/// subclass that sets overrideGameButtons must create it itself.
	/// </summary>
	protected zaltevik.ZaltevikGUIPanel mPanelGameButtons;
	/// <summary>
	/// Holds three star sprites. displayStarTexture uses NB_STAR_TAKEN as an index into this
	/// panel's children.
	/// </summary>
	protected zaltevik.ZaltevikGUIPanel mPanelTopStars;
	/// <summary>
	/// Hidden at the end of Start and shown only while the game is paused through
	/// onPauseButtonPressed.
	/// </summary>
	protected zaltevik.ZaltevikGUIPanel mPanelPause;
	/// <summary>
	/// Three sprites that start at opacity zero. StartShowPopup and displayStarPopup index them by
	/// star count, so the array must exist before either runs.
	/// </summary>
	protected zaltevik.ZaltevikGUISprite[] mSpriteStarsCongratulation;
	/// <summary>
	/// When true, Start skips building the default contents of both popups and the star sprites. It
	/// must be set by gamePreStart or earlier to have effect.
	/// </summary>
	protected bool overridePopups = false;
	/// <summary>
	/// When true, Start skips the default pause/replay panel and top stars. It must be set by
	/// gamePreStart or earlier.
	/// </summary>
	protected bool overrideGameButtons = false;

	////////////////////////////////////////////////////////////////////////////////////////

	protected Texture2D textureLevelStar;
	/// <summary>
	/// A star that has not been earned. It is the starting texture for every star sprite.
	/// </summary>
	protected Texture2D textureLevelStarDisabled;
	/// <summary>
	/// Position and size of the win popup's star row inside that popup. Zero in either means the
	/// built-in default is used.
	/// </summary>
	protected Vector2 positionStar;
	protected Vector2 sizeStar;
	
	//////////////////////////////////////////////////////////////////////////////////////

	private float popupSize = 0.8f;
	/// <summary>
	/// Textures for the two popup banners and their shared background. Start loads a default for
	/// any that are still null.
	/// </summary>
	protected Texture2D texturePopupSpriteFailed;
	protected Texture2D texturePopupSpriteCongratulation;
	protected Texture2D texturePopupSpriteBackground;
	

	/// <summary>
	/// Sprite positions inside the popups. Zero and the default are both Vector2.zero, so leaving
	/// these unset places the sprite at the popup's origin.
	/// </summary>
	protected Vector2 positionPopupSpriteFailed;
	protected Vector2 positionPopupSpriteCongratulation;
	protected Vector2 positionPopupSpriteBackground;

	//////////////////////////////////////////////////////////////////////////////////////

	protected Texture2D textureSocialButtonFacebook;
	/// <summary>
	/// Pressed variants get no default in Start, so they keep whatever setTextureSocialButtons
	/// assigned.
	/// </summary>
	protected Texture2D textureSocialButtonFacebookPressed;
	protected Texture2D textureSocialButtonTwitter;
	protected Texture2D textureSocialButtonTwitterPressed;
	
	//////////////////////////////////////////////////////////////////////////////////////
	
	protected Texture2D textureGameButtonPause;
	/// <summary>
	/// Textures for the always-visible in-game pause and replay buttons.
	/// </summary>
	protected Texture2D textureGameButtonPausePressed;
	protected Texture2D textureGameButtonReplay;
	protected Texture2D textureGameButtonReplayPressed;

	/// <summary>
	/// Shared by both popups. Home, replay and next each have a normal and a pressed texture.
	/// </summary>
	protected Texture2D texturePopupButtonHome;
	protected Texture2D texturePopupButtonHomePressed;
	protected Texture2D texturePopupButtonReplay;
	protected Texture2D texturePopupButtonReplayPressed;
	protected Texture2D texturePopupButtonNext;
	protected Texture2D texturePopupButtonNextPressed;

	/// <summary>
	/// The four pause-menu buttons, laid out in a two-by-two grid in Start.
	/// </summary>
	protected Texture2D texturePauseButtonResume;
	protected Texture2D texturePauseButtonResumePressed;
	protected Texture2D texturePauseButtonHome;
	protected Texture2D texturePauseButtonHomePressed;
	protected Texture2D texturePauseButtonReplay;
	protected Texture2D texturePauseButtonReplayPressed;
	protected Texture2D texturePauseButtonSkipLevel;
	protected Texture2D texturePauseButtonSkipLevelPressed;

	/// <summary>
	/// Enabled and disabled pairs for the sound and music toggles. updateSoundButtonsState picks a
	/// pair from the audio manager's current state.
	/// </summary>
	protected Texture2D textureButtonSound;
	protected Texture2D textureButtonSoundPressed;
	protected Texture2D textureButtonSoundDisabled;
	protected Texture2D textureButtonSoundDisabledPressed;
	protected Texture2D textureButtonMusic;
	protected Texture2D textureButtonMusicPressed;
	protected Texture2D textureButtonMusicDisabled;
	protected Texture2D textureButtonMusicDisabledPressed;

	/// <summary>
	/// Pause panel placement. A zero position or size falls back to (0.05, 0.2) or (0.9, 0.8) in
	/// Start.
	/// </summary>
	protected Vector2 menuPausePosition;
	protected Vector2 menuPauseSize;

	//////////////////////////////////////////////////////////
	private Vector2 nextPosition;
	/// <summary>
	/// Popup button positions shared by both popups. Zero means each popup uses its own per-button
	/// default, so the same stored value moves the button in both popups.
	/// </summary>
	private Vector2 homePosition;
	private Vector2 replayPosition;
	private Vector2 facebookPosition;
	private Vector2 twitterPosition;

	/// <summary>
	/// Popup button sizes. Zero selects the per-popup default in the same way as the positions.
	/// </summary>
	private Vector2 nextSize;
	private Vector2 homeSize;
	private Vector2 replaySize;
	private Vector2 facebookSize;
	private Vector2 twitterSize;

	/////////////////////////////////////////////////////////
	
	protected Texture2D textureNoMoreAds;
	/// <summary>
	/// The remove-ads button is added to each popup only while the banner has not been removed.
	/// </summary>
	protected Texture2D textureNoMoreAdsPressed;

	/// <summary>
	/// Read once in Start when the game-button panel is laid out. Changing it afterwards has no
	/// visible effect.
	/// </summary>
	private GAME_BUTTONS_ORIENTATION gameButtonsOrientation = GAME_BUTTONS_ORIENTATION.HORIZONTAL;

	/// <summary>
	/// The constructor does nothing. All setup happens in Start.
	/// </summary>
	public ZaltevikGameGUIManager() {
	}

	/// <summary>
	/// First hook in Start. Texture setters called here decide which defaults Start still has to
	/// load.
	/// </summary>
	public virtual void gameDefineTextures() {

	}

	/// <summary>
	/// Runs after the popup panels exist and their textures are final, but before their contents
	/// are built. This is the last point where the override flags and layout setters take effect.
	/// </summary>
	public virtual void gamePreStart() {
		
	}

	/// <summary>
	/// Runs at the very end of Start, once every panel exists and the pause panel is hidden.
	/// </summary>
	public virtual void gamePostStart() {
		
	}

	/// <summary>
	/// Called at the end of each Update, after all panels have processed touches.
	/// </summary>
	public virtual void gameUpdate() {

	}

	/// <summary>
	/// Called first in OnGUI, so anything it draws appears beneath the built-in panels.
	/// </summary>
	public virtual void gameOnGUI() {

	}

	/// <summary>
	/// Loads both star textures and stores the win popup's star-row placement. A zero position or
	/// size still selects the defaults.
	/// </summary>
	protected virtual void setTextureLevelStar(string _normal, string _disabled, Vector2 _positionStar, Vector2 _sizeStar) {
		textureLevelStar = ZaltevikGUIUtil.loadTexture(_normal);
		textureLevelStarDisabled = ZaltevikGUIUtil.loadTexture(_disabled);
		this.positionStar = _positionStar;
		this.sizeStar = _sizeStar;
	}

	/// <summary>
	/// Loads the fail banner, the win banner and the popup background. The parameter order must
	/// match this order.
	/// </summary>
	protected virtual void setTexturePopupSprite(string _spritePopupFail, string _spritePopupCongratulation, string _spritePopupBackground) {
		texturePopupSpriteFailed = ZaltevikGUIUtil.loadTexture(_spritePopupFail);
		texturePopupSpriteCongratulation = ZaltevikGUIUtil.loadTexture(_spritePopupCongratulation);
		texturePopupSpriteBackground = ZaltevikGUIUtil.loadTexture(_spritePopupBackground);
	}

	/// <summary>
	/// Stores the sprite offsets used when the popups are built in Start.
	/// </summary>
	protected virtual void setPositionPopupSprite(Vector2 _spritePopupFail, Vector2 _spritePopupCongratulation, Vector2 _spritePopupBackground) {
		positionPopupSpriteFailed = _spritePopupFail;
		positionPopupSpriteCongratulation = _spritePopupCongratulation;
		positionPopupSpriteBackground = _spritePopupBackground;
	}
	
	/// <summary>
	/// Loads the normal and pressed textures for both social buttons.
	/// </summary>
	protected virtual void setTextureSocialButtons(string _facebookButton, string _facebookButtonPressed, string _twitterButton, string _twitterButtonPressed) {
		this.textureSocialButtonFacebook = ZaltevikGUIUtil.loadTexture(_facebookButton);
		this.textureSocialButtonFacebookPressed = ZaltevikGUIUtil.loadTexture(_facebookButtonPressed);
		this.textureSocialButtonTwitter= ZaltevikGUIUtil.loadTexture(_twitterButton);
		this.textureSocialButtonTwitterPressed = ZaltevikGUIUtil.loadTexture(_twitterButtonPressed);
	}

	/// <summary>
	/// Loads the textures for the in-game replay and pause buttons.
	/// </summary>
	protected virtual void setTextureGameButtons(string _pauseButton, string _pauseButtonPressed, string _replayButton, string _replayButtonPressed) {
		this.textureGameButtonPause = ZaltevikGUIUtil.loadTexture(_pauseButton);
		this.textureGameButtonPausePressed = ZaltevikGUIUtil.loadTexture(_pauseButtonPressed);

		this.textureGameButtonReplay = ZaltevikGUIUtil.loadTexture(_replayButton);
		this.textureGameButtonReplayPressed = ZaltevikGUIUtil.loadTexture(_replayButtonPressed);
	}

	/// <summary>
	/// Loads the popup textures in pairs. The second argument becomes the pressed home texture.
	/// </summary>
	protected virtual void setTexturePopupGameButtons(string _homeButton, string _homeButtonReplay, string _replayButton, string _replayButtonPressed, string _nextButton, string _nextButtonPressed) {
		this.texturePopupButtonHome = ZaltevikGUIUtil.loadTexture(_homeButton);
		this.texturePopupButtonHomePressed = ZaltevikGUIUtil.loadTexture(_homeButtonReplay);
		this.texturePopupButtonReplay = ZaltevikGUIUtil.loadTexture(_replayButton);
		this.texturePopupButtonReplayPressed = ZaltevikGUIUtil.loadTexture(_replayButtonPressed);
		this.texturePopupButtonNext = ZaltevikGUIUtil.loadTexture(_nextButton);
		this.texturePopupButtonNextPressed = ZaltevikGUIUtil.loadTexture(_nextButtonPressed);
	}

	/// <summary>
	/// Loads the pause-menu textures in pairs: resume, home, replay, skip level.
	/// </summary>
	protected virtual void setTexturePauseButtons(string _resumeButton, string _resumeButtonPressed, string _homeButton, string _homeButtonPressed, string _replayButton, string _replayButtonPressed, string _skipLevelButton, string _skipLevelButtonPressed) {
		this.texturePauseButtonResume = ZaltevikGUIUtil.loadTexture(_resumeButton);
		this.texturePauseButtonResumePressed = ZaltevikGUIUtil.loadTexture(_resumeButtonPressed);
		this.texturePauseButtonHome = ZaltevikGUIUtil.loadTexture(_homeButton);
		this.texturePauseButtonHomePressed = ZaltevikGUIUtil.loadTexture(_homeButtonPressed);
		this.texturePauseButtonReplay = ZaltevikGUIUtil.loadTexture(_replayButton);
		this.texturePauseButtonReplayPressed = ZaltevikGUIUtil.loadTexture(_replayButtonPressed);
		this.texturePauseButtonSkipLevel = ZaltevikGUIUtil.loadTexture(_skipLevelButton);
		this.texturePauseButtonSkipLevelPressed = ZaltevikGUIUtil.loadTexture(_skipLevelButtonPressed);
	}

	/// <summary>
	/// Loads all eight sound and music toggle textures. updateSoundButtonsState switches between
	/// them.
	/// </summary>
	protected virtual void setTextureButtonSounds(string _sound, string _soundPressed, string _soundDisabled, string _soundDisabledPressed, string _music, string _musicPressed, string _musicDisabled, string _musicDisabledPressed){
		this.textureButtonSound = ZaltevikGUIUtil.loadTexture(_sound);
		this.textureButtonSoundPressed = ZaltevikGUIUtil.loadTexture(_soundPressed);
		this.textureButtonSoundDisabled = ZaltevikGUIUtil.loadTexture(_soundDisabled);
		this.textureButtonSoundDisabledPressed = ZaltevikGUIUtil.loadTexture(_soundDisabledPressed);
		this.textureButtonMusic = ZaltevikGUIUtil.loadTexture(_music);
		this.textureButtonMusicPressed = ZaltevikGUIUtil.loadTexture(_musicPressed);
		this.textureButtonMusicDisabled = ZaltevikGUIUtil.loadTexture(_musicDisabled);
		this.textureButtonMusicDisabledPressed = ZaltevikGUIUtil.loadTexture(_musicDisabledPressed);
	}

	/// <summary>
	/// Zero in either argument means the pause panel uses its built-in position or size.
	/// </summary>
	protected virtual void setMenuPausePositionAndSize(Vector2 _position, Vector2 _size) {
		this.menuPausePosition = _position;
		this.menuPauseSize = _size;
	}

	/// <summary>
	/// Start reads popupSize when it creates the popup panels, before gamePreStart runs. This
	/// therefore has effect only when called from gameDefineTextures.
	/// </summary>
	protected void setPopupSize(float _popupSize) {
		this.popupSize = _popupSize;
	}

	/// <summary>
	/// All five positions are shared by the win and fail popups. Zero keeps that popup's own
	/// default.
	/// </summary>
	protected void setPositionPopupElements(Vector2 _Next,Vector2 _Home,Vector2 _Replay ,Vector2 _Facebook, Vector2 _Twitter) {
		this.nextPosition = _Next;
		this.homePosition = _Home;
		this.replayPosition = _Replay;
		this.facebookPosition = _Facebook;
		this.twitterPosition = _Twitter;
	}

	/// <summary>
	/// Zero in any size keeps that button's default, which differs between the two popups for home
	/// and replay.
	/// </summary>
	protected void setSizePopupElements(Vector2 _Next,Vector2 _Home,Vector2 _Replay ,Vector2 _Facebook, Vector2 _Twitter) {
		this.nextSize = _Next;
		this.homeSize = _Home;
		this.replaySize = _Replay;
		this.facebookSize = _Facebook;
		this.twitterSize = _Twitter;
	}

	/// <summary>
	/// Loads the remove-ads button textures. Start supplies only the unpressed default.
	/// </summary>
	protected virtual void setNoMoreAdsTexture(string _noMoreAds, string _noMoreAdsPressed){
		textureNoMoreAds = ZaltevikGUIUtil.loadTexture(_noMoreAds);
		textureNoMoreAdsPressed = ZaltevikGUIUtil.loadTexture(_noMoreAdsPressed);
	}

	/// <summary>
	/// Must be called by gamePreStart or earlier, since the game buttons are laid out right after
	/// that hook.
	/// </summary>
	protected virtual void setGameButtonsOrientation(GAME_BUTTONS_ORIENTATION _gameButtonsOrientation){
		this.gameButtonsOrientation = _gameButtonsOrientation;
	}

	/// <summary>
	/// The order matters: textures first, then fallbacks, then popup panels, then gamePreStart,
	/// then widgets that read the textures and layout fields, then gamePostStart.
	/// </summary>
	void Start () {

		// Runs before the null checks below, so textures a subclass loads here replace the
		// defaults.
		gameDefineTextures();

		// Each unpressed texture that is still null gets a named default. Pressed variants are
		// left as they were set.
		if(textureLevelStar == null){
			textureLevelStar = ZaltevikGUIUtil.loadTexture("default_img_level_star");
		}

		if(textureLevelStarDisabled == null){
			textureLevelStarDisabled = ZaltevikGUIUtil.loadTexture("default_img_level_star_disabled");
		}

		if(texturePopupSpriteFailed == null){
			texturePopupSpriteFailed = ZaltevikGUIUtil.loadTexture("default_popup_img_sprite_mission_failed");
		}

		if(texturePopupSpriteCongratulation == null){
			texturePopupSpriteCongratulation = ZaltevikGUIUtil.loadTexture("default_popup_img_sprite_mission_congratulation");
		}

		if(texturePopupSpriteBackground == null){
			texturePopupSpriteBackground = ZaltevikGUIUtil.loadTexture("default_popup_img_sprite_background");
		}

		if(textureSocialButtonFacebook == null){
			textureSocialButtonFacebook = ZaltevikGUIUtil.loadTexture("default_btn_facebook");
		}

		if(textureSocialButtonTwitter == null){
			textureSocialButtonTwitter = ZaltevikGUIUtil.loadTexture("default_btn_twitter");
		}

		if(textureGameButtonPause == null){
			textureGameButtonPause = ZaltevikGUIUtil.loadTexture("default_popup_picto_pause");
		}

		if(textureGameButtonReplay == null){
			textureGameButtonReplay = ZaltevikGUIUtil.loadTexture("default_popup_picto_replay");
		}

		if(texturePopupButtonHome == null){
			texturePopupButtonHome = ZaltevikGUIUtil.loadTexture("default_popup_picto_home");
		}

		if(texturePopupButtonReplay == null){
			texturePopupButtonReplay = ZaltevikGUIUtil.loadTexture("default_popup_picto_replay");
		}

		if(texturePopupButtonNext == null){
			texturePopupButtonNext = ZaltevikGUIUtil.loadTexture("default_popup_picto_next");
		}

		if(texturePauseButtonResume == null){
			texturePauseButtonResume = ZaltevikGUIUtil.loadTexture("default_btn_pause_resume");
		}

		if(texturePauseButtonHome == null){
			texturePauseButtonHome = ZaltevikGUIUtil.loadTexture("default_btn_pause_menu");
		}

		if(texturePauseButtonReplay == null){
			texturePauseButtonReplay = ZaltevikGUIUtil.loadTexture("default_btn_pause_replay");
		}

		if(texturePauseButtonSkipLevel == null){
			texturePauseButtonSkipLevel = ZaltevikGUIUtil.loadTexture("default_btn_pause_skip_level");
		}

		if(textureButtonSound == null){
			textureButtonSound = ZaltevikGUIUtil.loadTexture("default_btn_sound");
		}
		if(textureButtonSoundDisabled == null){
			textureButtonSoundDisabled = ZaltevikGUIUtil.loadTexture("default_btn_sound_disabled");
		}

		if(textureButtonMusic == null){
			textureButtonMusic = ZaltevikGUIUtil.loadTexture("default_btn_music");
		}

		if(textureButtonMusicDisabled == null){
			textureButtonMusicDisabled = ZaltevikGUIUtil.loadTexture("default_btn_music_disabled");
		}

		if(textureNoMoreAds == null){
			textureNoMoreAds = ZaltevikGUIUtil.loadTexture("default_btn_no_more_ads");
		}

		///////////////////////////////////////////////////////////////////////////////////

		mPanelPopupFail = new zaltevik.ZaltevikGUIPanel(new Vector2((1f - popupSize) / 2f, (1f - popupSize) / 2f), new Vector2(popupSize, popupSize));
		// Both popups are centred squares of side popupSize. With the default 0.8, the origin is
		// (0.1, 0.1) and the size is (0.8, 0.8).
		mPanelPopupCongratulation = new zaltevik.ZaltevikGUIPanel(new Vector2((1f - popupSize) / 2f, (1f - popupSize) / 2f), new Vector2(popupSize, popupSize));
		
		/////////////////////////////////////////////////////////////////////////////////////

		gamePreStart();

		//////////////////////////////////////////////////////////////////////////////////////

		if(!overridePopups){

		// The fail popup draws the background first and the banner second, each with a size of
		// Vector2.one.
		new zaltevik.ZaltevikGUISprite(mPanelPopupFail, positionPopupSpriteBackground==Vector2.zero?Vector2.zero:positionPopupSpriteBackground, Vector2.one, texturePopupSpriteBackground);	
		new zaltevik.ZaltevikGUISprite(mPanelPopupFail, positionPopupSpriteFailed==Vector2.zero?Vector2.zero:positionPopupSpriteFailed, Vector2.one, texturePopupSpriteFailed);

		// Each argument takes the configured value unless it is zero. The fail popup's default
		// home is at (0.65, 0.61) with size 0.22.
		zaltevik.ZaltevikGUIImageButton mPanelPopupFail_ButtonHome = new zaltevik.ZaltevikGUIImageButton(mPanelPopupFail, homePosition==Vector2.zero?new Vector2(0.65f, 0.61f):homePosition, homeSize==Vector2.zero?new Vector2(0.22f, 0.22f):homeSize, texturePopupButtonHome, texturePopupButtonHomePressed, onHomeButtonPressed);
		zaltevik.ZaltevikGUIImageButton mPanelPopupFail_ButtonReplay = new zaltevik.ZaltevikGUIImageButton(mPanelPopupFail, replayPosition==Vector2.zero?new Vector2(0.6f, 0.8f):replayPosition, replaySize==Vector2.zero?new Vector2(0.2f, 0.2f):replaySize, texturePopupButtonReplay, texturePopupButtonReplayPressed, onReplayButtonPressed);
		zaltevik.ZaltevikGUIImageButton mPanelPopupFail_ButtonFacebook = new zaltevik.ZaltevikGUIImageButton(mPanelPopupFail, facebookPosition==Vector2.zero?new Vector2(0.12f, 0.6f):facebookPosition, facebookSize==Vector2.zero?new Vector2(0.2f, 0.15f):facebookSize, textureSocialButtonFacebook, textureSocialButtonFacebookPressed, onFacebookButtonPressed);
		zaltevik.ZaltevikGUIImageButton mPanelPopupFail_ButtonTwitter = new zaltevik.ZaltevikGUIImageButton(mPanelPopupFail, twitterPosition==Vector2.zero?new Vector2(0.12f, 0.75f):twitterPosition, twitterSize==Vector2.zero?new Vector2(0.2f, 0.15f):twitterSize, textureSocialButtonTwitter, textureSocialButtonTwitterPressed, onTwitterButtonPressed);
			// The remove-ads button is only created if the banner is still shown at Start. It is
			// not removed if the banner is later disabled.
			if(!zaltevik.ZaltevikWrapper.getInstance().isBannerRemoved()){
		new zaltevik.ZaltevikGUIImageButton(mPanelPopupFail, new Vector2(0.30f, 0.79f), new Vector2(0.24f,0.1f), textureNoMoreAds, textureNoMoreAdsPressed, onNoMoreAdsPressed);
			}
		// Sets the touchable region of each fail-popup button. Social buttons use slightly
		// different values from the home and replay buttons.
		mPanelPopupFail_ButtonHome.setTouchableRect(0.23f, 0f, 0.56f, 1f);
		mPanelPopupFail_ButtonReplay.setTouchableRect(0.23f, 0f, 0.56f, 1f);
		mPanelPopupFail_ButtonFacebook.setTouchableRect(0.24f, 0f, 0.54f, 1f);
		mPanelPopupFail_ButtonTwitter.setTouchableRect(0.24f, 0f, 0.54f, 1f);
		}

		// Moves the fail panel outside the screen at the top, so it stays hidden until
		// MoveBackInside brings it back. This runs even when overridePopups is set.
		mPanelPopupFail.setOutside(zaltevik.ZaltevikGUIWidget.DIRECTION.TOP);

		//////////////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////////////
		//////////////////////////////////////////////////////////////////
		if(!overridePopups){
		// Same layering as the fail popup: background, then the win banner.
		new zaltevik.ZaltevikGUISprite(mPanelPopupCongratulation, positionPopupSpriteBackground==Vector2.zero?Vector2.zero:positionPopupSpriteBackground, Vector3.one, texturePopupSpriteBackground);
		new zaltevik.ZaltevikGUISprite(mPanelPopupCongratulation, positionPopupSpriteCongratulation==Vector2.zero?Vector2.zero:positionPopupSpriteCongratulation, Vector3.one, texturePopupSpriteCongratulation);

		//buttons
		zaltevik.ZaltevikGUIImageButton mPanelPopupCongratulation_ButtonNext = new zaltevik.ZaltevikGUIImageButton(mPanelPopupCongratulation, nextPosition==Vector2.zero? new Vector2(0.69f, 0.44f) : nextPosition, nextSize==Vector2.zero? new Vector2(0.22f, 0.22f): nextSize, texturePopupButtonNext, texturePopupButtonNextPressed, onPopupNextButtonPressed);
		zaltevik.ZaltevikGUIImageButton mPanelPopupCongratulation_ButtonReplay = new zaltevik.ZaltevikGUIImageButton(mPanelPopupCongratulation, replayPosition == Vector2.zero ? new Vector2(0.65f, 0.62f) : replayPosition, replaySize == Vector2.zero ? new Vector2(0.22f, 0.22f) : replaySize, texturePopupButtonReplay, texturePopupButtonReplayPressed, onReplayButtonPressed);
		zaltevik.ZaltevikGUIImageButton mPanelPopupCongratulation_ButtonHome = new zaltevik.ZaltevikGUIImageButton(mPanelPopupCongratulation, homePosition==Vector2.zero? new Vector2(0.6f, 0.8f) : homePosition, homeSize==Vector2.zero? new Vector2(0.2f, 0.2f) : homeSize, texturePopupButtonHome, texturePopupButtonHomePressed, onHomeButtonPressed);

		zaltevik.ZaltevikGUIImageButton mPanelPopupCongratulation_ButtonFacebook = new zaltevik.ZaltevikGUIImageButton(mPanelPopupCongratulation, facebookPosition==Vector2.zero? new Vector2(0.12f, 0.6f) : facebookPosition, facebookSize==Vector2.zero? new Vector2(0.2f, 0.15f) : facebookSize, textureSocialButtonFacebook, textureSocialButtonFacebookPressed, onFacebookButtonPressed);
		zaltevik.ZaltevikGUIImageButton mPanelPopupCongratulation_ButtonTwitter = new zaltevik.ZaltevikGUIImageButton(mPanelPopupCongratulation, twitterPosition==Vector2.zero? new Vector2(0.12f, 0.75f) : twitterPosition, twitterSize==Vector2.zero? new Vector2(0.2f, 0.15f) : twitterSize, textureSocialButtonTwitter, textureSocialButtonTwitterPressed, onTwitterButtonPressed);
			// As in the fail popup, this is decided once from the banner state at Start.
			if(!zaltevik.ZaltevikWrapper.getInstance().isBannerRemoved()){
		new zaltevik.ZaltevikGUIImageButton(mPanelPopupCongratulation, new Vector2(0.3f, 0.79f), new Vector2(0.24f,0.1f), textureNoMoreAds, textureNoMoreAdsPressed, onNoMoreAdsPressed);
			}
		// Touch regions for the win-popup buttons. The social buttons also trim the top and
		// bottom.
		mPanelPopupCongratulation_ButtonNext.setTouchableRect(0.22f, 0f, 0.54f, 1f);
		mPanelPopupCongratulation_ButtonReplay.setTouchableRect(0.22f, 0f, 0.54f, 1f);
		mPanelPopupCongratulation_ButtonHome.setTouchableRect(0.22f, 0f, 0.54f, 1f);
		mPanelPopupCongratulation_ButtonFacebook.setTouchableRect(0.24f, 0.05f, 0.54f, 0.94f);
		mPanelPopupCongratulation_ButtonTwitter.setTouchableRect(0.24f, 0.05f, 0.54f, 0.94f);

		// A sub-panel that only defines the star row's rect. The star sprites themselves are
		// parented to the popup, not to this panel.
		zaltevik.ZaltevikGUIPanel mSpritesContainerStars = new zaltevik.ZaltevikGUIPanel(mPanelPopupCongratulation, positionStar==Vector2.zero?new Vector2(0.35f, 0.7f):positionStar, sizeStar==Vector2.zero?new Vector2(0.3f, 0.15f):sizeStar);
		// Splits the container rect with arguments 1 and 3. The array below has three slots, so
		// this call must return at most three rects.
		Rect[] starsRect = ZaltevikGUIUtil.RectQuadrillageInRect(mSpritesContainerStars.rect, 1, 3, 0f);
		// Always three slots, which StartShowPopup and displayStarPopup index by star count.
		mSpriteStarsCongratulation = new zaltevik.ZaltevikGUISprite[3];
		for(int i=0; i<starsRect.Length; i++)
		{
			// Every star starts as the unearned texture at opacity zero, so none is visible until
			// displayStarPopup fades it in.
			mSpriteStarsCongratulation[i] = new zaltevik.ZaltevikGUISprite(mPanelPopupCongratulation, starsRect[i], textureLevelStarDisabled);
			mSpriteStarsCongratulation[i].setOpacity(0f);
		}
		
		}

		// Parks the win popup above the screen, as with the fail popup.
		mPanelPopupCongratulation.setOutside(zaltevik.ZaltevikGUIWidget.DIRECTION.TOP);

		////////////////////////////////////////////////////////////////////////////////////////////

		mLabelCurrentLevel = new zaltevik.ZaltevikGUILabel(null, new Vector2(0f, 0.9f), new Vector2(0.28f, 0.1f), "WORLD "+ZaltevikGameManager.CURRENT_WORLD+" - LEVEL "+ZaltevikGameManager.CURRENT_LEVEL);

		////////////////////////////////////////////////////////////////////////////////////////////
		//buttons

		if(!overrideGameButtons){

		// Horizontal defaults: a 0.15 by 0.15 panel, with replay on the left 45 percent and pause
		// on the right 45 percent.
		float panelW = 0.15f;
		float panelH = 0.15f;
		float bigButH = panelH;
		
		float packButtonPauseX = 0.5f;
		float packButtonPauseY = 0.0f;
		float packButtonPauseW = 0.45f;
		float packButtonPauseH = 1.0f;
		
		float packButtonReplayX = 0.0f;
		float packButtonReplayY = 0.0f;
		float packButtonReplayW = 0.45f;
		float packButtonReplayH = 1.0f;
		
		// Vertical layout: a 0.08 by 0.3 column with pause in the top 45 percent and replay
		// starting halfway down. The top-star height shrinks to 0.15 × 0.7 = 0.105.
		if(gameButtonsOrientation == GAME_BUTTONS_ORIENTATION.VERTICAL){
			panelW = 0.08f;
			panelH = 0.3f;
			bigButH *= 0.7f;
			
			packButtonPauseX = 0.0f;
			packButtonPauseY = 0.0f;
			packButtonPauseW = 1.0f;
			packButtonPauseH = 0.45f;
			
			packButtonReplayX = 0.0f;
			packButtonReplayY = 0.5f;
			packButtonReplayW = 1.0f;
			packButtonReplayH = 0.45f;
		}

		// Anchored 0.01 from the right and top edges. Horizontally that puts x at 1 − 0.15 − 0.01
		// = 0.84, and vertically at 0.91.
		mPanelGameButtons = new zaltevik.ZaltevikGUIPanel(null, new Vector2(1f - panelW - (0.01f), (0.01f)), new Vector2(panelW, panelH));

		// Replay is added before pause, so it is the first child of the game-button panel.
		new zaltevik.ZaltevikGUIImageButton(mPanelGameButtons, new Vector2(packButtonReplayX, packButtonReplayY), new Vector2(packButtonReplayW, packButtonReplayH), textureGameButtonReplay, textureGameButtonReplayPressed, onReplayButtonPressed);
		new zaltevik.ZaltevikGUIImageButton(mPanelGameButtons, new Vector2(packButtonPauseX, packButtonPauseY), new Vector2(packButtonPauseW, packButtonPauseH), textureGameButtonPause, textureGameButtonPausePressed, onPauseButtonPressed);
		
		// Placed 0.2 to the left of the button panel, at x = 0.64 horizontally or 0.71 vertically.
		// It is 0.18 wide and as tall as bigButH.
		mPanelTopStars = new zaltevik.ZaltevikGUIPanel(null, new Vector2(1f - panelW - 0.2f - (0.01f), (0.01f)), new Vector2(0.18f, bigButH));
		// Splits the panel into three star cells. displayStarTexture relies on these sprites being
		// the panel's only children, in this order.
		Rect[] topStarsRect = ZaltevikGUIUtil.RectQuadrillageInRect(mPanelTopStars.rect, 1, 3, 0);
		for(int i=0; i<topStarsRect.Length; i++)
		{
			// Top stars all start unearned. StartUpdateStarTexture changes them one at a time.
			new zaltevik.ZaltevikGUISprite(mPanelTopStars, topStarsRect[i], textureLevelStarDisabled);
		}

		}

		///////////////////////////////////////////////////////////////////////////////////////////
		Texture2D blackTransparency = new Texture2D (Screen.width, Screen.height);
		// Fills a screen-sized texture with black at 0.75 alpha, which gives a dark overlay behind
		// the pause menu.
		Color[] blackTransparencyColors = blackTransparency.GetPixels ();
		for (int i = 0; i < blackTransparencyColors.Length; ++i) {
			blackTransparencyColors [i] = Color.black;
			blackTransparencyColors [i].a = 0.75f;
		}
		blackTransparency.SetPixels (blackTransparencyColors);
		// Apply uploads the new pixels. Without it the texture would not show the black fill.
		blackTransparency.Apply ();

		// Spans the full unit rect and is attached to the pause panel below as its first child.
		var screenshotPreview = new zaltevik.ZaltevikGUISprite (null, Vector2.zero, Vector2.one, blackTransparency);
		
		// Zero position or size falls back to the defaults, as in the other layout fields.
		mPanelPause = new zaltevik.ZaltevikGUIPanel(menuPausePosition==Vector2.zero? new Vector2(0.05f, 0.2f): menuPausePosition, menuPauseSize==Vector2.zero? new Vector2(0.9f, 0.8f):menuPauseSize);
		// Attached first, so the overlay is child 0 and the menu buttons below become children 1
		// to 6.
		mPanelPause.addChildren(screenshotPreview);
		
		// Resume reuses onPauseButtonPressed, which toggles back to the unpaused state because the
		// game is paused while this menu is visible.
		new zaltevik.ZaltevikGUIImageButton(mPanelPause, new Vector2(0.025f, 0.00f), new Vector2(0.45f, 0.25f), texturePauseButtonResume, texturePauseButtonResumePressed, onPauseButtonPressed);
		new zaltevik.ZaltevikGUIImageButton(mPanelPause, new Vector2(0.525f, 0.00f), new Vector2(0.45f, 0.25f), texturePauseButtonReplay, texturePauseButtonReplayPressed, onReplayButtonPressed);
		// Second row at y 0.3: skip level on the left, home on the right.
		new zaltevik.ZaltevikGUIImageButton(mPanelPause, new Vector2(0.025f, 0.30f), new Vector2(0.45f, 0.25f), texturePauseButtonSkipLevel, texturePauseButtonSkipLevelPressed, onSkipButtonPressed);
		new zaltevik.ZaltevikGUIImageButton(mPanelPause, new Vector2(0.525f, 0.30f), new Vector2(0.45f, 0.25f), texturePauseButtonHome, texturePauseButtonHomePressed, onHomeButtonPressed);
		
		// The sound and music toggles are the fifth and sixth widgets created on this panel.
		// updateSoundButtonsState reads them at child indexes 5 and 6.
		zaltevik.ZaltevikGUIImageButton panelPauseButtonSound = new zaltevik.ZaltevikGUIImageButton(mPanelPause, new Vector2(0.325f, 0.63f), new Vector2(0.15f, 0.3f), textureButtonSound, textureButtonSoundPressed, onSoundButtonPressed);
		zaltevik.ZaltevikGUIImageButton panelPauseButtonMusic = new zaltevik.ZaltevikGUIImageButton(mPanelPause, new Vector2(0.525f, 0.63f), new Vector2(0.15f, 0.3f),textureButtonMusic, textureButtonMusicPressed, onMusicButtonPressed);
		// Sound and music take the full 0-to-1 touchable region, unlike the popup buttons.
		panelPauseButtonSound.setTouchableRect(0f, 0f, 1f, 1f);
		panelPauseButtonMusic.setTouchableRect(0f, 0f, 1f, 1f);
		
		// Sets the initial toggle textures to match the saved audio state. It must run after both
		// toggles have been added.
		updateSoundButtonsState();
		
		// The pause menu stays hidden until onPauseButtonPressed shows it.
		mPanelPause.setVisible(false);
		
		///////////////////////////////////////////////////////////
		
		
		gamePostStart();
		
		
	}

	
	/// <summary>
	/// Plays the click sound, then posts the lost message if the game state is LOST and the win
	/// message in every other state.
	/// </summary>
	protected void onFacebookButtonPressed(object _command) {
		ZaltevikAudioManager.instance.PlaySound("bt_up");

		if(ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.LOST)
		{
			ZaltevikSocialManager.instance.PostMessageLost(ZaltevikSocialManager.SOCIAL_NETWORK.FACEBOOK);
		} else
		{
			ZaltevikSocialManager.instance.PostMessageWin(ZaltevikSocialManager.SOCIAL_NETWORK.FACEBOOK);
		}
	}
	
	/// <summary>
	/// Same flow as the Facebook handler, aimed at the other network.
	/// </summary>
	protected void onTwitterButtonPressed(object _command) {
		ZaltevikAudioManager.instance.PlaySound("bt_up");

		if(ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.LOST)
		{
			ZaltevikSocialManager.instance.PostMessageLost(ZaltevikSocialManager.SOCIAL_NETWORK.TWITTER);
		} else
		{
			ZaltevikSocialManager.instance.PostMessageWin(ZaltevikSocialManager.SOCIAL_NETWORK.TWITTER);
		}
	}

	/// <summary>
	/// Stops every coroutine on this component first, so a pending popup or star animation cannot
	/// continue after the level changes.
	/// </summary>
	protected void onSkipButtonPressed(object _cmd) {
		StopAllCoroutines();
		ZaltevikAudioManager.instance.PlaySound("bt_up");
		ZaltevikGameManager.instance.skipCurrentLevel();
	}

	/// <summary>
	/// The same handler serves the in-game, popup and pause-menu replay buttons.
	/// </summary>
	protected void onReplayButtonPressed(object _cmd) {
		StopAllCoroutines ();
		ZaltevikAudioManager.instance.PlaySound ("bt_up");
		ZaltevikGameManager.instance.replayLevel();
	}
	
	/// <summary>
	/// Used by both popups and the pause menu. Coroutines are stopped before leaving for the home
	/// screen.
	/// </summary>
	protected void onHomeButtonPressed(object _cmd) {
		StopAllCoroutines();
		ZaltevikAudioManager.instance.PlaySound("bt_up");
		ZaltevikGameManager.instance.goToHomeScreen();
	}
	
	/// <summary>
	/// Only the win popup offers this button. It stops the coroutines and advances to the next
	/// level.
	/// </summary>
	protected void onPopupNextButtonPressed(object _cmd) {
		StopAllCoroutines();
		ZaltevikAudioManager.instance.PlaySound("bt_up");
		ZaltevikGameManager.instance.goToNextLevel();
	}

	/// <summary>
	/// The same handler serves the in-game pause button and the pause menu's resume button and
	/// toggles on ZaltevikPauseManager.isPaused. It does nothing while the pause manager is
	/// disabled.
	/// </summary>
	public void onPauseButtonPressed(object _cmd) {
		// The panels are swapped before the game manager and pause manager are told. The pause
		// panel and the game buttons are never visible at the same time.
		if (ZaltevikPauseManager.instance.enabled) {
			if (ZaltevikPauseManager.isPaused) {
				mPanelPause.setVisible(false);
				mPanelGameButtons.setVisible(true);
				ZaltevikGameManager.instance.onGameUnPaused();
				ZaltevikPauseManager.instance.UnPauseGame();
			} else {
				mPanelPause.setVisible(true);
				mPanelGameButtons.setVisible(false);
				ZaltevikGameManager.instance.onGamePaused();
				ZaltevikPauseManager.instance.PauseGame();
			}
		}
	}

	/// <summary>
	/// Lets the audio manager flip the setting first, then refreshes the toggle textures from the
	/// new state.
	/// </summary>
	protected void onSoundButtonPressed (object _command){
		ZaltevikAudioManager.instance.onSoundButtonPressed();
		updateSoundButtonsState();
	} 

	/// <summary>
	/// Same order as the sound toggle: flip the setting, then repaint from the result.
	/// </summary>
	protected void onMusicButtonPressed (object _command){
		ZaltevikAudioManager.instance.onMusicButtonPressed();
		updateSoundButtonsState();
	}

	protected void onNoMoreAdsPressed (object _command){
		// Opens the banner-removal popup with the share image, link, description and share
		// message. The share message is passed twice.
		zaltevik.ZaltevikWrapper.getInstance().showPopupDisableBanner (ZaltevikConstants.URL_FACEBOOK_IMAGE, ZaltevikSocialManager.instance.getLinkToShare (), ZaltevikConstants.DESCRIPTION, ZaltevikSocialManager.instance.getShareMessage (), ZaltevikSocialManager.instance.getShareMessage ());
	} 

	/// <summary>
	/// Chooses the enabled or disabled texture pair for each toggle from the audio manager. If
	/// widgets are added to the pause panel before the toggles in Start, these casts point at the
	/// wrong children.
	/// </summary>
	private void updateSoundButtonsState(){
		zaltevik.ZaltevikGUIImageButton soundButton = (zaltevik.ZaltevikGUIImageButton) (mPanelPause.getChildren () [5]);
		zaltevik.ZaltevikGUIImageButton musicButton = (zaltevik.ZaltevikGUIImageButton) (mPanelPause.getChildren () [6]);
		// Enabled shows the normal pair and disabled shows the disabled pair, each with its own
		// pressed variant.
		if (ZaltevikAudioManager.instance.isSoundEnabled ()){
			soundButton.setTextures (textureButtonSound, textureButtonSoundPressed);
		} else {
			soundButton.setTextures (textureButtonSoundDisabled, textureButtonSoundDisabledPressed);
		}

		if (ZaltevikAudioManager.instance.isMusicEnabled ()){
			musicButton.setTextures (textureButtonMusic, textureButtonMusicPressed);
		} else {
			musicButton.setTextures (textureButtonMusicDisabled, textureButtonMusicDisabledPressed);
		}

	} 

	void Update () {
		// Touch handling runs on every panel each frame, whether or not the panel is visible or on
		// screen. Hiding and off-screen placement must therefore stop those panels from reacting.
		mPanelGameButtons.processTouch();
		
		mPanelPopupCongratulation.processTouch();
		mPanelPopupFail.processTouch();
		
		mPanelPause.processTouch();

		// The subclass hook runs after the built-in touch handling.
		gameUpdate();
	}
	
	/// <summary>
	/// Lights the popup stars at once on a win, then starts the delayed coroutine that shows the
	/// popup. NB_STAR_TAKEN must not exceed 3, the length of mSpriteStarsCongratulation.
	/// </summary>
	public void StartShowPopup(float _timeToWaitBeforePopup)
	{
		switch(ZaltevikGameManager.gameState)
		{
			case ZaltevikGameManager.GAME_STATE.WON:
			case ZaltevikGameManager.GAME_STATE.WON_WORLD:
				// The stars are still at opacity zero here, so this texture change stays invisible
				// until displayStarPopup fades them in.
				for(int i=0; i<ZaltevikGameManager.NB_STAR_TAKEN; i++)
				{	
					mSpriteStarsCongratulation[i].setTexture(textureLevelStar);
				}
			break;
		}
		
		// Runs on this component, so any navigation handler's StopAllCoroutines cancels a popup
		// that has not appeared yet.
		StartCoroutine(StartShowPopupWithDelay(_timeToWaitBeforePopup));
	}

	/// <summary>
	/// Shows an ad immediately, then waits, then hides the game buttons and slides in the popup
	/// that matches the game state.
	/// </summary>
	IEnumerator StartShowPopupWithDelay(float _timeToWaitBeforePopup)
	{
		ZaltevikAdManager.instance.GenerateAd();
		ZaltevikAdManager.instance.ShowAd();
		
		// The ad request happens before the wait, so it does not depend on how long the delay is.
		yield return new WaitForSeconds(_timeToWaitBeforePopup);

		// Asks for a rating only on wins at every sixth level. Levels 6, 12 and 18 trigger it, and
		// level 7 does not.
		if(ZaltevikGameManager.CURRENT_LEVEL % 6 == 0){
			if(ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.WON ||
			   ZaltevikGameManager.gameState == ZaltevikGameManager.GAME_STATE.WON_WORLD){
				zaltevik.ZaltevikWrapper.getInstance().launchRatePopup();
			}
		}


		// Stops the ambient loop before the result sound plays.
		ZaltevikAudioManager.instance.DestroySoundFromName("ambiance_loop");

		// Hides the in-game buttons for any state. Only WON, WON_WORLD and LOST bring in a popup.
		mPanelGameButtons.setVisible(false);
		switch(ZaltevikGameManager.gameState)
		{
			case ZaltevikGameManager.GAME_STATE.WON:
			case ZaltevikGameManager.GAME_STATE.WON_WORLD:
				// The top stars are hidden only on a win, and they stay visible when the level is
				// lost.
				mPanelTopStars.setVisible(false);
				
				//PRINT CONGRATULATION
				ZaltevikAudioManager.instance.PlaySound("popup_win");
				// After an elastic 1.5 slide, the completion callback starts the star animation.
				StartCoroutine(mPanelPopupCongratulation.MoveBackInside(1.5f, onCongratulationPopupMoveInsideFinished, 0f, zaltevik.ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
			break;
			
			case ZaltevikGameManager.GAME_STATE.LOST:

				ZaltevikAudioManager.instance.PlaySound("popup_fail");
				// The fail popup has no completion callback, so no star animation follows a loss.
				StartCoroutine(mPanelPopupFail.MoveBackInside(1.5f, null, 0f, zaltevik.ZaltevikGUIWidget.INTERPOLATOR.ELASTIC));
				//print mission failed
			break;
		}
	}

	/// <summary>
	/// Animates the top star at index NB_STAR_TAKEN. With one star taken, the second sprite (index
	/// 1) changes, so the count must stay below 3.
	/// </summary>
	public void StartUpdateStarTexture ()
	{
		StartCoroutine(displayStarTexture(ZaltevikGameManager.NB_STAR_TAKEN));
	}

	IEnumerator displayStarTexture(int currentStar)
	{
		// Children are cast to sprites by index, which requires the three star sprites to be this
		// panel's only children.
		System.Collections.ArrayList mSpriteTopStars = mPanelTopStars.getChildren();

		// The first run sets the star's opacity from the interpolator every frame until it
		// finishes. The texture swap happens between this run and the second one.
		zaltevik.Interpolator interpo = new zaltevik.LinearInterpolator(0.3f, 1f, 0.2f);
		while(!interpo.isFinished()){
			((zaltevik.ZaltevikGUISprite) mSpriteTopStars[currentStar]).setOpacity(interpo.getValueAsFloat());
			// Yielding 0 resumes on the next frame, so the opacity changes once per frame.
			yield return 0;
		}

		((zaltevik.ZaltevikGUISprite) mSpriteTopStars[currentStar]).setTexture(textureLevelStar);
		
		// The second run changes opacity with the earned texture in place, ending at this
		// interpolator's final value.
		interpo = new zaltevik.LinearInterpolator(0.3f, 0.2f, 1f);
		while(!interpo.isFinished()){
			((zaltevik.ZaltevikGUISprite) mSpriteTopStars[currentStar]).setOpacity(interpo.getValueAsFloat());
			yield return 0;
		}
	}
	
	/// <summary>
	/// Callback for the win popup's slide. The stars animate only once the popup is fully inside
	/// the screen.
	/// </summary>
	private void onCongratulationPopupMoveInsideFinished()
	{
		StartCoroutine(displayStarPopup());
	}
	
	/// <summary>
	/// Handles the stars one after another, each fading fully in before the next begins. With two
	/// stars taken, star_1 and star_2 play on the lit first and second stars, and the third fades
	/// in unearned without a sound.
	/// </summary>
	IEnumerator displayStarPopup()
	{
		for(int i=0; i<mSpriteStarsCongratulation.Length; i++)
		{
			// A sound plays only for an earned star, and the number in its name is one-based.
			if(i<ZaltevikGameManager.NB_STAR_TAKEN){
				ZaltevikAudioManager.instance.PlaySound("star_"+(i+1));
			}
			// Sets the texture again from the star count, so the result does not depend on
			// StartShowPopup having lit the stars.
			mSpriteStarsCongratulation[i].setTexture(ZaltevikGameManager.NB_STAR_TAKEN>=(i+1)?textureLevelStar:textureLevelStarDisabled);

			// Drives the star's opacity from the interpolator each frame until it finishes.
			zaltevik.Interpolator interpo = new zaltevik.LinearInterpolator(0.5f, 0f, 1f);
			while(!interpo.isFinished()){
				mSpriteStarsCongratulation[i].setOpacity(interpo.getValueAsFloat());
				yield return 0;
			}
		}
		
		// A final one-frame pause after the last star. Nothing runs after it.
		yield return 0;
	}

	/// <summary>
	/// Under immediate-mode GUI, later draw calls paint over earlier ones. The subclass layer
	/// therefore sits at the bottom, the popups above the game controls, the pause menu above the
	/// popups and the level label on top.
	/// </summary>
	void OnGUI () {
		gameOnGUI();
		mPanelTopStars.draw();
		mPanelGameButtons.draw();
		
		mPanelPopupCongratulation.draw();
		mPanelPopupFail.draw();
		
		mPanelPause.draw();
		
		// The label is drawn last, so it appears above the pause overlay and the popups.
		mLabelCurrentLevel.draw();
	}
}
