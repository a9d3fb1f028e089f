/*
 * Builds and refreshes the world-selection screen. preInitScreen fills textures a subclass left
 * unset, then builds a total-star header and a one-row strip of world cells unless the override
 * flags skip them. Each world adds five widgets straight to mPanel and a final cell adds one
 * coming-soon sprite, and updateWorldSelectionScreen walks mPanel's children in blocks of five to
 * show each world unlocked with its star count or locked with its unlock cost.
 */
using UnityEngine;
using System.Collections;
using zaltevik;
public class ZaltevikMenuWorld : ZaltevikGUIMenuScreen {
	
	public static bool jumpToWorld = false;
	
	protected ZaltevikGUIPanel mPanel;
	protected ZaltevikGUIImageButton mIButtonBack;

	protected ZaltevikGUISprite mSpriteStar;
	protected ZaltevikGUILabel mLabelTotalStar;
	
	/// <summary>
	/// When true, preInitScreen creates neither mPanel nor the back button; mPanel is null-checked
	/// in update, draw and touch.
	/// </summary>
	protected bool overrideWorldDesign = false;
	/// <summary>
	/// When true, preInitScreen skips the star icon and total-star label.
	/// </summary>
	protected bool overrideTotalStarDesign = false;
	
	protected Texture2D textureButtonWorld;
	protected Texture2D textureButtonWorldDisabled;
	protected Texture2D textureButtonWorldPressed;
	protected Texture2D textureButtonWorldComingSoon;
	protected Texture2D textureLevelStar;
	protected Texture2D textureButtonBack;
	protected Texture2D textureButtonBackPressed;
	
	/// <summary>
	/// Index 0 colours every world number label and index i colours world i's star-count label, so
	/// when the strip is built this array needs at least NB_WORLD entries; the default holds one.
	/// </summary>
	Color[] textWorldColor = new Color[1]{Color.white};
	/// <summary>
	/// Widgets created per world in preInitScreen: button, locked sprite, star sprite, number
	/// label, star-count label; the block arithmetic in updateWorldSelectionScreen relies on this
	/// count.
	/// </summary>
	int nbChildrenOfWorldPanel = 5;
	

	public static string screenName = null;
	public override void preDefineScreen ()
	{
		screenName = this.GetType().ToString();
		
	 	setScreenPosition(0,1); 
		
		ZaltevikAccountDataManager.instance.setMenuWorldSelection(this);
	}
	
	protected virtual void setTextureButtonWorld(string _normal, string _locked, string _pressed, string _comingSoon){
		textureButtonWorld = ZaltevikGUIUtil.loadTexture(_normal);
		textureButtonWorldDisabled = ZaltevikGUIUtil.loadTexture(_locked);
		textureButtonWorldPressed = ZaltevikGUIUtil.loadTexture(_pressed);
		textureButtonWorldComingSoon = ZaltevikGUIUtil.loadTexture(_comingSoon);
	}
	
	protected virtual void setTextureLevelStar(string _normal){
		textureLevelStar = ZaltevikGUIUtil.loadTexture(_normal); 
	}
	
	protected virtual void setTextureButtonBack(string _normal, string _pressed){
		textureButtonBack = ZaltevikGUIUtil.loadTexture(_normal); 
		textureButtonBackPressed = ZaltevikGUIUtil.loadTexture(_pressed);
	}
	
	protected void setTextWorldColor(Color[] _textColor){	
		textWorldColor = _textColor;
	}
	
