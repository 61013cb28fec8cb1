using UnityEngine;

/// <summary>
/// Plays the game's sounds by name. A group ("SFX" or "GUISounds") is an object of the boot scene
/// with one child a sound, carrying its AudioSource and Sound; a sound the group lacks is added to
/// it as a blank clip.
/// </summary>
public static class SoundFX {

	public static void playSound(string soundName, string groupName){
		AudioSource source = getSource(soundName, groupName);
		if(source) source.Play();
	}

	public static void stopSound(string soundName, string groupName){
		AudioSource source = getSource(soundName, groupName);
		if(source) source.Stop();
	}

	public static void setVolume(float volume, string soundName, string groupName){
		AudioSource source = getSource(soundName, groupName);
		if(source) source.volume = volume;
	}

	public static float getVolume(string soundName, string groupName){
		AudioSource source = getSource(soundName, groupName);
		return source ? source.volume : 0f;
	}

	/// <summary>
	/// Fades through the sound's Sound component; a fade to 0 stops the sound at its end.
	/// </summary>
	public static void fadeToVolume(float volume, float time, string soundName, string groupName){
		AudioSource source = getSource(soundName, groupName);
		if(source) source.GetComponent<Sound>().fadeVolume(volume, time);
	}

	private static AudioSource getSource(string soundName, string groupName){
		GameObject group = GameObject.Find(groupName);
		if(!group) return null;
		Transform sound = group.transform.Find(soundName);
		if(!sound){
			GameObject soundObject = new GameObject(soundName);
			soundObject.transform.SetParent(group.transform);
			soundObject.AddComponent<AudioSource>();
			soundObject.AddComponent<Sound>();
			sound = soundObject.transform;
		}
		return sound.GetComponent<AudioSource>();
	}
}
