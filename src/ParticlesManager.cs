/*
 * Spawns the selected particle effect where the player touches, drives device vibration, and shows
 * toggle buttons for vibration and sound. Start restores both toggles from PlayerPrefs and
 * computes the touch zone. Update does nothing while a scene loads and handles Escape. It then
 * feeds touches to the buttons and raycasts from the pointer to move a marker object, spawning the
 * effect at the marker when detectTouch accepts a touch. OnGUI draws both buttons.
 */
using UnityEngine;
using zaltevik;

public class ParticlesManager : MonoBehaviour
{
	private Rect invisibleRect;
	public GameObject[] mParticlesGO;
	private GameObject moveThis;

	private ZaltevikGUIImageButton mIButtonVibration;
	private ZaltevikGUIImageButton mIButtonSound;
	
	[HideInInspector]
	public	bool	isSoundEnabled	= true;
	private bool	isVibratorEnabled = true;
	
	public static 	bool	isScreenTouched = false;
	
    RaycastHit hit;
	
	void Start ()
	{
		mIButtonVibration = new ZaltevikGUIImageButton( null, new Vector2(0.84f, 0.87f), new Vector2(0.16f, 0.16f), "Effect/btn_vibration", "Effect/btn_vibration", new ZaltevikGUIImageButton.buttonPressedCB(onVibrationButtonPressed));
		mIButtonVibration.setTouchableRect(0.1f,0.25f,0.8f,0.55f);

		// GetInt returns 0 for a key never saved, so vibration starts off on a first run while
		// sound (default 1 below) starts on; the field initializers are overwritten here.
		isVibratorEnabled = ( PlayerPrefs.GetInt( "PREF_VIBRATE_ENABLE" ) == 1 );
		updateVibratorImageButton();
		
		mIButtonSound = new ZaltevikGUIImageButton( null, new Vector2(0.685f, 0.87f), new Vector2(0.16f, 0.16f), "Effect/btn_sound", "Effect/btn_sound", new ZaltevikGUIImageButton.buttonPressedCB(onSoundButtonPressed));
		mIButtonSound.setTouchableRect(0.1f,0.25f,0.8f,0.55f);

		isSoundEnabled = PlayerPrefs.GetInt("PREF_SOUND_ENABLE",1) == 1 ? true : false;		
		updateSoundImageButton();
		
        moveThis = new GameObject("MoveThis");
		// Band in GUI coordinates (top-left origin) from 15% to 90% of the height; with height
		// 1000 it spans y 150 to 900, so touches in the top and bottom strips spawn nothing.
		invisibleRect = new Rect(0, Screen.height*0.15f,Screen.width, Screen.height-Screen.height*0.25f);
		ZaltevikUIManager.instance.isSceneLoading = false;
    }

void Update ()
	{	
		// on ne fait pas d'update si la scene est en chargement
		if ( ZaltevikUIManager.instance.isSceneLoading )
		{	return; }
		
		// test si la touche de menu Android a ete pressee pour revenir au menu jeu
		if ( Input.GetKeyUp(KeyCode.Escape ) )
		{
			ZaltevikUIManager.instance.isSceneLoading = true;
			SparkWrapper.getInstance().stopVibration();
			Application.LoadLevel(1);
		}

		mIButtonVibration.processTouch();

		mIButtonSound.processTouch();

		Ray ray= Camera.main.ScreenPointToRay(Input.mousePosition);
		
		
		// Both spawning and the stop branch need a raycast hit; with no collider under the pointer
		// only the touchCount check below stops vibration.
		if (Physics.Raycast(ray, out hit))
		{
			moveThis.transform.position = hit.point;
			
				if (detectTouch()) 
				{
					
					Instantiate(mParticlesGO[MenuScreen.currentEffect], moveThis.transform.position, moveThis.transform.rotation); 
					if ( isVibratorEnabled )
						SparkWrapper.getInstance().vibrate();
					isScreenTouched = true;
				}
				else 
				{
					SparkWrapper.getInstance().stopVibration();
					isScreenTouched = false;
				}
		}
		
		// Stops vibration once every finger is lifted, whatever the raycast found.
		if ( Input.touchCount == 0 )
		{
			SparkWrapper.getInstance().stopVibration();
			isScreenTouched = false;
		}
	}

private void onVibrationButtonPressed( object cmd )
{
	isVibratorEnabled = !isVibratorEnabled;
	
	PlayerPrefs.SetInt("PREF_VIBRATE_ENABLE",isVibratorEnabled == true ? 1 : 0 );
	
	updateVibratorImageButton();
}

private void updateVibratorImageButton()
{
	if ( isVibratorEnabled == false )
	{
		mIButtonVibration.setTextures("Effect/btn_vibration_disabled", "Effect/btn_vibration_disabled");
	}
	else
	{
		mIButtonVibration.setTextures("Effect/btn_vibration", "Effect/btn_vibration" );
	}
}

private void onSoundButtonPressed( object cmd )
{
	isSoundEnabled = !isSoundEnabled;
	
	PlayerPrefs.SetInt("PREF_SOUND_ENABLE", isSoundEnabled==true ? 1 : 0 );
	
	updateSoundImageButton();
}

private void updateSoundImageButton()
{
	if ( isSoundEnabled == false )
	{
		mIButtonSound.setTextures("Effect/btn_sound_disabled", "Effect/btn_sound_disabled");
	}
	else
	{
		mIButtonSound.setTextures("Effect/btn_sound", "Effect/btn_sound" );
	}
}

public bool detectTouch()
{
 if (Application.platform == RuntimePlatform.Android)
   {
    for (int i = 0; i < Input.touchCount; i++)
    {
     // Only the first touch that began or moved decides the result; ended or canceled touches met
     // before it stop vibration, stationary ones are skipped, and off Android the result is always
     // false.
     if (Input.touches[i].phase == TouchPhase.Began || Input.touches[i].phase == TouchPhase.Moved)
      {
       return isTouchInRect(Input.GetTouch(i).position);
      }else if (Input.touches[i].phase == TouchPhase.Ended || Input.touches[i].phase == TouchPhase.Canceled)
      {
		if ( isVibratorEnabled )
			SparkWrapper.getInstance().stopVibration();
      }
    }
   }
    return false;
}

bool isTouchInRect (Vector2 position)
{
	
 // Touch y grows upward from the bottom while the Rect uses a top origin; with height 1000 a touch
 // at y 50 maps to 950 and falls outside.
 position = new Vector2(position.x, Screen.height-position.y);
 return invisibleRect.Contains(position);
}

void OnGUI()
{
	mIButtonVibration.draw();
	mIButtonSound.draw();
}

}
