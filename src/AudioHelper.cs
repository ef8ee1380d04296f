using UnityEngine;
using System.Collections;

/// <summary>
/// Makes the objects that play sounds and music, and fades music in and out.
/// </summary>
public static class AudioHelper
{
	public static void CreatePlayAudioObject(AudioClip clip)
	{
		CreatePlayAudioObject(clip, 1f, false, clip != null ? clip.name : "");
	}
	
	/// <summary>
	/// A sound of the level: a missing clip plays nothing, and a sound that does not loop goes
	/// once its clip has played.
	/// </summary>
	public static void CreatePlayAudioObject(AudioClip clip, float volume, bool loop, string name)
	{
		if (clip == null)
			return;
		
		GameObject audioObject = new GameObject(name);
		Play(audioObject, clip, volume, loop);
		
		if (!loop)
			Object.Destroy(audioObject, clip.length);
	}
	
	/// <summary>
	/// Music kept across level loads; with playFadeClip it also plays the fade clip that takes
	/// the volume to its minimum.
	/// </summary>
	public static GameObject CreateGetPlayAudioObject(AudioClip clip, float volume, bool loop, AnimationClip fadeClip, bool playFadeClip)
	{
		GameObject audioObject = new GameObject(clip != null ? clip.name : "Music");
		Play(audioObject, clip, volume, loop);
		Object.DontDestroyOnLoad(audioObject);
		
		if (playFadeClip)
		{
			Animation fade = audioObject.AddComponent<Animation>();
			fade.clip = fadeClip;
			fade.Play();
		}
		return audioObject;
	}
	
	static void Play(GameObject audioObject, AudioClip clip, float volume, bool loop)
	{
		AudioSource source = audioObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.loop = loop;
		source.Play();
	}
	
	/// <summary>
	/// A positive time fades up from 0 to the source's volume; a negative one fades down to 0 and
	/// then destroys the object, so its music is made anew next time.
	/// </summary>
	public static IEnumerator FadeAudioObject(GameObject audioObject, float seconds)
	{
		AudioSource source = audioObject.GetComponent<AudioSource>();
		float volume = source.volume;
		float fadeTime = Mathf.Abs(seconds);
		
		for (float t = 0f; t < fadeTime && audioObject != null; t += Time.deltaTime)
		{
			source.volume = volume * (seconds > 0f ? t / fadeTime : 1f - t / fadeTime);
			yield return null;
		}
		
		source.volume = seconds > 0f ? volume : 0f;
		if (seconds < 0f)
			Object.Destroy(audioObject);
	}
}
