/*
 * Collectible star: Start optionally adds a pulsing LensFlare child, and when a subclass's
 * checkStarCollision accepts a trigger, OnTriggerEnter plays a sound, updates the star GUI, counts
 * the star and runs starTaken to fade and destroy it. The first star to reach initStarScript also
 * clones itself and runs starTaken on the clone at once.
 */
using UnityEngine;
using System.Collections;
using zaltevik;

public class ZaltevikStarScript : MonoBehaviour {
	public Flare mFlare;
	
	LensFlare mLensFlare;
	bool hasStarBeenUsed = false;
	
	protected bool useOneStarSound = false;
	
	/// <summary>
	/// Static and shared by all stars; reset to 1 in every Start, so the third pickup after that
	/// plays "star_3".
	/// </summary>
	static int currentStarSound = 1;
	
	/// <summary>
	/// Static; cleared by the first star to reach initStarScript and not reset here, so only one
	/// clone is made.
	/// </summary>
	static bool shouldInitStar = true;
	
	float brightnessDuration = 1.5f;
	float minBrightness = 0.7f;
	float maxBrightness = 1.1f;
	
	Color lensFlareColor;
	
	bool shouldUseFlare = true;
	
	public void setLensBrightnessDuration(float _lensBrightnessDuration){
		brightnessDuration = _lensBrightnessDuration;
	}
	
	public void setMinLensBrightness(float _minBrightness){
		minBrightness = _minBrightness;
	}
	
	public void setMaxLensBrightness(float _maxBrightness){
		maxBrightness = _maxBrightness;
	}
	
	public void setLensFlareColor(Color _color){
		lensFlareColor = _color;
	}
	
	public void useFlare(bool _shouldUseFlare){
		shouldUseFlare = _shouldUseFlare;
	}
	
	/// <summary>
	/// Hook called in Start before the flare is built, so setter calls made here take effect.
	/// </summary>
	public virtual void initLensFlare(){}
	
	IEnumerator Start () {
		if(!renderer.material.HasProperty("_Color")){
			ZaltevikUtil.showLog("Your stars should have the shader Transparent/Diffuse", ZaltevikUtil.LOG_LEVEL.WARNING);	
		}
		currentStarSound = 1;
		
		initLensFlare();
		
		if(shouldUseFlare){
			GameObject flareGO = new GameObject();
			flareGO.transform.parent = transform;
			flareGO.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.z + (Camera.mainCamera.transform.position.z > transform.position.z ? 1 : -1));
			flareGO.name = "Flare";
			
			mLensFlare = flareGO.AddComponent<LensFlare>();
			mLensFlare.flare = mFlare;
			mLensFlare.color = lensFlareColor;
			mLensFlare.brightness = minBrightness;
			
			yield return new WaitForSeconds(Random.Range(0.5f, 3f));
		
			StartCoroutine("displayLensFlare");
		}
		
		initStarScript();
	}
	
	void initStarScript(){
		if(!shouldInitStar){
			return;
		}
		shouldInitStar = false;
		
		// The clone sits 100 units back on z; starTaken starts its fade and destruction at once,
		// and its own Start does not clone again because the flag is already cleared.
		GameObject starObject = (GameObject)Instantiate(this.gameObject, transform.position - new Vector3(0,0,100), transform.rotation);
		starObject.GetComponent<ZaltevikStarScript>().starTaken();
	}
	
	/// <summary>
	/// Ramps brightness from min to max over brightnessDuration, pauses 0 to 1.5 s, ramps back,
	/// then restarts itself by name; only StopAllCoroutines in starTaken ends the loop.
	/// </summary>
	IEnumerator displayLensFlare(){
		Interpolator interpo = new LinearInterpolator(brightnessDuration, minBrightness, maxBrightness, null);
		while(!interpo.isFinished()){
			mLensFlare.brightness = interpo.getValueAsFloat();
			yield return 0;
		}
		
		yield return new WaitForSeconds(Random.Range(0f, 1.5f));
		
		interpo = new LinearInterpolator(brightnessDuration, maxBrightness, minBrightness, null);
		while(!interpo.isFinished()){
			mLensFlare.brightness = interpo.getValueAsFloat();
			yield return 0;
		}

		StartCoroutine("displayLensFlare");
	}
	
	public virtual bool checkStarCollision(Collider other){return false;}
	
	void OnTriggerEnter(Collider other) {
		if(hasStarBeenUsed){
			return;
		}
		// The base version returns false, so a star is collected only when a subclass accepts the
		// collider.
		if(checkStarCollision(other)){
			
			if(useOneStarSound){
				ZaltevikAudioManager.instance.PlaySound("game_star", ZaltevikAudioManager.SOUND_TYPE.NORMAL, 1);
			}else{
				ZaltevikAudioManager.instance.PlaySound("star_" + currentStarSound, ZaltevikAudioManager.SOUND_TYPE.NORMAL, 1);
				currentStarSound ++;
			}
			
			ZaltevikGameManager.instance.GetComponent<ZaltevikGameGUIManager>().StartUpdateStarTexture();
			
			ZaltevikGameManager.NB_STAR_TAKEN ++;
			hasStarBeenUsed = true;
			
			starTaken();
		}
	}
	
	private void starTaken(){
		// Removing the collider ends further trigger events; coroutines are stopped before the
		// fades start, since stopping them afterwards would cancel the fades too.
		Destroy(collider);

		StopAllCoroutines();
		StartCoroutine("hideLensFlare");
		StartCoroutine(reduceStarOpacity());
		
		for(int i = 0;i<gameObject.transform.GetChildCount();i++){
			if(gameObject.transform.GetChild(i).GetComponent<ParticleRenderer>()){
				gameObject.transform.GetChild(i).GetComponent<ParticleRenderer>().enabled = true;
			}
		}
		Destroy(gameObject, 1.5f);
	}
	
	IEnumerator hideLensFlare(){
		if(mLensFlare != null){
			Interpolator interpo = new LinearInterpolator(0.5f, mLensFlare.brightness, 0, null);
			while(!interpo.isFinished()){
				mLensFlare.brightness = interpo.getValueAsFloat();
				yield return null;
			}
		}
		yield return null;
	}
	
	/// <summary>
	/// Fades material alpha from 1 to 0 over 0.5 s, which needs the _Color property checked in
	/// Start, then stops emission on children with a ParticleAnimator.
	/// </summary>
	IEnumerator reduceStarOpacity(){
		Interpolator interpo = new LinearInterpolator(0.5f, 1f, 0f, null);
		while(!interpo.isFinished()){
			Color color = gameObject.renderer.material.color;
			color.a = interpo.getValueAsFloat();
			transform.renderer.material.color = color;
			yield return 0;
		}
		
		for(int i = 0;i<gameObject.transform.GetChildCount();i++){
			if(gameObject.transform.GetChild(i).GetComponent<ParticleAnimator>()){
				gameObject.transform.GetChild(i).GetComponent<ParticleEmitter>().minEnergy = 1f;
				gameObject.transform.GetChild(i).GetComponent<ParticleEmitter>().maxEnergy = 1f;
				gameObject.transform.GetChild(i).GetComponent<ParticleEmitter>().emit = false;
			}
		}
		Destroy(gameObject, 5f);
	}
}
