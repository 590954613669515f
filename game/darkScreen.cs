/*
 * Drives the dark overlay and banner text of the match-3 scene: the opening fade and Start text,
 * the no-more-moves banner, the pause button and toggle, dimming for the how-to-play hint, level
 * complete and time over. Other scripts talk to it through static flags. It sets
 * match3.darkScreenLock while the board must be blocked, and it reads match3, m3_window_howPlay,
 * h_studying and m3_window_Exit to decide what may run. Time spent locked is summed in pauseTime
 * and added to the level time limit. Update calls btnPauseFunc last, and only while no overlay is
 * up.
 */
using System;
using UnityEngine;

[System.Serializable]
public class darkScreen : MonoBehaviour
{
	private Transform Dark;
	private Transform DarkHalf;
	private Transform TextObj;
	private bool animLock;
	private bool animLockEnd1;
	private bool animLockEnd2;
	private float lastTime = 9999;
	private bool escPressed;
	/// <summary>
	/// Seconds the board has been locked since Start; this time extends the time-over limit.
	/// </summary>
	public static float pauseTime;
	/// <summary>
	/// Time spent while h_darkScreen.fadeInAllowed is false. It shifts the start sequence so it begins after
	/// that fade.
	/// </summary>
	private float pauseLoad;
	private bool gameOver;
	private bool howPlayAnim1;
	private bool howPlayAnim2 = true;
	private Transform btnPause;
	public static bool timeLevelOut;
	private bool click;
	private int soundOnceBtn;
	private Ray ray1;
	private bool soundOnce;
	/// <summary>
	/// 0 while the button is polled, 1 when a toggle is requested, 2 while paused.
	/// </summary>
	private int pauseHere;
	
	public virtual void Start ()
	{
		Dark = transform.Find ("dark");
		DarkHalf = transform.Find ("dark_half");
		TextObj = transform.Find ("text");
		var darkPos = Dark.transform.position;
		darkPos.y = 0;
		Dark.transform.position = darkPos;
		btnPause = transform.Find ("btn_pause");
		// The board starts locked, so pauseTime counts from load until the start sequence unlocks
		// it.
		match3.darkScreenLock = true;
		timeLevelOut = false;
		pauseTime = 0;
	}
	
	public virtual void btnPauseFunc ()
	{
		if (!click) {
			// The hit box is 80 by 40 world units centred on the button and is tested against the
			// mouse ray origin. While the button is not held, this shows the hover texture and
			// plays sound 1 once per entry, guarded by soundOnceBtn.
			if (!(ray1.origin.x <= btnPause.transform.position.x - 40) && !(ray1.origin.x >= btnPause.transform.position.x + 40) && !(ray1.origin.y <= btnPause.transform.position.y - 20) && !(ray1.origin.y >= btnPause.transform.position.y + 20)) {
				btnPause.renderer.material.mainTexture = Resources.Load ("match3/gui/btn_pause_active") as Texture;
				if (soundOnceBtn != 1) {
					music_sounds_match3.numSoundM3 = 1;
					soundOnceBtn = 1;
				}
			} else if (ray1.origin.x < btnPause.transform.position.x - 40 || ray1.origin.x > btnPause.transform.position.x + 40 || ray1.origin.y < btnPause.transform.position.y - 20 || !(ray1.origin.y <= btnPause.transform.position.y + 20)) {
				btnPause.renderer.material.mainTexture = Resources.Load ("match3/gui/btn_pause") as Texture;
				soundOnceBtn = 0;
			}
		}
		
		if (Input.GetMouseButtonDown (0)) {
			if (!(ray1.origin.x <= btnPause.transform.position.x - 40)) {
				if (!(ray1.origin.x >= btnPause.transform.position.x + 40)) {
					if (!(ray1.origin.y <= btnPause.transform.position.y - 20)) {
						if (!(ray1.origin.y >= btnPause.transform.position.y + 20)) {
							btnPause.renderer.material.mainTexture = Resources.Load ("match3/gui/btn_pause_pressed") as Texture;
							click = true;
							music_sounds_match3.numSoundM3 = 2;
						}
					}
				}
			}
		}
		
		// A release inside the box requests the pause toggle; click is cleared wherever the
		// release happens, so dragging off the button cancels it.
		if (Input.GetMouseButtonUp (0) && click) {
			if (!(ray1.origin.x <= btnPause.transform.position.x - 40)) {
				if (!(ray1.origin.x >= btnPause.transform.position.x + 40)) {
					if (!(ray1.origin.y <= btnPause.transform.position.y - 20)) {
						if (!(ray1.origin.y >= btnPause.transform.position.y + 20)) {
							btnPause.renderer.material.mainTexture = Resources.Load ("match3/gui/btn_pause") as Texture;
							pauseHere = 1;
						}
					}
				}
			}
			
			click = false;
		}
	}
	
