/*
 * Steps a renderer's material mainTexture through images, spending animationDuration seconds per
 * full pass. Play, Stop and playAtStart only set playMode. Update starts play_routine whenever the
 * mode is STARTED and no pass is running, so looping comes from Update restarting it after each
 * pass.
 */
using UnityEngine;
using System.Collections;

public class DefaultImageSequencePlayer : MonoBehaviour {
	
	public Texture[] images;
	public bool playAtStart;
	public float animationDuration = 1F;
	public bool loop;

	protected enum PLAY_MODE {
		STOPPED,
		STARTED,
		PLAYING
	}
	
	protected PLAY_MODE playMode;
	protected bool isPlaying;
	protected float lapTime;
	protected bool isLoopFinished = true;
	
	// Use this for initialization
	void Start () {
		if(playAtStart)
			playMode = PLAY_MODE.STARTED;
	}
	
	// Update is called once per frame
	void Update () {
		switch (playMode)
		{
			case PLAY_MODE.STARTED:
			// isLoopFinished keeps a second coroutine from starting while one is still running.
			if(isLoopFinished)
				StartCoroutine("play_routine");
			break;
		}
	}
	
	public void Play(){
		playMode = PLAY_MODE.STARTED;
	}
	
	public void Stop(){
		playMode = PLAY_MODE.STOPPED;
	}
	
	IEnumerator play_routine (){
		if(images.Length>0)
			lapTime = animationDuration/ images.Length;

		isLoopFinished = false;
		if(renderer && renderer.material){
			for(int i=0; i<images.Length; i++){
				// Stop takes effect at the next frame change, not immediately.
				if(playMode == PLAY_MODE.STOPPED){
					break;
				}else{
					renderer.material.mainTexture = images[i];
					yield return new WaitForSeconds(lapTime);
				}
			}}
		if(!loop)
			playMode = PLAY_MODE.STOPPED;
		isLoopFinished = true;
	}
}
