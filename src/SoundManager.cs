using UnityEngine;

/// <summary>
/// Plays the game's sounds from the AudioSources under the SoundManager object, where a scene has
/// one.
/// </summary>
public static class SoundManager {

	public static void PlayClick(){
		Play("Click");
	}

	public static void PlayAddMoney(){
		Play("AddMoney");
	}

	public static void PlayBuy(){
		Play("Buy");
	}

	private static void Play(string sound){
		GameObject soundManager = GameObject.Find("SoundManager");
		if(soundManager != null){
			soundManager.transform.FindChild(sound).GetComponent<AudioSource>().Play();
		}
	}
}