	public virtual void Update ()
	{
		// Computed before anything else because btnPauseFunc, called at the end, reads this ray.
		ray1 = Camera.main.ScreenPointToRay (Input.mousePosition);
		var now = Time.timeSinceLevelLoad;
		if (match3.darkScreenLock) {
			pauseTime += Time.deltaTime;
		}
		
		if (!h_darkScreen.fadeInAllowed) {
			pauseLoad += Time.deltaTime;
		}
		
		// Start sequence: darken from 0.1 to 0.5 s, show "Start" from 1.2 to 1.5 s, unlock the
		// board from 2.5 to 2.8 s. Each window is measured from pauseLoad, and a frame that starts
		// before a window's end and ends after its start falls in it, so a long frame skips none.
		if (!(now <= 0.1f + pauseLoad) && !(now - Time.deltaTime >= 0.5f + pauseLoad)) {
			match3.darkScreenLock = true;
			Dark.animation.Play ("dark_screen_anim");
			DarkHalf.animation.Play ("dark_screen_anim_halfOpacity");
			soundOnce = true;
		} else if (!(now <= 1.2f + pauseLoad) && !(now - Time.deltaTime >= 1.5f + pauseLoad) && animLock == false) {
			TextObj.animation.Play ("text_anim_Start");
			DarkHalf.animation ["dark_screen_anim_halfOpacity"].speed = -1;
			DarkHalf.animation.Play ("dark_screen_anim_halfOpacity");
			if (soundOnce) {
				music_sounds_match3.numSoundM3s = 2;
				soundOnce = false;
			}
			
			animLock = true;
		} else if (!(now <= 2.5f + pauseLoad) && animLock && !(now - Time.deltaTime >= 2.8f + pauseLoad)) {
			match3.darkScreenLock = false;
			animLock = false;
		}
		
		// The reference time is taken on the first frame that animLock is free. For noMoreMoves at
		// 30 s, the banner plays from 31.2 to 32 s and the flag is cleared at 35 s.
		if (match3.noMoreMoves) {
			if (animLock == false) {
				lastTime = now;
				animLock = true;
				music_sounds_match3.numSoundM3s = 5;
			}
			
			if (!(now <= lastTime + 1.2f) && !(now >= lastTime + 2)) {
				TextObj.renderer.material.mainTexture = Resources.Load ("match3/gui/text_noMoreMoves") as Texture;
				TextObj.animation.Play ("text_anim_nMM");
				DarkHalf.animation.Play ("dark_screen_halfOpacity_nMM");
			} else if (!(now <= lastTime + 5) && match3.noMoreMoves) {
				animLock = false;
				match3.noMoreMoves = false;
			}
		}
		
		// The toggle waits until 5 s after load and until no other overlay, study mode or exit
		// window is up. The first request pauses, dims and sets pauseHere to 2; the next one
		// undims and returns pauseHere to 0.
		if (pauseHere == 1 && !gameOver && !match3.noMoreMoves && !(now <= 5) && !match3.endLevel && !m3_window_howPlay.howPlayHint && !h_studying.studyNow && m3_window_Exit.wExitMatch3 == 0) {
			TextObj.renderer.material.mainTexture = Resources.Load ("match3/gui/text_pause") as Texture;
			if (escPressed == false) {
				DarkHalf.animation ["dark_screen_anim_halfOpacity"].speed = 1;
				DarkHalf.animation.Play ("dark_screen_anim_halfOpacity");
				TextObj.animation.Play ("text_anim_pause");
				escPressed = true;
				match3.darkScreenLock = true;
				music_sounds_match3.numSoundM3 = 39;
				music_sounds.soundFade = 4;
				pauseHere = 2;
			} else if (escPressed) {
				DarkHalf.animation.Stop ();
				TextObj.animation.Stop ();
				DarkHalf.animation.Play ("dark_screen_anim_halfOpacity2");
				TextObj.animation.Play ("text_anim_pause2");
				escPressed = false;
				match3.darkScreenLock = false;
				music_sounds_match3.numSoundM3 = 40;
				music_sounds.soundFade = 3;
				pauseHere = 0;
			}
		}
		
		// howPlayAnim1 and howPlayAnim2 make the dim and the undim each run once per change of the
		// hint flag; howPlayAnim2 starts true so nothing undims at load.
		if (m3_window_howPlay.howPlayHint) {
			if (howPlayAnim1 == false) {
				DarkHalf.animation ["dark_screen_anim_halfOpacity"].speed = 1;
				DarkHalf.animation.Play ("dark_screen_anim_halfOpacity");
				howPlayAnim1 = true;
				match3.darkScreenLock = true;
				music_sounds.soundFade = 4;
			}
			
			howPlayAnim2 = false;
		} else if (m3_window_howPlay.howPlayHint == false) {
			howPlayAnim1 = false;
			if (howPlayAnim2 == false) {
				DarkHalf.animation.Play ("dark_screen_anim_halfOpacity2");
				howPlayAnim2 = true;
				match3.darkScreenLock = false;
				music_sounds.soundFade = 3;
			}
		}
		
		if (match3.endLevel) {
			if (animLockEnd1 == false) {
				// In addMode the banner is delayed 3 s more and the dim starts at once, so a level
				// ending at 60 s shows the banner at 64.2 s instead of 61.2 s.
				if (match3.addMode) {
					lastTime = now + 3;
					DarkHalf.animation ["dark_screen_anim_halfOpacity"].speed = 1;
					DarkHalf.animation.Play ("dark_screen_anim_halfOpacity");
				} else {
					lastTime = now;
				}
				
				animLockEnd1 = true;
				soundOnce = true;
				music_sounds.soundFade = 4;
			}
			
			if (!(now <= lastTime + 1.2f) && animLockEnd2 == false) {
				TextObj.renderer.material.mainTexture = Resources.Load ("match3/gui/text_levelComplete") as Texture;
				TextObj.animation.Play ("text_anim_levelComplete");
				if (match3.addMode == false) {
					DarkHalf.animation ["dark_screen_anim_halfOpacity"].speed = 1;
					DarkHalf.animation.Play ("dark_screen_anim_halfOpacity");
				}
				
				music_sounds_match3.numSoundM3s = 3;
				animLockEnd2 = true;
				// Counted once per level completion, guarded by animLockEnd2.
				gameMode_crystals.GMCrystals++;
			}
		}
		
		// Time over fires when elapsed time passes LevelTime plus locked and frozen time, for
		// example 120 + 8 + 0 = 128 s. It needs time mode 1, must not be in move-count mode, and
		// must not have fired before.
		if (!(now <= levels.LevelTime + pauseTime + m3_timeLine.freezeTime) && match3.timeOverLock == false && !gameOver && m3_timeLine.timeGameMode == 1 && timeLevelOut == false && match3.MoveCountMode == false) {
			match3.darkScreenLock = true;
			match3.gameOverLevel = true;
			TextObj.renderer.material.mainTexture = Resources.Load ("match3/gui/text_timeOver") as Texture;
			TextObj.animation.Play ("text_anim_timeOver");
			DarkHalf.animation ["dark_screen_anim_halfOpacity"].speed = 1;
			DarkHalf.animation.Play ("dark_screen_anim_halfOpacity");
			gameOver = true;
			soundOnce = true;
			if (soundOnce) {
				music_sounds_match3.numSoundM3s = 4;
				soundOnce = false;
				music_sounds.soundFade = 4;
			}
			
			music_sounds_match3.numSoundM3t = 2;
			gameMode_crystals.GMCrystals++;
		}
		
		// Set after the check above, so the time-over block still gets the frame in which the
		// limit is first passed.
		if (!(now <= levels.LevelTime + pauseTime + m3_timeLine.freezeTime)) {
			timeLevelOut = true;
		}
		
		// While paused, any mouse press requests the resume, which the toggle block handles on the
		// next frame.
		if (pauseHere > 0 && Input.GetMouseButtonDown (0)) {
			pauseHere = 1;
		}
		
		// The button is polled only while not paused and under the same conditions the toggle
		// needs.
		if (pauseHere == 0 && !gameOver && !match3.noMoreMoves && !(now <= 5) && !match3.endLevel && !m3_window_howPlay.howPlayHint && !h_studying.studyNow && m3_window_Exit.wExitMatch3 == 0) {
			btnPauseFunc ();
		}
	}
}
