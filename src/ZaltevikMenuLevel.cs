/*
 * Builds and refreshes the level-selection screen for ZaltevikGameManager.CURRENT_WORLD.
 * preDefineScreen names the screen and registers it with ZaltevikAccountDataManager. preInitScreen
 * keeps textures a subclass set through the setters, loads defaults for the rest, and creates a
 * grid of level cells plus header widgets. updateLevelSelectionScreen then reads saved progress
 * from PlayerPrefs to show each cell locked, or unlocked with its stars, finding widgets by their
 * position in each cell's child list. Level presses play a sound and go to the overridable
 * onLevelPressed, and sync states arrive through setStatusTextAndTexture.
 */
using UnityEngine;
using System.Collections;
using zaltevik;
public class ZaltevikMenuLevel : ZaltevikGUIMenuScreen{
	
	/// <summary>
	/// Static flag; when true, postInitScreen fills the grid from saved progress right after it is
	/// built instead of leaving every cell locked.
	/// </summary>
	public static bool jumpToLevel = false;
	
	/// <summary>
	/// Chooses the "select_level" sound over "bt_up" in preOnLevelPressed.
	/// </summary>
	protected bool useSoundForLevelButton = false;
	
	protected ZaltevikGUIPanel mPanel;
	/// <summary>
	/// One child panel per grid cell; cell i holds level i+1.
	/// </summary>
	protected ZaltevikGUIPanel[] panelFils;
	/// <summary>
	/// Three star sprites per cell: [0] left, [1] centre and larger, [2] right.
	/// </summary>
	protected ZaltevikGUISprite[][] levelStars;
	
	protected ZaltevikGUISprite mSpriteStar;
	protected ZaltevikGUILabel mStatusLabel;
	protected ZaltevikGUISprite mStatusSprite;
	protected ZaltevikGUILabel mLabelWorld;
	protected ZaltevikGUILabel mLabelNbStar;
	protected ZaltevikGUIImageButton mIButtonBack;
	
	/// <summary>
	/// When true, preInitScreen loads default textures but creates no panels, labels or buttons.
	/// </summary>
	protected bool overrideLevelDesign = false;
		
	protected Texture2D textureStatusNormal;
	protected Texture2D textureStatusLoading;
	protected Texture2D textureStatusError;
	
	protected Texture2D textureButtonLevel;
	protected Texture2D textureButtonLevelDisabled;
	protected Texture2D textureButtonLevelPressed;
	protected Texture2D textureLevelStar;
	protected Texture2D textureLevelStarDisabled;
	protected Texture2D textureButtonBack;
	protected Texture2D textureButtonBackPressed;
	
	/// <summary>
	/// Used only when the level labels are created, so setTextLevelColor has an effect only if
	/// called before preInitScreen.
	/// </summary>
	Color textLevelColor = Color.white;
	
	public static string screenName = null;
	/// <summary>
	/// Stores the runtime type name, which is the subclass name when this screen is subclassed, and
	/// registers the screen with ZaltevikAccountDataManager.
	/// </summary>
	public override void preDefineScreen ()
	{
		screenName = this.GetType().ToString();
		
	 	setScreenPosition(0,2); 
		
		ZaltevikAccountDataManager.instance.setMenuLevelSelection(this);
	}
	
	
	protected void loadStatusTextures(){
		textureStatusNormal = ZaltevikGUIUtil.loadTexture("default_icon_status_normal");
		textureStatusLoading = ZaltevikGUIUtil.loadTexture("default_icon_status_loading");
		textureStatusError = ZaltevikGUIUtil.loadTexture("default_icon_status_error");
	}
	
	/// <summary>
	/// Textures set here before preInitScreen survive it, because it loads a default only into
	/// fields still null.
	/// </summary>
	protected virtual void setTextureButtonLevel(string _normal, string _locked, string _pressed){
		textureButtonLevel = ZaltevikGUIUtil.loadTexture(_normal);
		textureButtonLevelDisabled = ZaltevikGUIUtil.loadTexture(_locked);
		textureButtonLevelPressed = ZaltevikGUIUtil.loadTexture(_pressed);
	}
	
