/*
 * Sets an audio source's volume from window_options, using the sound setting when ms is 0 and the
 * music setting when ms is 1. The percentage is scaled by addVolume, and the source stays muted
 * for the first second after a level loads.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class mus_sound_alone : MonoBehaviour {
	public int ms;
	public float addVolume = 1;
	private int once = 0;

	public virtual void Update () {
		// For example, optionsMusic 80 with addVolume 0.5 gives 0.4. The muted branch also sets
		// once, so Play runs only if the first Update comes after that second.
		if(Time.timeSinceLevelLoad > 1) {
			if(ms == 0)
				audio.volume = window_options.optionsSound*0.01f*addVolume;
			else if(ms == 1)
				audio.volume = window_options.optionsMusic*0.01f*addVolume;
			//---
			if(once != 1) {
				if(window_options.optionsSound > 0) 
					audio.Play();
				once = 1;
			}
		} else {
			audio.volume = 0;
			once = 1;
		}
	}
}
