/*
 * Plays the room scene's button, door, clock and firework sounds, plus its fire and music, through
 * child audio sources. Other code writes a code into numSoundR, numSoundR2 or numSoundR3. Update
 * calls sFade each frame, then plays the matching clip and clears the channel. Start begins fire
 * and music at zero volume and requests a fade-in, which sFade applies over the first frames.
 */
using UnityEngine;
using System;


[System.Serializable]
[RequireComponent (typeof (AudioSource))]
public class music_sounds_room : MonoBehaviour
{

		public AudioClip audio1; //--*--*--*--*--info--*--*--*--*-- button info
		public AudioClip audio2;//--*--*--*--*--info--*--*--*--*-- button achieve
		public AudioClip audio3;//--*--*--*--*--info--*--*--*--*-- button back
		public AudioClip audio4;//--*--*--*--*--info--*--*--*--*-- clock stop button
		public AudioClip audio5;//--*--*--*--*--info--*--*--*--*-- doors
		public AudioClip audio6;//--*--*--*--*--info--*--*--*--*-- fireplace
		public AudioClip audio7;//--*--*--*--*--info--*--*--*--*-- fw
		public AudioClip audio8;//--*--*--*--*--info--*--*--*--*-- clock
		public AudioClip audio9;//--*--*--*--*--info--*--*--*--*-- music
		
		
/// <summary>
/// Request channels polled and cleared by Update. numSoundR takes codes 1 to 5, numSoundR2 only 8
/// and numSoundR3 only 7; any other code stays stored without sound.
/// </summary>
[System.NonSerialized]
public static int numSoundR = 0;
[System.NonSerialized]
public static int numSoundR2 = 0;
[System.NonSerialized]
public static int numSoundR3 =0;

Transform buttons;
Transform windows;
Transform music;
Transform achieve;
Transform fire;
Transform fw;

Transform clock;

Transform env1;
Transform other;

/// <summary>
/// fadeTime counts seconds since the last fade request, fadeMode is true while the fade writes
/// volumes, and fadeAmpl holds the start (x) and end (y) factors.
/// </summary>
float fadeTime;
bool fadeMode;
Vector2 fadeAmpl;

public void Start ()
		{
		buttons 		= transform.Find ("buttons");
		windows 		= transform.Find ("windows");
		music 			= transform.Find ("music");
		achieve 		= transform.Find ("achieve");
		fire 			= transform.Find ("fire");
		fw 				= transform.Find ("fw");
		clock 			= transform.Find ("clock");
		env1 			= transform.Find ("env1");
		other 			= transform.Find ("other");
		
		music_sounds_room.numSoundR =  0;	
		music_sounds_room.numSoundR2 =  0;	
		music_sounds_room.numSoundR3 =  0;	

		// Both start at volume scale 0, so they stay silent until sFade's fade-in, requested
		// below, raises them.
		SoundPlay (fire,audio6,0,1);
		SoundPlay (music,audio9,0,2);
		
		music_sounds.soundFade = 1;
		}

public void SoundPlay (Transform source, AudioClip clip, float volumeScale, int option)
		{
		source.audio.Stop();
		source.audio.clip = clip;		
		
		if (option == 1)
			{			
			source.audio.volume = window_options.optionsSound * 0.01f * volumeScale;
			if (window_options.optionsSound > 0)
				source.audio.Play();
			}
		else if (option == 2)
			{			
			source.audio.volume = window_options.optionsMusic * 0.01f * volumeScale;
			if (window_options.optionsMusic > 0)
				source.audio.Play();
			}
		}

/// <summary>
/// Fades music, fire, clock and fireworks together with one lerp. Fire, clock and fireworks follow
/// the sound option, as they were started; clock and fireworks stay at 10% and 7% of it, so with
/// sound at 100 and the fade complete, the clock is 0.1 and fireworks 0.07.
/// </summary>
public void sFade ()
		{
		// Code 1 fades in from 0 and code 2 fades out to 0. Any other positive code restarts the
		// fade with the previous factors.
		if (music_sounds.soundFade > 0)
				{
				if (music_sounds.soundFade == 1)
					{
					fadeAmpl.x = 0;
					fadeAmpl.y = 1;			
					}
				
				else if (music_sounds.soundFade ==2)
					{
					fadeAmpl.x = 1;
					fadeAmpl.y = 0;
					}
				
				fadeTime = 0;
				fadeMode = true;
				music_sounds.soundFade = 0;
				}
		
		fadeTime += Time.deltaTime;
		
		if (fadeMode)
			{
			// 0.75 * fadeTime reaches 1 after about 1.33 seconds, where Lerp clamps, and writing
			// stops after 2 seconds. A fade-out leaves the sources playing at volume 0.
			float alpha = Mathf.Lerp (fadeAmpl.x, fadeAmpl.y, 0.75f * fadeTime);
			music.audio.volume = window_options.optionsMusic * 0.01f * alpha;
			fire.audio.volume = window_options.optionsSound * 0.01f * alpha;
			
			clock.audio.volume = 0.1f * window_options.optionsSound * 0.01f * alpha;
			
			fw.audio.volume = 0.07f * window_options.optionsSound * 0.01f * alpha;
			}
		
		if (fadeTime > 2)
			fadeMode = false;
		}

public void Update ()
		{
		sFade();
		
		if (music_sounds_room.numSoundR == 1)
			{
			SoundPlay (buttons,audio1,1,1);
			music_sounds_room.numSoundR = 0;
			
			}
		else if (music_sounds_room.numSoundR == 2)
			{
			SoundPlay (buttons,audio2,1,1);
			music_sounds_room.numSoundR = 0;
			
			}
		else if (music_sounds_room.numSoundR == 3)
			{
			SoundPlay (buttons,audio3,1,1);
			music_sounds_room.numSoundR = 0;
			
			}

		else if (music_sounds_room.numSoundR == 4)
			{
			SoundPlay (other,audio4,1,1);
			music_sounds_room.numSoundR = 0;
			
			}

		else if (music_sounds_room.numSoundR == 5)
			{
			SoundPlay (buttons,audio5,0.5f,1);
			music_sounds_room.numSoundR = 0;
			
			}		
			
		if (music_sounds_room.numSoundR3 == 7)
			{
				SoundPlay (fw,audio7,1,1);
				music_sounds_room.numSoundR3 = 0;
			
			}
		if (music_sounds_room.numSoundR2 == 8)
			{
				// Played at 0.1 scale, the same share the fade gives the clock source.
				SoundPlay (clock,audio8,0.1f,1);
				music_sounds_room.numSoundR2 = 0;
			
			}
		}
}