	protected virtual void setTextureLevelStar(string _normal, string _disabled){
		textureLevelStar = ZaltevikGUIUtil.loadTexture(_normal); 
		textureLevelStarDisabled = ZaltevikGUIUtil.loadTexture(_disabled);
	}
	
	protected virtual void setTextureButtonBack(string _normal, string _pressed){
		textureButtonBack = ZaltevikGUIUtil.loadTexture(_normal); 
		textureButtonBackPressed = ZaltevikGUIUtil.loadTexture(_pressed);
	}
	
	protected void setTextLevelColor(Color _textColor){
		textLevelColor = _textColor;	
	}
	
	public override void preInitScreen()
	{
		if(textureButtonLevel == null){
			textureButtonLevel = ZaltevikGUIUtil.loadTexture("default_btn_level"); 
		}
		if(textureButtonLevelDisabled == null){
			textureButtonLevelDisabled = ZaltevikGUIUtil.loadTexture("default_btn_level_locked");
		}
		if(textureButtonLevelPressed == null){
			textureButtonLevelPressed = ZaltevikGUIUtil.loadTexture("default_btn_level_pressed");
		}
		if(textureLevelStar == null){
			textureLevelStar = ZaltevikGUIUtil.loadTexture("default_img_level_star"); 
		}
		if(textureLevelStarDisabled == null){
			textureLevelStarDisabled = ZaltevikGUIUtil.loadTexture("default_img_level_star_disabled");
		}
		if(textureButtonBack == null){
			textureButtonBack = ZaltevikGUIUtil.loadTexture("default_btn_back"); 
		}
				
		if(!overrideLevelDesign){
			mPanel = new ZaltevikGUIPanel(new Vector2(0f, 0f), new Vector2(0.85f, 0.8f));
			// The grid spans the panel with 5% of its width trimmed from each side and gets
			// NB_LEVEL_PER_WORLD / 5 and 5 as its two dimensions; the division is integer, so with
			// 22 levels the first value is 4.
			Rect[] rectList = ZaltevikGUIUtil.RectQuadrillageInRect(new Rect(mPanel.rect.x + mPanel.rect.width*0.05f, mPanel.rect.y, mPanel.rect.width - mPanel.rect.width*0.1f, mPanel.rect.height), ZaltevikGameManager.NB_LEVEL_PER_WORLD / 5, 5, 0.02f);
			// Sized from the returned rects, so the arrays and the loop follow however many cells
			// RectQuadrillageInRect produces.
			levelStars = new ZaltevikGUISprite[rectList.Length][];
			panelFils = new ZaltevikGUIPanel[rectList.Length];
			
			for(int i =0;i<rectList.Length;i++){
				panelFils[i] = new ZaltevikGUIPanel(mPanel, rectList[i], false);
				levelStars[i] = new ZaltevikGUISprite[3];
				
				// Created first, so it is child 0 of the cell; the zero-based index i is given to
				// the button along with the preOnLevelPressed handler.
				ZaltevikGUIImageButton buttonPanel = new ZaltevikGUIImageButton(panelFils[i], Vector2.zero, Vector2.one, textureButtonLevel, textureButtonLevelPressed, preOnLevelPressed, i);
				
				buttonPanel.setTouchableRect(0.2f, 0.05f, 0.6f, 0.9f);
				
				// Child 1: the locked look shown in place of the button.
				ZaltevikGUISprite spriteDisabledPanel = new ZaltevikGUISprite(panelFils[i], Vector2.zero, Vector2.one, textureButtonLevelDisabled);
				
				// Stars are created in the order [0], [2], [1], making them children 2, 3 and 4;
				// updateLevelSelectionScreen relies on this order, so reordering these lines
				// changes which star lights for which count.
				levelStars[i][0] = new ZaltevikGUISprite(panelFils[i], new Vector2(0.25f, 0.63f), new Vector2(0.3f, 0.3f), textureLevelStarDisabled);
				levelStars[i][2] = new ZaltevikGUISprite(panelFils[i], new Vector2(0.45f, 0.63f), new Vector2(0.3f, 0.3f), textureLevelStarDisabled);
				levelStars[i][1] = new ZaltevikGUISprite(panelFils[i], new Vector2(0.325f, 0.63f), new Vector2(0.35f, 0.35f), textureLevelStarDisabled);
				
				// Every cell starts locked, with button and stars hidden, until
				// updateLevelSelectionScreen runs.
				spriteDisabledPanel.setVisible(true);
				buttonPanel.setVisible(false);
				levelStars[i][0].setVisible(false);
				levelStars[i][1].setVisible(false);
				levelStars[i][2].setVisible(false);
				
				// Child 5 shows the one-based level number.
				ZaltevikGUILabel labelPanel = new ZaltevikGUILabel(panelFils[i], new Vector2(0.25f, 0.22f), new Vector2(0.5f, 0.5f), "" + (i+1));
				labelPanel.setTextColor(textLevelColor);
			}
			loadStatusTextures();
			
			mSpriteStar = new ZaltevikGUISprite(null, new Vector2(0.9f, 0.035f), 0.08f, textureLevelStar);
			// Stars earned in the world against three per level; world 2 with 17 saved stars and
			// 20 levels reads "17/60".
			mLabelNbStar = new ZaltevikGUILabel(null, new Vector2(0.8f, 0.05f), new Vector2(0.1f, 0.1f), "" + PlayerPrefs.GetInt("WORLD" + ZaltevikGameManager.CURRENT_WORLD + "_NB_STAR", 0) + "/" + (ZaltevikGameManager.NB_LEVEL_PER_WORLD * 3), ZaltevikGUILabel.LabelSize.BIG);
			mLabelNbStar.setTextAnchor(TextAnchor.MiddleRight);
			
			mStatusSprite = new ZaltevikGUISprite(null, new Vector2(0.93f, 0.7f), 0.03f, textureStatusNormal);
			mStatusLabel = new ZaltevikGUILabel(null, new Vector2(0.75f, 0.68f), new Vector2(0.18f, 0.07f), string.Empty, ZaltevikGUILabel.LabelSize.SMALL);
			mStatusLabel.setTextAnchor(TextAnchor.MiddleRight);
			
			mLabelWorld = new ZaltevikGUILabel(null, new Vector2(0.1f, 0.8f), new Vector2(0.2f, 0.2f), string.Empty, ZaltevikGUILabel.LabelSize.BIG);
			mIButtonBack = new ZaltevikGUIImageButton(null, new Vector2(0.03f, 0.8f), new Vector2(0.4f, 0.2f), textureButtonBack, textureButtonBackPressed, onBackButtonPressed);
		}
	}
	
