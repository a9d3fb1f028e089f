using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays the game's sounds and music. Each sound gets its own GameObject with an AudioSource;
/// those objects are ordinary scene objects, so a scene load ends them, while the manager itself
/// is kept across scenes.
/// </summary>
public class ZaltevikAudioManager : MonoBehaviour
{
	public enum SOUND_TYPE
	{
		// Plays once; its object is destroyed when the clip ends.
		NORMAL,
		// Music: loops until destroyed; a loop already playing under the same name is not started twice.
		LOOP,
		// Plays once; a new play of the same name stops the previous one.
		INTERRUPTABLE
	}
	
	// PlayerPrefs keys, 1 = on (default), 0 = off.
	private const string PREF_SOUND_ENABLED = "ZALTEVIK_SOUND_ENABLED";
	private const string PREF_MUSIC_ENABLED = "ZALTEVIK_MUSIC_ENABLED";
	
	// Every sound object started here; destroyed ones compare == null and are skipped.
	private List<GameObject> mSoundObjects = new List<GameObject>();
	
	// Name of the last music loop asked for, restarted when music is turned back on.
	private string mCurrentMusic = null;
	
	private static ZaltevikAudioManager g_Instance = null;
	public static ZaltevikAudioManager instance
	{
		get
		{
			// if there is no instance already set, find one in the scene or create it
			if (g_Instance == null)
			{
				g_Instance = FindObjectOfType(typeof(ZaltevikAudioManager)) as ZaltevikAudioManager;
				if (g_Instance == null)
				{
					g_Instance = new GameObject("ZaltevikAudioManager").AddComponent<ZaltevikAudioManager>();
				}
				DontDestroyOnLoad(g_Instance.gameObject);
			}
			return g_Instance;
		}
	}
	
	#region Play
	
	public void PlaySound(string _name)
	{
		PlaySound(_name, SOUND_TYPE.NORMAL, 0);
	}
	
	public void PlaySound(string _name, SOUND_TYPE _type)
	{
		PlaySound(_name, _type, 0);
	}
	
	/// <summary>
	/// _maxCopies is the largest number of copies of this sound that may play at the same time:
	/// a play that would go beyond it is skipped. 0 means no limit. Star pickups pass 1, so the
	/// same star sound never stacks on itself when stars are taken quickly.
	/// </summary>
	public void PlaySound(string _name, SOUND_TYPE _type, int _maxCopies)
	{
		// A silenced kind does not play: music is LOOP, sound is NORMAL and INTERRUPTABLE.
		if(_type == SOUND_TYPE.LOOP)
		{
			mCurrentMusic = _name;
			if(!isMusicEnabled())
			{
				return;
			}
		}
		else if(!isSoundEnabled())
		{
			return;
		}
		
		removeDestroyedSounds();
		
		if(_type == SOUND_TYPE.INTERRUPTABLE)
		{
			DestroySoundFromName(_name);
		}
		
		int nbPlaying = countSoundsFromName(_name);
		if(_type == SOUND_TYPE.LOOP && nbPlaying > 0)
		{
			return;
		}
		if(_maxCopies > 0 && nbPlaying >= _maxCopies)
		{
			return;
		}
		
		AudioClip clip = Resources.Load(_name) as AudioClip;
		if(clip == null)
		{
			ZaltevikUtil.showLog("ZaltevikAudioManager: no sound named " + _name);
			return;
		}
		
		GameObject soundObject = new GameObject(_name);
		AudioSource source = soundObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.loop = (_type == SOUND_TYPE.LOOP);
		source.Play();
		if(_type != SOUND_TYPE.LOOP)
		{
			// The object goes when its clip ends.
			Object.Destroy(soundObject, clip.length);
		}
		mSoundObjects.Add(soundObject);
	}
	
	#endregion
	
	#region Destroy
	
	// Object.Destroy takes effect at the end of the frame, so a destroyed sound is also taken out
	// of the list at once: a new play in the same frame must not see it as still playing.
	
	public void DestroySoundFromName(string _name)
	{
		if(_name == mCurrentMusic)
		{
			mCurrentMusic = null;
		}
		for(int i = mSoundObjects.Count - 1; i >= 0; i--)
		{
			if(mSoundObjects[i] != null && mSoundObjects[i].name == _name)
			{
				Object.Destroy(mSoundObjects[i]);
				mSoundObjects.RemoveAt(i);
			}
		}
	}
	
	public void DestroyAllSounds()
	{
		mCurrentMusic = null;
		for(int i = 0; i < mSoundObjects.Count; i++)
		{
			if(mSoundObjects[i] != null)
			{
				Object.Destroy(mSoundObjects[i]);
			}
		}
		mSoundObjects.Clear();
	}
	
	// Destroys the playing music loops; the music name is kept so that music on starts it again.
	private void destroyLoops()
	{
		for(int i = mSoundObjects.Count - 1; i >= 0; i--)
		{
			if(mSoundObjects[i] != null && mSoundObjects[i].GetComponent<AudioSource>().loop)
			{
				Object.Destroy(mSoundObjects[i]);
				mSoundObjects.RemoveAt(i);
			}
		}
	}
	
	#endregion
	
	#region Settings
	
	public bool isSoundEnabled()
	{
		return PlayerPrefs.GetInt(PREF_SOUND_ENABLED, 1) == 1;
	}
	
	public bool isMusicEnabled()
	{
		return PlayerPrefs.GetInt(PREF_MUSIC_ENABLED, 1) == 1;
	}
	
	public void onSoundButtonPressed()
	{
		PlayerPrefs.SetInt(PREF_SOUND_ENABLED, isSoundEnabled() ? 0 : 1);
	}
	
	public void onMusicButtonPressed()
	{
		if(isMusicEnabled())
		{
			PlayerPrefs.SetInt(PREF_MUSIC_ENABLED, 0);
			destroyLoops();
		}
		else
		{
			PlayerPrefs.SetInt(PREF_MUSIC_ENABLED, 1);
			// Starts again the music of the current screen, if any.
			if(mCurrentMusic != null)
			{
				PlaySound(mCurrentMusic, SOUND_TYPE.LOOP);
			}
		}
	}
	
	#endregion
	
	// Forgets the sound objects that are gone (clip ended or scene loaded).
	private void removeDestroyedSounds()
	{
		for(int i = mSoundObjects.Count - 1; i >= 0; i--)
		{
			if(mSoundObjects[i] == null)
			{
				mSoundObjects.RemoveAt(i);
			}
		}
	}
	
	private int countSoundsFromName(string _name)
	{
		int count = 0;
		for(int i = 0; i < mSoundObjects.Count; i++)
		{
			if(mSoundObjects[i] != null && mSoundObjects[i].name == _name)
			{
				count++;
			}
		}
		return count;
	}
}