	public override void preInitScreen ()
	{
		if(textureButtonWorld == null){
			textureButtonWorld = ZaltevikGUIUtil.loadTexture("default_btn_level"); 
		}
		if(textureButtonWorldDisabled == null){
			textureButtonWorldDisabled = ZaltevikGUIUtil.loadTexture("default_btn_level_locked");
		}
		if(textureButtonWorldPressed == null){
			textureButtonWorldPressed = ZaltevikGUIUtil.loadTexture("default_btn_level_pressed");
		}
		if(textureButtonWorldComingSoon == null){
			textureButtonWorldComingSoon = ZaltevikGUIUtil.loadTexture("default_btn_level_coming_soon");
		}
		if(textureLevelStar == null){
			textureLevelStar = ZaltevikGUIUtil.loadTexture("default_img_level_star"); 
		}
		if(textureButtonBack == null){
			textureButtonBack = ZaltevikGUIUtil.loadTexture("default_btn_back"); 
		}
		
		if(!overrideTotalStarDesign){
			mSpriteStar = new ZaltevikGUISprite(null, new Vector2(0.9f, 0.035f), 0.08f, textureLevelStar);
			mLabelTotalStar = new ZaltevikGUILabel(null, new Vector2(0.7f, 0.05f), new Vector2(0.2f, 0.1f), "Total: " + PlayerPrefs.GetInt("GAME_NB_STAR", 0), ZaltevikGUILabel.LabelSize.BIG);
			mLabelTotalStar.setTextAnchor(TextAnchor.MiddleRight);
		}
		
		if(!overrideWorldDesign){
			
			// Worlds are zero-based and compared with <=, so MAX_WORLD 0 unlocks only the first
			// world and 1 the first two.
			int maxWorld = PlayerPrefs.GetInt("MAX_WORLD", 0);
			
			mPanel = new ZaltevikGUIPanel(new Vector2(0.03f, 0.12f), new Vector2(0.9f, 0.7f));
			// One row of NB_WORLD + 1 cells inside the panel with 5% of its width trimmed from
			// each side; with 3 worlds that is 4 cells, the last kept for the coming-soon sprite.
			Rect[] rectList = ZaltevikGUIUtil.RectQuadrillageInRect(new Rect(mPanel.rect.x + mPanel.rect.width*0.05f, mPanel.rect.y, mPanel.rect.width - mPanel.rect.width*0.1f, mPanel.rect.height), 1, ZaltevikGameManager.NB_WORLD + 1, 0.02f);
			
			for(int i = 0;i<rectList.Length;i++){
				// The final cell's single sprite becomes mPanel's last child, which
				// updateWorldSelectionScreen skips.
				if(i == rectList.Length - 1){
					new ZaltevikGUISprite(mPanel, rectList[i], textureButtonWorldComingSoon);
				}
				else{
					// All five widgets go straight into mPanel, so world i's widgets sit at
					// children 5i to 5i+4.
					ZaltevikGUIImageButton buttonPanel = new ZaltevikGUIImageButton(mPanel, rectList[i], textureButtonWorld, textureButtonWorldPressed, preOnWorldPressed, i);
					buttonPanel.setTouchableRect(0.14f, 0.32f, 0.73f, 0.37f);
					ZaltevikGUISprite spriteDisabledPanel = new ZaltevikGUISprite(mPanel, rectList[i], textureButtonWorldDisabled);
					// Star icon rect derived from the button: shifted 5% of its width left, 65% of
					// its height down, half as wide and 15% as tall.
					Rect starRect = new Rect(buttonPanel.rect.x - buttonPanel.rect.width * 0.05f, buttonPanel.rect.y + buttonPanel.rect.height * 0.65f, buttonPanel.rect.width * 0.5f, buttonPanel.rect.height * 0.15f);
					ZaltevikGUISprite spritePanelStar = new ZaltevikGUISprite(mPanel, starRect, textureLevelStar);

					ZaltevikGUILabel labelPanel1 = new ZaltevikGUILabel(mPanel, rectList[i], "" + (i+1));
					labelPanel1.setTextColor(textWorldColor[0]);
					labelPanel1.setLabelSize(ZaltevikGUILabel.LabelSize.BIG);
					// Star-count label on the star row, 38% across and 64% down the button.
					Rect labelRect = new Rect(buttonPanel.rect.x + buttonPanel.rect.width * 0.38f, buttonPanel.rect.y + buttonPanel.rect.height * 0.64f, buttonPanel.rect.width * 0.6f, buttonPanel.rect.height * 0.15f);
					ZaltevikGUILabel labelPanel2 = new ZaltevikGUILabel(mPanel, labelRect, string.Empty);
					labelPanel2.setTextColor(textWorldColor[i]);
					labelPanel2.setLabelSize(ZaltevikGUILabel.LabelSize.MEDIUM);
					
					if( i <= maxWorld ){
						buttonPanel.setVisible(true);
						spriteDisabledPanel.setVisible(false);
					}
					else{
						buttonPanel.setVisible(false);
						spriteDisabledPanel.setVisible(true);
					}
				}
			}
			mIButtonBack = new ZaltevikGUIImageButton(null, new Vector2(0.03f, 0.8f), new Vector2(0.4f, 0.2f), textureButtonBack, textureButtonBackPressed, onBackButtonPressed);	
			updateWorldSelectionScreen();
		}
	}
	
	
	public void updateWorldSelectionScreen(){
		// Runs before the mPanel check, so the total refreshes even when no world strip exists.
		mLabelTotalStar.setText("Total: " + PlayerPrefs.GetInt("GAME_NB_STAR", 0));
		
		int maxWorld = PlayerPrefs.GetInt("MAX_WORLD", 0);
		if(mPanel == null){
			return;
		}
		ArrayList childrenList = mPanel.getChildren();
		
		for(int i = 0;i<childrenList.Count;i++){
			if(i == childrenList.Count - 1)
				continue;
			
			// Only the first child of each block of five acts; i % 5 is 0 there, so i + i %
			// nbChildrenOfWorldPanel is just i and i / 5 is the zero-based world. For i = 10 that
			// is the third world, children 10 to 14.
			if(i % nbChildrenOfWorldPanel == 0){
				// Unlocked worlds show the button and the star-count label, e.g. "WORLD3_NB_STAR"
				// against three stars per level; locked worlds show the locked and star sprites
				// with the number label rewritten to NB_STAR_TO_UNLOCK_WORLD times the zero-based
				// index, so at 20 per world the third world shows "40".
				if((i/nbChildrenOfWorldPanel) <= maxWorld){
					((ZaltevikGUIImageButton)childrenList[i+i%nbChildrenOfWorldPanel]).setVisible(true);
					((ZaltevikGUISprite)childrenList[i+i%nbChildrenOfWorldPanel + 1]).setVisible(false);
					((ZaltevikGUISprite)childrenList[i+i%nbChildrenOfWorldPanel + 2]).setVisible(false);
					((ZaltevikGUILabel)childrenList[i+i%nbChildrenOfWorldPanel + 3]).setVisible(false);
					((ZaltevikGUILabel)childrenList[i+i%nbChildrenOfWorldPanel + 4]).setVisible(true);
					((ZaltevikGUILabel)childrenList[i+i%nbChildrenOfWorldPanel + 4]).setText("" + PlayerPrefs.GetInt("WORLD" + (i / nbChildrenOfWorldPanel + 1) + "_NB_STAR", 0) + "/" + (ZaltevikGameManager.NB_LEVEL_PER_WORLD * 3));
				}
				else{
					((ZaltevikGUIImageButton)childrenList[i+i%nbChildrenOfWorldPanel]).setVisible(false);
					((ZaltevikGUISprite)childrenList[i+i%nbChildrenOfWorldPanel + 1]).setVisible(true);
					((ZaltevikGUISprite)childrenList[i+i%nbChildrenOfWorldPanel + 2]).setVisible(true);
					((ZaltevikGUILabel)childrenList[i+i%nbChildrenOfWorldPanel + 3]).setVisible(true);
					((ZaltevikGUILabel)childrenList[i+i%nbChildrenOfWorldPanel + 3]).setText("" + ZaltevikGameManager.NB_STAR_TO_UNLOCK_WORLD * (i / nbChildrenOfWorldPanel));
					((ZaltevikGUILabel)childrenList[i+i%nbChildrenOfWorldPanel + 4]).setVisible(false);
				}
			}
		}
	}
	
	/// <summary>
	/// The profile fetch starts only if ZaltevikMenuCenter.zaltevikAccountLaunched is set; the flag
	/// is then cleared, so later presses skip it until it is set again.
	/// </summary>
	protected void preOnWorldPressed(object _cmd){
		if(ZaltevikMenuCenter.zaltevikAccountLaunched){
			ZaltevikAccountDataManager.instance.StartGetProfile();
		}
		ZaltevikMenuCenter.zaltevikAccountLaunched = false;
		onWorldPressed(_cmd);
	}
	
	/// <summary>
	/// Empty hook for subclasses; _cmd carries the value given to the pressed world button.
	/// </summary>
	public virtual void onWorldPressed(object _cmd){
	}
	
	public override void preDrawScreen ()
	{
		if(mPanel != null){
			mPanel.draw();
		}
	}
	
	public override void postDrawScreen ()
	{
		mSpriteStar.draw();
		mLabelTotalStar.draw();
		mIButtonBack.draw();
	}
	
	public override void preProcessTouch ()
	{
		if(mPanel != null){
			mPanel.processTouch();
		}
		mIButtonBack.processTouch();
	}
}