	public override void postInitScreen ()
	{
		if(jumpToLevel){
			updateLevelSelectionScreen();
		}
		ZaltevikAccountDataManager.instance.StartGetProfile();
	}
	
	public void updateLevelSelectionScreen(){			
		mLabelNbStar.setText("" + PlayerPrefs.GetInt("WORLD" + ZaltevikGameManager.CURRENT_WORLD + "_NB_STAR", 0) + "/" + (ZaltevikGameManager.NB_LEVEL_PER_WORLD * 3));
		// The key has no underscore before MAX_LEVEL, e.g. "WORLD2MAX_LEVEL"; cells are zero-based
		// and compared with <=, so a stored 3 unlocks levels 1 to 4.
		int maxLevelInCurrentWorld = PlayerPrefs.GetInt("WORLD" + ZaltevikGameManager.CURRENT_WORLD + "MAX_LEVEL", 0);
		
		for(int i = 0;i<levelStars.Length;i++){
			// Key such as "WORLD2LEVEL5_NB_STAR" for the fifth level; a stored 99 is shown as zero
			// stars.
			int nbStars = PlayerPrefs.GetInt("WORLD" + ZaltevikGameManager.CURRENT_WORLD + "LEVEL" + (i+1) + "_NB_STAR", 0);
			if(nbStars == 99)
				nbStars = 0;
			
			// Children are read by index in creation order: 0 button, 1 locked sprite, 2 to 4
			// stars.
			ArrayList listGUI = panelFils[i].getChildren();
			
			// Unlocked cells show the button and all three stars, lit by threshold: child 2 (left)
			// at 1 star, child 4 (centre) at 2, child 3 (right) at 3, so 2 stars light left and
			// centre; locked cells show only the locked sprite.
			if(i <= maxLevelInCurrentWorld){
				((ZaltevikGUIImageButton)listGUI[0]).setVisible(true);
				((ZaltevikGUISprite)listGUI[1]).setVisible(false);
				
				((ZaltevikGUISprite)listGUI[2]).setVisible(true);
				((ZaltevikGUISprite)listGUI[2]).setTexture(nbStars >= 1 ? textureLevelStar : textureLevelStarDisabled);
				((ZaltevikGUISprite)listGUI[4]).setVisible(true);
				((ZaltevikGUISprite)listGUI[4]).setTexture(nbStars >= 2 ? textureLevelStar : textureLevelStarDisabled);
				((ZaltevikGUISprite)listGUI[3]).setVisible(true);
				((ZaltevikGUISprite)listGUI[3]).setTexture(nbStars >= 3 ? textureLevelStar : textureLevelStarDisabled);
			}
			else{
				((ZaltevikGUIImageButton)listGUI[0]).setVisible(false);
				((ZaltevikGUISprite)listGUI[1]).setVisible(true);
				((ZaltevikGUISprite)listGUI[2]).setVisible(false);
				((ZaltevikGUISprite)listGUI[3]).setVisible(false);
				((ZaltevikGUISprite)listGUI[4]).setVisible(false);
			}
		}
		mLabelWorld.setText("World " + ZaltevikGameManager.CURRENT_WORLD);
	}
	
