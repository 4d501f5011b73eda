using UnityEngine;

/// <summary>
/// Plays the clip of a given name from clips through the AudioSource beside it.
/// </summary>
public class SoundPlayer : MonoBehaviour {

	public static SoundPlayer Instance;
	public AudioClip[] clips;

	void Awake(){
		Instance = this;
	}

	public void Play(string name){
		foreach(AudioClip clip in clips)
			if(clip.name == name)
				audio.PlayOneShot(clip);
	}
}
