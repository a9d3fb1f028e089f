/*
 * Update starts showLaser every frame. The isShowingLaser flag makes overlapping runs exit at
 * once, so the renderer shows for 0.1 seconds, hides, and then repeats.
 */
using UnityEngine;
using System.Collections;

public class LazerScript : MonoBehaviour
{
    private bool isShowingLaser;
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        StartCoroutine("showLaser");
	}

    IEnumerator showLaser()
    {
        if (!isShowingLaser)
        {
            isShowingLaser = true;
            gameObject.renderer.enabled = true;
            yield return new WaitForSeconds(0.1f);
            resetLaser();
            isShowingLaser = false;
        }
    }

    public void resetLaser()
    {
        gameObject.renderer.enabled = false;
    }
}