	/// <summary>
	/// Plays the press sound before handing the command on to onLevelPressed.
	/// </summary>
	protected void preOnLevelPressed(object _cmd){	
		if(useSoundForLevelButton){
			ZaltevikAudioManager.instance.PlaySound("select_level", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
		} else {
			ZaltevikAudioManager.instance.PlaySound("bt_up", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
		}
		
		onLevelPressed(_cmd);
	}
	
	/// <summary>
	/// Empty hook for subclasses; _cmd carries the value given to the pressed level button.
	/// </summary>
	public virtual void onLevelPressed(object _cmd){
	}
	
	/// <summary>
	/// Maps an account sync status to label text and an icon; a STATUS value not listed leaves
	/// empty text and a null texture.
	/// </summary>
	public void setStatusTextAndTexture(ZaltevikAccountDataManager.STATUS _status){
		string status = string.Empty;
		Texture2D textureStatus = null;
		switch(_status){
			case ZaltevikAccountDataManager.STATUS.DONE:
				status = "Synchronized";
				textureStatus = textureStatusNormal;
				break;
			case ZaltevikAccountDataManager.STATUS.LOADING:
				status = "Synchronizing...";
				textureStatus = textureStatusLoading;
				break;
			case ZaltevikAccountDataManager.STATUS.ERROR:
				status = "Error";
				textureStatus = textureStatusError;
				break;
			case ZaltevikAccountDataManager.STATUS.NO_ACCOUNT:
				status = "No account";
				textureStatus = textureStatusError;
				break;
		}
		mStatusLabel.setText(status);
		mStatusSprite.setTexture(textureStatus);
	}
	
	public override void preDrawScreen ()
	{
		mPanel.draw();
	}
	
	public override void postDrawScreen ()
	{
		mSpriteStar.draw();
		mLabelNbStar.draw();
		mStatusLabel.draw();
		mStatusSprite.draw();
		mLabelWorld.draw();
		mIButtonBack.draw();
	}
	
	/// <summary>
	/// Only the grid panel and the back button receive touches; the header labels and sprites are
	/// display only.
	/// </summary>
	public override void preProcessTouch ()
	{
		mPanel.processTouch();
		mIButtonBack.processTouch();
	}
}
