/*
 * Plays the match-3 scene's sound effects and background music through a set of child audio
 * sources. Other code asks for a sound by writing a code number into one of the public static int
 * channels. Update polls every channel once per frame, passes the matching clip and child source
 * to SoundPlay, and writes 0 back so each request plays once. Several channels can each carry a
 * request in the same frame, but a second write to one channel before the next Update replaces the
 * first. Music starts five seconds after the level loads at zero volume, and sFade then raises it,
 * taking its request from music_sounds.soundFade.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
[RequireComponent (typeof (AudioSource))]
public class music_sounds_match3 : MonoBehaviour
{

		public AudioClip audio1; //--*--*--*--*--info--*--*--*--*-- gem swap
		public AudioClip audio2;//--*--*--*--*--info--*--*--*--*-- dynamit
		public AudioClip audio3;//--*--*--*--*--info--*--*--*--*-- broom
		public AudioClip audio4;//--*--*--*--*--info--*--*--*--*-- squash
		public AudioClip audio5;//--*--*--*--*--info--*--*--*--*-- fw info
		public AudioClip audio6;//--*--*--*--*--info--*--*--*--*-- chat
		public AudioClip audio7;//--*--*--*--*--info--*--*--*--*-- score progress
		public AudioClip audio8;//--*--*--*--*--info--*--*--*--*-- bonus final win
		public AudioClip audio9;//--*--*--*--*--info--*--*--*--*-- bonus play time
		public AudioClip audio10;//--*--*--*--*--info--*--*--*--*-- bonus fw final
		public AudioClip audio11;//--*--*--*--*--info--*--*--*--*-- StageBreak
		public AudioClip audio12;//--*--*--*--*--info--*--*--*--*-- big firework
		public AudioClip audio13;//--*--*--*--*--info--*--*--*--*-- end session
		public AudioClip audio14;//--*--*--*--*--info--*--*--*--*-- pop gem3
		public AudioClip audio15;//--*--*--*--*--info--*--*--*--*-- fw wand big
		public AudioClip audio16;//--*--*--*--*--info--*--*--*--*-- move gems
		public AudioClip audio17;//--*--*--*--*--info--*--*--*--*-- break cell
		public AudioClip audio18;//--*--*--*--*--info--*--*--*--*-- bomb 1
		public AudioClip audio19;//--*--*--*--*--info--*--*--*--*-- bomb 2
		public AudioClip audio20;//--*--*--*--*--info--*--*--*--*-- bomb 3
		public AudioClip audio21;//--*--*--*--*--info--*--*--*--*-- bomb 4
		public AudioClip audio22;//--*--*--*--*--info--*--*--*--*-- match 1
		public AudioClip audio23;//--*--*--*--*--info--*--*--*--*-- match 2
		public AudioClip audio24;//--*--*--*--*--info--*--*--*--*-- timeLine 23 short
		public AudioClip audio25;//--*--*--*--*--info--*--*--*--*-- timeLine 23 short2
		public AudioClip audio26;//--*--*--*--*--info--*--*--*--*-- timeLine 24
		public AudioClip audio27;//--*--*--*--*--info--*--*--*--*-- box up
		public AudioClip audio28;//--*--*--*--*--info--*--*--*--*-- box down
		public AudioClip audio29;//--*--*--*--*--info--*--*--*--*-- box big
		public AudioClip audio30;//--*--*--*--*--info--*--*--*--*-- retro tv
		public AudioClip audio31;//--*--*--*--*--info--*--*--*--*-- stars button
		public AudioClip audio32;//--*--*--*--*--info--*--*--*--*-- timeLine2 26 update
		public AudioClip audio33;//--*--*--*--*--info--*--*--*--*-- timeLine2 26 Out
		public AudioClip audio34;//--*--*--*--*--info--*--*--*--*-- bombGem1
		public AudioClip audio35;//--*--*--*--*--info--*--*--*--*-- bombGem2
		public AudioClip audio36;//--*--*--*--*--info--*--*--*--*-- bombGem3
		public AudioClip audio37;//--*--*--*--*--info--*--*--*--*-- bombGem4
		public AudioClip audio38;//--*--*--*--*--info--*--*--*--*-- bombGem5
		public AudioClip audio39;//--*--*--*--*--info--*--*--*--*-- button src
		public AudioClip audio40;//--*--*--*--*--info--*--*--*--*-- button mineFind
		public AudioClip audio41;//--*--*--*--*--info--*--*--*--*-- star
		public AudioClip audio42;//--*--*--*--*--info--*--*--*--*-- tnt
		public AudioClip audio43;//--*--*--*--*--info--*--*--*--*-- fireworkstar
		public AudioClip audio44;//--*--*--*--*--info--*--*--*--*-- cracker
		public AudioClip audio45;//--*--*--*--*--info--*--*--*--*-- opensign
		public AudioClip audio46;//--*--*--*--*--info--*--*--*--*-- mining sign
		public AudioClip audio47_m;//--*--*--*--*--info--*--*--*--*-- music 1
		public AudioClip audio48_m;//--*--*--*--*--info--*--*--*--*-- music 2
		public AudioClip audio49_m;//--*--*--*--*--info--*--*--*--*-- music 3
		public AudioClip audio50_m;//--*--*--*--*--info--*--*--*--*-- music 4
		public AudioClip audio51_m;//--*--*--*--*--info--*--*--*--*-- music 5
		public AudioClip audio52;//--*--*--*--*--info-->--*--*--*-- timebonus cube miss
		public AudioClip audio53;//--*--*--*--*--info--*--*--*--*--- hat on
		public AudioClip audio54;//--*--*--*--*--info--*--*--*--*--- doggy bomb
		public AudioClip audio55;//--*--*--*--*--info--*--*--*--*--- doggy windows
		public AudioClip audio56;//--*--*--*--*--info--*--*--*--*--- bonus 1_3 info 10
		public AudioClip audio57;//--*--*--*--*--info--*--*--*--*--- doggy finito
		public AudioClip audio58;//--*--*--*--*--info--*--*--*--*--- pet info
		public AudioClip audio59;//--*--*--*--*--info--*--*--*--*--- pet cry
		public AudioClip audio60;//--*--*--*--*--info--*--*--*--*--- bonus3 out
		public AudioClip audio61;//--*--*--*--*--info--*--*--*--*--- break cell2
		public AudioClip audio62;//--*--*--*--*--info--*--*--*--*--- pet camera
		public AudioClip audio63;//--*--*--*--*--info--*--*--*--*--- break cell3
		public AudioClip audio64;//--*--*--*--*--info--*--*--*--*--- hint bonus meet
		public AudioClip audio65;//--*--*--*--*--info--*--*--*--*--- cell broke1
		public AudioClip audio66;//--*--*--*--*--info--*--*--*--*--- cell broke2
		public AudioClip audio67;//--*--*--*--*--info--*--*--*--*--- cell broke3
		public AudioClip audio68;//--*--*--*--*--info--*--*--*--*--- cell broke4
		public AudioClip audio69;//--*--*--*--*--info--*--*--*--*--- cell broke5
		public AudioClip audio70;//--*--*--*--*--info--*--*--*--*--- FeverMeterIncrease
		public AudioClip audio71;//--*--*--*--*--info--*--*--*--*--- AlertColorBomb
		
/// <summary>
/// Request channels, one per group of sounds, read and cleared by Update. In numSoundM3 each code N
/// plays audioN. The other channels map codes to clips in their own ways, such as numSoundM3b codes
/// 1 to 4 playing audio18 to audio21.
/// </summary>
[System.NonSerialized]
public static int numSoundM3 = 0;
[System.NonSerialized]
public static int numSoundM3b = 0;
[System.NonSerialized]
public static int numSoundM3bb = 0;
[System.NonSerialized]
public static int numSoundM3b2 = 0;
[System.NonSerialized]
public static int numSoundM3m = 0;		
[System.NonSerialized]
public static int numSoundM3t = 0;
[System.NonSerialized]
public static int numSoundM3a = 0;
[System.NonSerialized]
public static int numSoundM3aa = 0;
[System.NonSerialized]
public static int numSoundM3s = 0;
[System.NonSerialized]
public static int numSoundM3c = 0;
[System.NonSerialized]
public static int numSoundM3c2 = 0;

/// <summary>
/// Chooses which of gems2, gems3 and gems4 takes the next move sound, cycling 0, 1, 2.
/// </summary>
int moveOnce;
/// <summary>
/// Seconds since the last move sound; a move request waits, still pending, until this passes 0.07.
/// </summary>
float moveOnceTime;
/// <summary>
/// Alternates the break-cell request between cell1 and cell2.
/// </summary>
int cellOnce;
/// <summary>
/// Alternates the match request between match1 with audio22 and match2 with audio23.
/// </summary>
int matchOnce;
/// <summary>
/// Stage of the repeating timeline sound for numSoundM3t code 1: 0 not started, 1 playing audio24,
/// 2 repeating audio25.
/// </summary>
int timeLineOnce;
/// <summary>
/// Seconds since the last timeline clip started, compared with clip lengths to time the repeats.
/// </summary>
float timeLineTime;
/// <summary>
/// Position in the five bomb-gem clips audio34 to audio38 played by bombGemSound.
/// </summary>
int bombGem;
/// <summary>
/// Track choice read in Start; only 1 to 5 select a track, and any other value leaves the scene
/// without music.
/// </summary>
int numMusic;
/// <summary>
/// Selects which of audio65, audio66 and audio67 the next numSoundM3c code 1 plays.
/// </summary>
int cellOrder;

/// <summary>
/// Child sources found by name in Start. SoundPlay stops a source before playing, so each source
/// holds one clip at a time and a new request on a busy source cuts off its old clip.
/// </summary>
Transform buttons;
Transform windows;
Transform music;
Transform gems1;
Transform gems2;
Transform gems3;
Transform gems4;

Transform bomb1;
Transform bomb2;
Transform bomb3;
Transform bomb4;
Transform bGem;

Transform match1;
Transform match2;
Transform cell1;
Transform cell2;
Transform timeLine;
Transform box1;
Transform box2;
Transform other;
Transform other2;
Transform env1;
Transform sounds;
Transform bonus;
Transform cellBroke1;
Transform cellBroke2;
Transform cellBroke3;

/// <summary>
/// fadeTime counts seconds since the last fade request, fadeMode is 1 while the fade still drives
/// the music volume, and fadeAmpl holds the start (x) and end (y) volume factors.
/// </summary>
float fadeTime;
int fadeMode;
Vector2 fadeAmpl;
int firstTime;
/// <summary>
/// Set to 1 once the music has been started, so the track is chosen only once per scene.
/// </summary>
int startMusic;

/// <summary>
/// Looks up the child sources, and each must exist with an AudioSource for SoundPlay to work on it.
/// Only some request channels are cleared here; the rest keep whatever value they held, since
/// statics outlive the scene.
/// </summary>
public void Start ()
		{

		buttons 		= transform.Find ("buttons");
		windows 		= transform.Find ("windows");
		music 			= transform.Find ("music");
		gems1 			= transform.Find ("gems1");
		gems2 			= transform.Find ("gems2");
		gems3 			= transform.Find ("gems3");
		gems4 			= transform.Find ("gems4");
		bomb1 			= transform.Find ("bomb1");
		bomb2 			= transform.Find ("bomb2");
		bomb3 			= transform.Find ("bomb3");
		bomb4 			= transform.Find ("bomb4");
		bGem 			= transform.Find ("bGem");
		match1 			= transform.Find ("matches1");
		match2 			= transform.Find ("matches2");
		cell1 			= transform.Find ("cell1");
		cell2 			= transform.Find ("cell2");		
		box1 			= transform.Find ("box1");
		box2 			= transform.Find ("box2");
		timeLine 		= transform.Find ("timeLine");
		other 			= transform.Find ("other");
		other2 			= transform.Find ("other2");
		env1 			= transform.Find ("env1");
		sounds 			= transform.Find ("sounds");
		bonus 			= transform.Find ("bonus");
		
		cellBroke1		= transform.Find ("cell_broke1");
		cellBroke2		= transform.Find ("cell_broke2");
		cellBroke3		= transform.Find ("cell_broke3");

		music_sounds_match3.numSoundM3 =  0;	
		music_sounds_match3.numSoundM3t =  0;	
		music_sounds_match3.numSoundM3s =  1;

		// Asks for a fade from 0 to full music volume. sFade first runs only after five seconds,
		// when the music starts.
		music_sounds.soundFade = 1;
		// Takes the second element of PlayerOptions entry 19 as the track number.
		numMusic = Convert.ToInt32 (((IList)saveGame.PlayerOptions[19])[1]);
		}

/// <summary>
/// Stops whatever the channel was playing and swaps in the new clip. option selects the volume
/// setting: 1 is sound, 2 is music, and any other value only stops and sets the clip. Volume =
/// setting percent * 0.01 * volumeScale, so a setting of 80 with volumeScale = 0.5 gives 0.4. With a setting of 0 the clip is
/// loaded but never played.
/// </summary>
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
/// Runs each frame once the music has started. A nonzero music_sounds.soundFade picks the start and
/// end factors, restarts the timer and is cleared. The music volume is then lerped between the
/// factors for up to three seconds. Codes: 1 fades 0 to 1, 2 fades down to 0, 3 fades 0.3 to 1, 4
/// fades 1 to 0.3; any other positive value reuses the previous factors.
/// </summary>
public void sFade ()
		{
		if (music_sounds.soundFade > 0)
				{
				if (music_sounds.soundFade == 1)
					{
					fadeAmpl.x = 0;
					fadeAmpl.y = 1;			
					}
				
				else if (music_sounds.soundFade == 2)
					{
					// A fade-out starts from 1 when the previous fade aimed at 1 (codes 1 and 3)
					// and otherwise from 0.3. The choice follows the last target, not the current
					// volume.
					if (fadeAmpl.y == 1){
					fadeAmpl.x = 1;
					fadeAmpl.y = 0;
					}else{
					fadeAmpl.x = 0.3f;
					fadeAmpl.y = 0;
					}
										
					}
				
				else if (music_sounds.soundFade == 3)
					{
				fadeAmpl.x = 0.3f;
				fadeAmpl.y = 1;	
					
					}
				else if (music_sounds.soundFade == 4)
					{
					fadeAmpl.x = 1;
					fadeAmpl.y = 0.3f;		
					}
					
					
				fadeTime = 0;
				music_sounds.soundFade = 0;
				fadeMode = 1;
				}
		
		fadeTime += Time.deltaTime;
		
		if (fadeMode == 1)
			{
				// Lerp clamps its parameter at 1, so 0.55 * fadeTime reaches the end factor at
				// about 1.82 seconds. For code 3 with optionsMusic 80, after 1 second alpha is 0.3
				// + 0.7 * 0.55 = 0.685 and the volume is 0.548.
				float alpha = Mathf.Lerp (fadeAmpl.x, fadeAmpl.y, 0.55f * fadeTime);
				music.audio.volume = window_options.optionsMusic * 0.01f * alpha;
			}
		
		// After three seconds the volume is left at its last value and no longer rewritten each
		// frame.
		if (fadeTime > 3 && fadeMode == 1)
			fadeMode = 0;
		}

	/// <summary>
	/// Plays the next of five clips on bGem at 0.7 scale each time a bomb request is handled,
	/// cycling audio34 to audio38 and back, so consecutive bombs sound different. All five share
	/// one source, so each cuts off the one before.
	/// </summary>
	public void bombGemSound()
		{	
		if (bombGem == 0)
			{
			SoundPlay (bGem,audio34,0.7f,1);
			bombGem = 1;
		
			}
			
		else if (bombGem == 1)
			{
			SoundPlay (bGem,audio35,0.7f,1);
			bombGem = 2;
			}
			
		else if (bombGem == 2)
			{
			SoundPlay (bGem,audio36,0.7f,1);
			bombGem = 3;
			}
			
		else if (bombGem == 3)
			{
			SoundPlay (bGem,audio37,0.7f,1);
			bombGem = 4;
			}
			
		else if (bombGem == 4)
			{
			SoundPlay (bGem,audio38,0.7f,1);
			bombGem = 0;
			}
		}

/// <summary>
/// Polls the request channels in a fixed order. Within one channel an if-else chain handles at most
/// one code per frame, while separate channels use separate if statements and can all play in the
/// same frame. A code with no matching branch, or whose branch condition fails, stays in its
/// channel and is tried again next frame.
/// </summary>
public void Update ()
		{
		moveOnceTime += Time.deltaTime;
		
		// Music and fading wait until five seconds after the level loads.
		if (Time.timeSinceLevelLoad > 5)
			{
			if (startMusic == 0)
				{
				// The track starts at volume scale 0, so it plays silently until sFade raises it.
				// With the music option at 0 it is loaded but not started.
				if (numMusic == 1)
					SoundPlay (music,audio47_m,0,2);
				else if (numMusic == 2)
					SoundPlay (music,audio48_m,0,2);
				else if (numMusic == 3)
					SoundPlay (music,audio49_m,0,2);
				else if (numMusic == 4)
					SoundPlay (music,audio50_m,0,2);
				else if (numMusic == 5)
					SoundPlay (music,audio51_m,0,2);
					
				// Marked as started even when numMusic matched no track, so the choice is not
				// retried.
				startMusic = 1;
				}
			sFade();
			}
		
		if (music_sounds_match3.numSoundM3 == 1)
			{
			SoundPlay (buttons,audio1,1,1);
			music_sounds_match3.numSoundM3 = 0;
			
			}
		else if (music_sounds_match3.numSoundM3 == 2)
			{
			SoundPlay (buttons,audio2,1,1);
			music_sounds_match3.numSoundM3 = 0;
			
			}	
		else if (music_sounds_match3.numSoundM3 == 3)
			{
			SoundPlay (buttons,audio3,1,1);
			music_sounds_match3.numSoundM3 = 0;
			
			}
			
		else if (music_sounds_match3.numSoundM3 == 4)
			{
			SoundPlay (other,audio4,0.3f,1);
			music_sounds_match3.numSoundM3 = 0;
			
			}
			
		else if (music_sounds_match3.numSoundM3 == 5)
			{
			SoundPlay (windows,audio5,1,1);
			music_sounds_match3.numSoundM3 = 0;
			
			}
		
		else if (music_sounds_match3.numSoundM3 == 6)
			{
			SoundPlay (windows,audio6,1,1);
			music_sounds_match3.numSoundM3 = 0;
			
			}
		else if (music_sounds_match3.numSoundM3 == 7)
			{
			SoundPlay (windows, audio7,1,1);
			music_sounds_match3.numSoundM3 = 0;
			
			}
		else if (music_sounds_match3.numSoundM3 == 8)
			{
			SoundPlay (windows,audio8,1,1);
			music_sounds_match3.numSoundM3 = 0;
			
			}
		else if (music_sounds_match3.numSoundM3 == 9)
			{
			SoundPlay (windows,audio9,1,1);
			music_sounds_match3.numSoundM3 = 0;
			
			}
			
		else if (music_sounds_match3.numSoundM3 == 10)
			{
			SoundPlay (windows,audio10,0.5f,1);
			music_sounds_match3.numSoundM3 = 0;
			
			}			
			
		else if (music_sounds_match3.numSoundM3 == 11)
			{
			SoundPlay (windows,audio11,1,1);
			music_sounds_match3.numSoundM3 = 0;
			
			}
			
		else if (music_sounds_match3.numSoundM3 == 12)
			{
			// A request in the first two seconds after load is cleared without sound. Codes 63,
			// 54, 55 and 57 use the same guard.
			if (Time.timeSinceLevelLoad > 2)
				SoundPlay (windows,audio12,0.5f,1);
			music_sounds_match3.numSoundM3 = 0;
			
			}
		
		else if (music_sounds_match3.numSoundM3 == 13)
			{
			SoundPlay (buttons,audio13,0.7f,1);
			music_sounds_match3.numSoundM3 = 0;
			
			}
		
		else if (numSoundM3 == 14)
			{
			SoundPlay (gems1,audio14,1,1);
			numSoundM3 = 0;
			
			}
		
		else if (numSoundM3 == 15)
			{
			SoundPlay (other,audio15,1,1);
			numSoundM3 = 0;
			
			}
		
		else if (numSoundM3 == 16 && moveOnce == 0 && moveOnceTime > 0.07f)
			{
			// Move sounds rotate over three sources so up to three can overlap, and at most one
			// starts per 0.07 seconds. A request that arrives sooner keeps its code 16 until the
			// interval has passed. For example, two requests 0.03 seconds apart play the first at
			// once and the second on the first frame after 0.07 seconds.
			SoundPlay (gems2,audio16,0.6f,1);
			numSoundM3 = 0;
			moveOnce = 1;
			moveOnceTime = 0;
			}
			
		else if (numSoundM3 == 16 && moveOnce == 1 && moveOnceTime > 0.07f)
			{
			SoundPlay (gems3,audio16,0.6f,1);
			numSoundM3 = 0;
			moveOnce = 2;
			moveOnceTime = 0;
			}
			
		else if (music_sounds_match3.numSoundM3 == 16 && moveOnce == 2 && moveOnceTime > 0.07f)
			{
			SoundPlay (gems4,audio16,0.6f,1);
			music_sounds_match3.numSoundM3 = 0;
			moveOnce = 0;
			moveOnceTime = 0;
			}

		else if (music_sounds_match3.numSoundM3 == 17 && cellOnce == 0)
			{
			// Break-cell sounds alternate between cell1 and cell2, so two in a row can overlap.
			SoundPlay (cell1,audio17,1,1);
			music_sounds_match3.numSoundM3 = 0;
			cellOnce = 1;
			}

		else if (music_sounds_match3.numSoundM3 == 17 && cellOnce == 1)
			{
			SoundPlay (cell2,audio17,1,1);
			music_sounds_match3.numSoundM3 = 0;
			cellOnce = 0;		
			}		

		else if (music_sounds_match3.numSoundM3 == 31)
			{
			SoundPlay (box1,audio31,1,1);
			music_sounds_match3.numSoundM3 = 0;		
			}
			
		else if (music_sounds_match3.numSoundM3 == 39)
			{
			SoundPlay (buttons,audio39,1,1);
			music_sounds_match3.numSoundM3 = 0;		
			}
			
		else if (music_sounds_match3.numSoundM3 == 40)
			{
			SoundPlay (buttons,audio40,1,1);
			music_sounds_match3.numSoundM3 = 0;		
			}
			
		else if (music_sounds_match3.numSoundM3 == 45)
			{
			SoundPlay (windows,audio45,1,1);
			music_sounds_match3.numSoundM3 = 0;		
			}
			
		else if (music_sounds_match3.numSoundM3 == 46)
			{
			SoundPlay (windows,audio46,1,1);
			music_sounds_match3.numSoundM3 = 0;		
			}
			
		else if (music_sounds_match3.numSoundM3 == 61)
			{
			SoundPlay (cell1,audio61,0.7f,1);
			music_sounds_match3.numSoundM3 = 0;		
			}
			
		else if (music_sounds_match3.numSoundM3 == 63)
			{
			if (Time.timeSinceLevelLoad > 2)
				SoundPlay (cell2,audio63,0.3f,1);
			music_sounds_match3.numSoundM3 = 0;		
			}
			
		else if (music_sounds_match3.numSoundM3 == 70)
			{
			SoundPlay (windows,audio70,1,1);
			music_sounds_match3.numSoundM3 = 0;		
			}
		

		// Each of bomb codes 1 to 4 plays its own clip on its own source and also advances the
		// shared bomb-gem cycle.
		if (music_sounds_match3.numSoundM3b == 1)
			{
			SoundPlay (bomb1,audio18,1,1);
			bombGemSound();
			music_sounds_match3.numSoundM3b = 0;
			
			}
		
		else if (music_sounds_match3.numSoundM3b == 2)
			{
			SoundPlay (bomb2,audio19,1,1);
			bombGemSound();
			music_sounds_match3.numSoundM3b = 0;
			
			}
		
		else if (music_sounds_match3.numSoundM3b == 3)
			{
			SoundPlay (bomb3,audio20,1,1);
			bombGemSound();
			music_sounds_match3.numSoundM3b = 0;
			
			}
		
		else if (music_sounds_match3.numSoundM3b == 4)
			{
			SoundPlay (bomb4,audio21,1,1);
			bombGemSound();
			music_sounds_match3.numSoundM3b = 0;
			
			}	
		
		else if (music_sounds_match3.numSoundM3b == 53)
			{
			SoundPlay (windows,audio53,1,1);
			music_sounds_match3.numSoundM3b = 0;
			
			}
		
		
		else if (music_sounds_match3.numSoundM3b == 54)
			{
			if (Time.timeSinceLevelLoad > 2)
				SoundPlay (bonus,audio54,0.5f,1);
			music_sounds_match3.numSoundM3b = 0;
			
			}

		
		// This channel is separate from numSoundM3b, so these sounds can play in the same frame as
		// a bomb.
		if (music_sounds_match3.numSoundM3b2 == 55)
			{
			if (Time.timeSinceLevelLoad > 2)
				SoundPlay (other,audio55,0.5f,1);
			music_sounds_match3.numSoundM3b2 = 0;		
			}
			
		else if (music_sounds_match3.numSoundM3b2 == 71)
			{
			SoundPlay (other,audio71,0.7f,1);
			music_sounds_match3.numSoundM3b2 = 0;		
			}
			
		else if (music_sounds_match3.numSoundM3b2 == 72)
			{
			SoundPlay (other,audio39,0.5f,1);
			music_sounds_match3.numSoundM3b2 = 0;		
			}
			
		if (music_sounds_match3.numSoundM3bb == 52)
			{
			SoundPlay (bonus,audio52,1,1);
			music_sounds_match3.numSoundM3bb = 0;		
			}
			
		else if (music_sounds_match3.numSoundM3bb == 56)
			{
			SoundPlay (bonus,audio56,1,1);
			music_sounds_match3.numSoundM3bb = 0;		
			}
			
		else if (music_sounds_match3.numSoundM3bb == 59)
			{
			SoundPlay (bonus,audio59,1,1);
			music_sounds_match3.numSoundM3bb = 0;		
			}	
			
		else if (music_sounds_match3.numSoundM3bb == 60)
			{
			SoundPlay (windows,audio60,1,1);
			music_sounds_match3.numSoundM3bb = 0;		
			}
		
		else if (music_sounds_match3.numSoundM3bb == 58)
			{
			SoundPlay (other2,audio58,1,1);
			music_sounds_match3.numSoundM3bb = 0;		
			}
			
		else if (music_sounds_match3.numSoundM3bb == 57)
			{
			if (Time.timeSinceLevelLoad > 2)
				SoundPlay (other2,audio57,1,1);
			music_sounds_match3.numSoundM3bb = 0;		
			}
			
		else if (music_sounds_match3.numSoundM3bb == 62)
			{
			SoundPlay (other2,audio62,1,1);
			music_sounds_match3.numSoundM3bb = 0;		
			}
				
		// This check has its own if statement, but any branch above that ran has already reset the
		// channel to 0. Code 64 therefore plays only when it was the stored code.
		if (music_sounds_match3.numSoundM3bb == 64)
			{
			SoundPlay (bonus,audio64,1,1);
			music_sounds_match3.numSoundM3bb = 0;		
			}
					
		// Match requests alternate sources and clips: the first plays audio22 on match1, the next
		// audio23 on match2, and so on.
		if (music_sounds_match3.numSoundM3m == 1 && matchOnce == 0)
			{
			SoundPlay (match1,audio22,1,1);
			music_sounds_match3.numSoundM3m = 0;		
			matchOnce = 1;
			}
			
		else if (music_sounds_match3.numSoundM3m == 1 && matchOnce == 1)
			{
			SoundPlay (match2,audio23,1,1);
			music_sounds_match3.numSoundM3m = 0;		
			matchOnce = 0;
			}
			
		// Code 1 is not cleared here and keeps ticking until another value is written. It plays
		// audio24 once, then after audio24.length seconds repeats audio25 every audio25.length
		// seconds. With lengths 2.0 and 0.5, audio25 first plays on the frame after the 2.0 mark,
		// because the timer is not reset at the switch, and then every 0.5 seconds.
		if (music_sounds_match3.numSoundM3t == 1)
			{
			if (timeLineOnce == 0)
				{
				// The sounds play only when match3.MoveCountMode is false and
				// m3_timeLine.timeGameMode is 1, but the stages and the timer advance either way.
				if (!match3.MoveCountMode && m3_timeLine.timeGameMode == 1)
					SoundPlay (timeLine,audio24,0.8f,1);
				
				// No branch sets timeLineOnce back to 0, so a later return to code 1 resumes the
				// audio25 loop without replaying audio24.
				timeLineOnce = 1;
				timeLineTime = 0;
				}
			
			timeLineTime += Time.deltaTime;
			
			if (timeLineOnce == 1)				
				{
				if (timeLineTime >= audio24.length)
					timeLineOnce = 2;
				}
			
			else if (timeLineOnce == 2)			
				{
				if (timeLineTime >= audio25.length)
					{
					if (!match3.MoveCountMode && m3_timeLine.timeGameMode == 1)
						SoundPlay (timeLine,audio25,0.8f,1);
					
					timeLineTime = 0;
					}
				}
			
			
			}
		
		else if (music_sounds_match3.numSoundM3t == 2)
			{	
			if (!match3.MoveCountMode && m3_timeLine.timeGameMode == 1)
				SoundPlay (timeLine,audio26,1,1);
			music_sounds_match3.numSoundM3t = 0;
			}
		
		else if (music_sounds_match3.numSoundM3t == 3)
			{
			// Code 3 resets the timer and becomes code 4, which starts on the next frame.
			music_sounds_match3.numSoundM3t = 4;
			timeLineTime = 0;
			}
			
		else if (music_sounds_match3.numSoundM3t == 4)
			{	
			// Code 4 repeats audio32 once per clip length, and the first play comes a full length
			// after code 3. A 1.5-second clip plays at about 1.5, 3.0 and 4.5 seconds, and so on
			// until the code changes.
			timeLineTime += Time.deltaTime;
			
			if (timeLineTime >= audio32.length)
				{
				SoundPlay (timeLine,audio32,1,1);
				timeLineTime = 0;
				}	
			}
			
		else if (music_sounds_match3.numSoundM3t == 5)
			{	
			// Code 5 plays audio33 once and clears the channel, which also ends a running code 4
			// loop.
			SoundPlay (timeLine,audio33,1,1);
			music_sounds_match3.numSoundM3t = 0;
			}

		if (numSoundM3a == 27)
			{
			SoundPlay (box1,audio27,1,1);
			numSoundM3a = 0;
			}
		else if (music_sounds_match3.numSoundM3a == 28)
			{
			SoundPlay (box1,audio28,1,1);
			music_sounds_match3.numSoundM3a = 0;
			}
				
		if (music_sounds_match3.numSoundM3aa == 29)
			{
			SoundPlay (box2,audio29,1,1);
			music_sounds_match3.numSoundM3aa = 0;
			}
		
		else if (music_sounds_match3.numSoundM3aa == 45)
			{
			SoundPlay (box2,audio29,1,1);
			music_sounds_match3.numSoundM3aa = 0;
			}
		
		// Code 1 waits until 0.1 seconds after load. Start stores it here, so one audio41 plays as
		// the scene opens.
		if (music_sounds_match3.numSoundM3s == 1 && Time.timeSinceLevelLoad > 0.1f)
			{
			SoundPlay (sounds,audio41,1,1);
			music_sounds_match3.numSoundM3s =  0;
			
			}		
		else if (music_sounds_match3.numSoundM3s == 2)
			{
			SoundPlay (sounds,audio42,1,1);
			music_sounds_match3.numSoundM3s =  0;
			
			}
		else if (music_sounds_match3.numSoundM3s == 3)
			{
			SoundPlay (sounds,audio43,1,1);
			music_sounds_match3.numSoundM3s =  0;
			
			}
		else if (music_sounds_match3.numSoundM3s == 4)
			{
			SoundPlay (sounds,audio44,1,1);
			music_sounds_match3.numSoundM3s =  0;
			
			}
		else if (music_sounds_match3.numSoundM3s == 5)
			{
			SoundPlay (other,audio30,1,1);
			music_sounds_match3.numSoundM3s =  0;
			}

		// Code 1 cycles audio65, audio66 and audio67 on one source, so each cuts off the one
		// before. Code 2 and the numSoundM3c2 channel use sources of their own.
		if (music_sounds_match3.numSoundM3c == 1)
			{
			if (cellOrder == 0)
				{
				SoundPlay (cellBroke1,audio65,1,1);
				cellOrder = 1;
				}
				
			else if (cellOrder == 1)
				{
				SoundPlay (cellBroke1,audio66,1,1);
				cellOrder = 2;
				}
				
			else if (cellOrder == 2)
				{
				SoundPlay (cellBroke1,audio67,1,1);
				cellOrder = 0;
				}
				
			
			music_sounds_match3.numSoundM3c = 0;
			}
			
		else if (music_sounds_match3.numSoundM3c == 2)
			{
			SoundPlay (cellBroke2,audio68,0.7f,1);
			music_sounds_match3.numSoundM3c = 0;
			}
		
		if (music_sounds_match3.numSoundM3c2 == 1)
			{	
			SoundPlay (cellBroke3,audio69,0.5f,1);
			music_sounds_match3.numSoundM3c2 = 0;
			}
		}
	}
