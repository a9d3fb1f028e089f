/*
 * When the ParticlesManager on this object has sound enabled and the screen is touched, it plays
 * the clip for MenuScreen.currentEffect. The clip plays on a temporary GameObject that is
 * destroyed after the clip's length. The next play is blocked until timeSound for that effect has
 * elapsed.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Both arrays are indexed by MenuScreen.currentEffect, so each needs an entry for every effect
    /// number.
    /// </summary>
    public AudioClip[] sounds;
    public float[] timeSound;
    public GameObject currentObjectSound;
    private bool isSoundPlayed;

	// Use this for initialization
	void Start ()
    {
        isSoundPlayed = true;
	}

	// Update is called once per frame
	void Update ()
    {
        if (GetComponent<ParticlesManager>().isSoundEnabled && isSoundPlayed && ParticlesManager.isScreenTouched)
        {
            StartCoroutine(soundPlay(timeSound[MenuScreen.currentEffect]));
            // Cleared as soon as the coroutine starts, so later frames cannot start another sound
            // until soundPlay resets it after the wait.
            isSoundPlayed = false;
        }
	}

    IEnumerator soundPlay(float _time)
    {
        currentObjectSound = new GameObject();
        currentObjectSound.AddComponent<AudioSource>();
        currentObjectSound.GetComponent<AudioSource>().clip = sounds[MenuScreen.currentEffect];
        currentObjectSound.GetComponent<AudioSource>().Play();
        Object.Destroy(currentObjectSound, currentObjectSound.GetComponent<AudioSource>().clip.length);

        yield return new WaitForSeconds(_time);
        isSoundPlayed = true;
    }
}
