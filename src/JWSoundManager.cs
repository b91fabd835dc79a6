using System.Collections.Generic;
using UnityEngine;
using Race;

/// <summary>
/// Music on the manager's own AudioSource; each sound on a child object of its own, found by the
/// id it was played with.
/// </summary>
public class JWSoundManager : Singleton<JWSoundManager>
{
	public long index = 0;

	private bool isPlaySound = true;
	private bool isPlayMusic = true;
	private AudioSource music;
	private Dictionary<long, GameObject> soundObjs = new Dictionary<long, GameObject>();

	public static JWSoundManager GetInstance()
	{
		return Instance;
	}

	/// <summary>
	/// Turning sounds off stops the ones playing.
	/// </summary>
	public void setPlaySound(bool isPlay)
	{
		isPlaySound = isPlay;
		if (!isPlay)
		{
			foreach (GameObject obj in soundObjs.Values)
			{
				obj.GetComponent<AudioSource>().Stop();
			}
		}
	}

	/// <summary>
	/// Turning music off stops it; turning it on again plays the last music.
	/// </summary>
	public void setPlayMusic(bool isPlay)
	{
		isPlayMusic = isPlay;
		if (music == null)
		{
			return;
		}
		if (!isPlay)
		{
			music.Stop();
		}
		else if (music.clip != null && !music.isPlaying)
		{
			music.Play();
		}
	}

	/// <summary>
	/// A new id for PlaySound.
	/// </summary>
	public long getId()
	{
		index++;
		return index;
	}

	public void PlaySound(long id, AudioClip clip, bool isLoop)
	{
		if (!isPlaySound)
		{
			return;
		}
		AudioSource source = getSoundObj(id).GetComponent<AudioSource>();
		source.clip = clip;
		source.loop = isLoop;
		source.Play();
	}

	public void PlayMusic(AudioClip clip)
	{
		if (music == null)
		{
			music = gameObject.AddComponent<AudioSource>();
		}
		music.clip = clip;
		music.loop = true;
		if (isPlayMusic)
		{
			music.Play();
		}
	}

	public void StopMusic()
	{
		if (music != null)
		{
			music.Stop();
		}
	}

	/// <summary>
	/// path is a Resources path without its extension.
	/// </summary>
	public void PlayMusicWithPath(string path)
	{
		PlayMusic(Resources.Load<AudioClip>(path));
	}

	public void StopSound(long id)
	{
		if (soundObjs.ContainsKey(id))
		{
			soundObjs[id].GetComponent<AudioSource>().Stop();
		}
	}

	/// <summary>
	/// The object that plays sound id, made on first use.
	/// </summary>
	public GameObject getSoundObj(long id)
	{
		if (!soundObjs.ContainsKey(id))
		{
			GameObject obj = new GameObject("sound_" + id);
			obj.transform.parent = transform;
			obj.AddComponent<AudioSource>();
			soundObjs[id] = obj;
		}
		return soundObjs[id];
	}

	public void removeSoundObj(long id)
	{
		if (soundObjs.ContainsKey(id))
		{
			Destroy(soundObjs[id]);
			soundObjs.Remove(id);
		}
	}
}
