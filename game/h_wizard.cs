/*
 * Drives an on-screen wizard character as a per-frame state machine keyed on the shared static
 * wizardAnims code, which this class's own click handler and other code set. Each Update runs the
 * branch for the current code. That branch picks a frame-sequence clip by filling animOpt, starts
 * glow, shadow and sound effects, and often hands over to another code such as idle (0) or
 * disappear (2). After the branch, animTexture flips the wizard's texture through the chosen clip,
 * speakingText fills the speech cloud for the shared wizardSpeak code, and clockFXAnim drives the
 * clock particle sweep. Timers measured against Time.timeSinceLevelLoad, plus the animOnce and
 * soundOnce markers, keep one-shot steps from repeating every frame.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

/// <summary>
/// Needs an AudioSource on this object because SoundPlay plays through it; SoundPlayW uses the
/// Wizard child's own audio source instead.
/// </summary>
[Serializable]
[RequireComponent(typeof(AudioSource))]
public class h_wizard : MonoBehaviour
{
	/// <summary>
	/// Clips chosen by the Update branches and passed to SoundPlay or SoundPlayW at full or reduced
	/// volume.
	/// </summary>
	public AudioClip audio1_in;
	public AudioClip audio2_out;
	public AudioClip audio3_fw1;
	public AudioClip audio4_fw2;
	public AudioClip audio5_fw3;
	public AudioClip audio6_happy1;
	public AudioClip audio7_happy2;
	public AudioClip audio8_happy3;
	public AudioClip audio9_idle01;
	public AudioClip audio10_idle02;
	public AudioClip audio11_idle04;
	public AudioClip audio12_afraid;
	public AudioClip audio13_dream;
	public AudioClip audio14_fw4;

	/// <summary>
	/// Shared state code read by Update: 0 idle, 1 appear, 2 disappear, 3 afraid, 4 dreaming, 9 a
	/// timed sequence ending in 2, and 12 and 13 start the delayed achievement effect. Codes 5–8,
	/// 10, 11 and 14 are one-frame reactions that fall back to 0. After disappearing the code is
	/// -1, for which no branch runs.
	/// </summary>
	[NonSerialized]
	public static int wizardAnims;

	/// <summary>
	/// Message code for speakingText, 1 to 10, with 0 meaning none; cleared on Start, after 4.5 s,
	/// or when the cloud is clicked.
	/// </summary>
	[NonSerialized]
	public static int wizardSpeak;

	/// <summary>
	/// Time of the last reaction; OnMouseDown ignores clicks within 3 s of it. Starting at -5 lets
	/// the first click through at once, since -5 + 3 is below any load time. States 1, 2, 4 and 9
	/// refresh it every frame, so clicks then are ignored, except while dreaming, which OnMouseDown
	/// lets through.
	/// </summary>
	private float afraidTime;

	private float outTime;

	/// <summary>
	/// Seconds spent in the current timed state (1, 4 or 9); reset when leaving those states and by
	/// OnMouseDown.
	/// </summary>
	private float inTime;

	private bool dream;

	/// <summary>
	/// Reference for the 45 s idle timeout that starts dreaming; any mouse press and most states
	/// reset it.
	/// </summary>
	private float dreamTime;

	private bool beardRnd;

	/// <summary>
	/// Absolute level time drawn once while beardRnd is false. After it passes, idle switches to
	/// the Idle04 reaction (state 11), which clears beardRnd for a new draw.
	/// </summary>
	private int beardTime;

	private Transform wizard;

	private Transform shadow;

	private Transform fxGlow1;

	private Transform fxGlow2;

	private Transform fxGlow3;

	private Transform clock1;

	private Transform clock2;

	private Transform clockFX1;

	private Transform clockFX2;

	private Transform clockFX3;

	private Transform speakCloud;

	private Transform text01;

	private Transform text02;

	private Transform text03;

	private Transform text04;

	private Transform dreamFX;

	/// <summary>
	/// Level time before which the idle branch stays off. This lets a reaction clip that just
	/// started play for about 2 s before idle replaces animOpt.
	/// </summary>
	private float delay;

	private float movingTime;

	/// <summary>
	/// Set by state 9; clockFXAnim runs its 1.2 s sweep while this is true and clears it at the
	/// end.
	/// </summary>
	private bool moving;

	/// <summary>
	/// These flags allow the fade-in or fade-out start step, and each fade state re-arms the other
	/// flag.
	/// </summary>
	private bool fxOnceIn;

	private bool fxOnceOut;

	private bool levelFirst;

	private float speakTime;

	/// <summary>
	/// Makes state 9 zero inTime only the first time it is entered; nothing here clears it again.
	/// </summary>
	private int crystalModeStart;

	private Ray ray1;

	private GameObject magicFX;

	private float animTime;

	/// <summary>
	/// Last frame shown, so a texture is loaded only when the frame number changes.
	/// </summary>
	private int prevNum;

	/// <summary>
	/// Current clip for animTexture: [0] first frame, [1] last frame, [2] 1 while playing, [3]
	/// nonzero to run backwards, [4] 1 to hide the wizard at the end, [5] clip folder and file
	/// prefix.
	/// </summary>
	private Array animOpt;

	/// <summary>
	/// Lets state 9 request music sound 20 once per pass; it is reset in the Idle01 step just
	/// before.
	/// </summary>
	private int sOnce;

	/// <summary>
	/// Achievement effect phase: 1 or 10 wait 3 s for the spell, then 2 or 20 wait until 12 s. At
	/// the end only 2 sets h_studying.study to 12.
	/// </summary>
	private int hAchieve;

	private float hAchieveTime;

	/// <summary>
	/// Id of the last guarded idle or afraid sound, so a guarded step plays its clip only if a
	/// different guarded sound played since.
	/// </summary>
	private int soundOnce;

	/// <summary>
	/// Marks that the hidden game mode has already parked the wizard.
	/// </summary>
	private int hiddenWizard;

	/// <summary>
	/// Id of the last one-shot clip step run, so each step in states 1, 2, 3, 4 and 9 fires once
	/// and not every frame.
	/// </summary>
	private int animOnce;

	/// <summary>
	/// animOpt starts with [2] = 0, so animTexture shows nothing until a state picks a clip.
	/// prevNum 99 lies outside every clip range used here, so the first frame always loads.
	/// </summary>
	public h_wizard()
	{
		afraidTime = -5;
		fxOnceIn = true;
		fxOnceOut = true;
		prevNum = 99;
		animOpt = new Array(new object[6]
		{
			0,
			0,
			0,
			0,
			0,
			"Idle03"
		});
	}

	/// <summary>
	/// The prefab must contain each of these child paths, because the later calls use the found
	/// transforms without checks.
	/// </summary>
	public virtual void Start()
	{
		wizard = transform.Find("Wizard");
		shadow = transform.Find("shadow");
		fxGlow1 = transform.Find("Wizard/fx_glow/p_glow");
		fxGlow2 = transform.Find("Wizard/fx_glow/p_glow/p_aura");
		fxGlow3 = transform.Find("Wizard/fx_glow/p_glow/p_shine");
		clock1 = transform.Find("clockFX_move");
		clock2 = transform.Find("clockFX_move/rot");
		clockFX1 = transform.Find("clockFX_move/rot/p_points");
		clockFX2 = transform.Find("clockFX_move/rot/p_points/p_glow");
		clockFX3 = transform.Find("clockFX_move/rot/p_points/p_rings");
		speakCloud = transform.Find("speak_cloud");
		text01 = transform.Find("speak_cloud/text1");
		text02 = transform.Find("speak_cloud/text2");
		text03 = transform.Find("speak_cloud/text3");
		text04 = transform.Find("speak_cloud/text4");
		dreamFX = transform.Find("p_dream");
		wizardSpeak = 0;
		// A wizard set to appear starts parked at x 2222, beyond the 999 limit SoundPlayW checks,
		// until the fade-in step moves it to the scene's spot.
		if (wizardAnims == 1)
		{
			Vector3 position = transform.position;
			position.x = 2222;
			transform.position = position;
		}
		// Hides the speech cloud by raising it to world y 999.
		Vector3 cloudPosition = speakCloud.transform.position;
		cloudPosition.y = 999;
		speakCloud.transform.position = cloudPosition;
		dreamFX.particleSystem.enableEmission = false;
		clockFX1.particleSystem.enableEmission = false;
		clockFX2.particleSystem.enableEmission = false;
		clockFX3.particleSystem.enableEmission = false;
		// Sets levelFirst when element 1 of saved option 8 equals 1.
		if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(saveGame.PlayerOptions[8], string.Empty, new object[] { 1 }), 1))
		{
			levelFirst = true;
		}
	}

	/// <summary>
	/// Advances the current clip at 20 frames per second of animTime. Example: Idle03 (0–39) after
	/// 0.5 s shows frame 10, and the backwards Dream clip (19 down to 0) after 0.5 s shows frame 9.
	/// </summary>
	public virtual void animTexture()
	{
		if (RuntimeServices.EqualityOperator(animOpt[2], 1))
		{
			animTime += Time.deltaTime;
			int frame = ((!RuntimeServices.EqualityOperator(animOpt[3], 0)) ? RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Subtraction", animOpt[1], 20 * animTime)) : RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", 20 * animTime, animOpt[0])));
			// Loads only when the frame lies inside the clip and differs from the last frame
			// shown.
			if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThanOrEqual", frame, animOpt[0])) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", frame, animOpt[1])) && prevNum != frame)
			{
				string path = null;
				// Pads frame numbers to five digits. Frame 7 of Idle03 loads
				// house_location/textures/wizard/Idle03/Idle03_00007, and frame 12 loads
				// Idle03_00012.
				if (frame < 10)
				{
					object pathObject = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "house_location/textures/wizard/", animOpt[5]), "/"), animOpt[5]), "_0000"), frame);
					if (!(pathObject is string))
					{
						pathObject = RuntimeServices.Coerce(pathObject, typeof(string));
					}
					path = (string)pathObject;
				}
				else
				{
					object pathObject = RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", RuntimeServices.InvokeBinaryOperator("op_Addition", "house_location/textures/wizard/", animOpt[5]), "/"), animOpt[5]), "_000"), frame);
					if (!(pathObject is string))
					{
						pathObject = RuntimeServices.Coerce(pathObject, typeof(string));
					}
					path = (string)pathObject;
				}
				wizard.renderer.material.mainTexture = (Texture)Resources.Load(path);
				prevNum = frame;
			}
			else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", frame, animOpt[0])) || RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", frame, animOpt[1])))
			{
				// Fade-out clips set [4] = 1, which hides the wizard after their last frame.
				if (RuntimeServices.EqualityOperator(animOpt[4], 1))
				{
					wizard.renderer.enabled = false;
				}
				animOpt[2] = 0;
				animTime = 0;
			}
		}
	}

	/// <summary>
	/// Plays through this object's own AudioSource with no position check, unlike SoundPlayW; it is
	/// used for the fade sounds.
	/// </summary>
	public virtual void SoundPlay(AudioClip clip, float volumeScale)
	{
		audio.clip = clip;
		// The options volume is a 0–100 percentage. Scaling by 0.01 and then by volumeScale means
		// a 50 setting with volumeScale = 0.3 gives 0.15.
		audio.volume = window_options.optionsSound * 0.01f * volumeScale;
		audio.Stop();
		audio.Play();
	}

	/// <summary>
	/// Plays through the Wizard child's audio source, but only while this object stays left of x
	/// 999, so a wizard parked at 2222 is silent. Calling Stop before Play restarts a clip that is
	/// already playing.
	/// </summary>
	public virtual void SoundPlayW(AudioClip clip, float volumeScale)
	{
		if (!(transform.position.x >= 999f))
		{
			wizard.audio.clip = clip;
			wizard.audio.volume = window_options.optionsSound * 0.01f * volumeScale;
			wizard.audio.Stop();
			wizard.audio.Play();
		}
	}

	/// <summary>
	/// A click on this object's collider puts the wizard in the afraid state unless a reaction
	/// began under 3 s ago; a dreaming wizard always reacts. Zeroing inTime and stopping the dream
	/// particles ends the dream phases.
	/// </summary>
	public virtual void OnMouseDown()
	{
		if (!(Time.timeSinceLevelLoad <= afraidTime + 3f) || wizardAnims == 4)
		{
			afraidTime = Time.timeSinceLevelLoad;
			wizardAnims = 3;
			animTime = 0;
			fxGlow1.animation.Stop();
			inTime = 0f;
			dreamFX.particleSystem.enableEmission = false;
		}
	}

	/// <summary>
	/// While moving, swings the clock points left and right as 77·sin(0.8333π·t). That gives a peak
	/// of 77 at t = 0.6 s and a return to 0 at 1.2 s, when the sweep ends. The rot child spins at
	/// 300 degrees per second.
	/// </summary>
	public virtual void clockFXAnim()
	{
		if (moving)
		{
			Vector3 localPosition = clockFX1.transform.localPosition;
			localPosition.x = 77f * Mathf.Sin(movingTime * 0.8333f * Mathf.PI);
			clockFX1.transform.localPosition = localPosition;
			movingTime += Time.deltaTime;
			clock1.animation.Play("clockFX");
			clock2.transform.Rotate(0f, 0f, Time.deltaTime * 300f);
			// From 0.05 to 0.2 s all three emitters are on, from 0.2 to 0.5 s the rings stop, and
			// at 1.2 s everything resets.
			if (!(movingTime <= 0.05f) && !(movingTime >= 0.2f))
			{
				clockFX1.particleSystem.enableEmission = true;
				clockFX2.particleSystem.enableEmission = true;
				clockFX3.particleSystem.enableEmission = true;
			}
			else if (!(movingTime <= 0.2f) && !(movingTime >= 0.5f))
			{
				clockFX3.particleSystem.enableEmission = false;
			}
			else if (!(movingTime < 1.2f))
			{
				moving = false;
				movingTime = 0f;
				clockFX1.particleSystem.enableEmission = false;
				clockFX2.particleSystem.enableEmission = false;
			}
		}
	}

	/// <summary>
	/// Loads the named prefab from Resources under house_location/ and spawns it at the given
	/// position, turned 270 degrees about X. magicFX keeps the last loaded prefab.
	/// </summary>
	public virtual void fw(string path, int posX, int posY, int posZ)
	{
		magicFX = (GameObject)Resources.Load(RuntimeServices.op_Addition("house_location/", path));
		Object.Instantiate(magicFX, new Vector3(posX, posY, posZ), Quaternion.Euler(270f, 0f, 0f));
	}

	/// <summary>
	/// While a message code is set, plays the cloud's start animation in the first 0.1 s and sets
	/// the four text lines for that code each frame. After 4.5 s it moves the cloud to local y 1999
	/// and clears the code. Codes outside 1–10 leave the texts unchanged.
	/// </summary>
	public virtual void speakingText()
	{
		if (wizardSpeak > 0)
		{
			speakTime += Time.deltaTime;
			if (!(speakTime >= 0.1f))
			{
				speakCloud.animation.Play("speakCloud_start");
			}
			else if (!(speakTime <= 4.5f))
			{
				Vector3 localPosition = speakCloud.transform.localPosition;
				localPosition.y = 1999;
				speakCloud.transform.localPosition = localPosition;
				wizardSpeak = 0;
				speakTime = 0f;
			}
			if (wizardSpeak == 1)
			{
				((TextMesh)text01.GetComponent(typeof(TextMesh))).text = string.Empty;
				((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "You need";
				((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "more points.";
				((TextMesh)text04.GetComponent(typeof(TextMesh))).text = string.Empty;
			}
			else if (wizardSpeak == 2)
			{
				((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "You need";
				((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "more points to";
				((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "set off the";
				((TextMesh)text04.GetComponent(typeof(TextMesh))).text = "fireworks.";
			}
			else if (wizardSpeak == 3)
			{
				((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "Now you can";
				((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "choose new house";
				((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "for reconstruction";
				((TextMesh)text04.GetComponent(typeof(TextMesh))).text = "in the main menu.";
			}
			else if (wizardSpeak == 4)
			{
				((TextMesh)text01.GetComponent(typeof(TextMesh))).text = string.Empty;
				((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "You have earned";
				((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "a new achievement!";
				((TextMesh)text04.GetComponent(typeof(TextMesh))).text = string.Empty;
			}
			else if (wizardSpeak == 5)
			{
				((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "New items are";
				((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "available for";
				((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "purchase!";
				((TextMesh)text04.GetComponent(typeof(TextMesh))).text = string.Empty;
			}
			else if (wizardSpeak == 6)
			{
				((TextMesh)text01.GetComponent(typeof(TextMesh))).text = string.Empty;
				((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "It's time";
				((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "to play!";
				((TextMesh)text04.GetComponent(typeof(TextMesh))).text = string.Empty;
			}
			else if (wizardSpeak == 7)
			{
				((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "You have enough";
				((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "points to";
				((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "set off beautiful";
				((TextMesh)text04.GetComponent(typeof(TextMesh))).text = "fireworks.";
			}
			else if (wizardSpeak == 8)
			{
				((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "You need to";
				((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "clean up here";
				((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "first.";
				((TextMesh)text04.GetComponent(typeof(TextMesh))).text = string.Empty;
			}
			else if (wizardSpeak == 9)
			{
				((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "You already";
				((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "have this";
				((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "element.";
				((TextMesh)text04.GetComponent(typeof(TextMesh))).text = string.Empty;
			}
			else if (wizardSpeak == 10)
			{
				((TextMesh)text01.GetComponent(typeof(TextMesh))).text = "Congratulations!";
				((TextMesh)text02.GetComponent(typeof(TextMesh))).text = "Well done!";
				((TextMesh)text03.GetComponent(typeof(TextMesh))).text = "The house is better than";
				((TextMesh)text04.GetComponent(typeof(TextMesh))).text = "ever before!";
			}
		}
	}

	/// <summary>
	/// The state branch runs before animTexture, so a freshly chosen clip shows its first frame in
	/// the same frame.
	/// </summary>
	public virtual void Update()
	{
		// Entering the hidden game mode parks the wizard once, and state 1 also waits for that
		// mode to be 0.
		if (hiddenWizard != 1 && gameMode_hidden.gameModeHidden > 0)
		{
			Vector3 position = transform.position;
			position.x = 2222;
			transform.position = position;
			hiddenWizard = 1;
		}
		// Idle runs only after the delay set by the last reaction has passed. It loops Idle03
		// while checking the two idle timeouts.
		if (wizardAnims == 0 && !(Time.timeSinceLevelLoad <= delay))
		{
			animOpt = new Array(new object[6]
			{
				0,
				39,
				1,
				0,
				0,
				"Idle03"
			});
			fxGlow1.animation.Play("wizard_glow_idle3");
			if (!beardRnd)
			{
				beardRnd = true;
				// Random.Range with ints excludes the maximum, so the Idle04 reaction comes 15 to
				// 34 s later. For example, drawing 20 at 10.6 s gives beardTime (int)30.6 = 30.
				beardTime = (int)(Random.Range(15, 35) + Time.timeSinceLevelLoad);
			}
			if (!(Time.timeSinceLevelLoad <= beardTime))
			{
				wizardAnims = 11;
			}
			// After 45 s without a dreamTime reset the wizard starts dreaming. This check runs
			// last, so it wins over the Idle04 switch in the same frame.
			if (!(Time.timeSinceLevelLoad <= dreamTime + 45f))
			{
				wizardAnims = 4;
				dream = true;
			}
			inTime = 0f;
		}
		// Appearing waits until 1.4 s after level load. On the first frame the fade-in spell plays
		// at the scene's spot, after 0.5 s Idle01 starts, and after 2.5 s the code becomes idle,
		// or the happy reaction when fountain_crystals.nCrystalsFountain is 1, which is then
		// cleared.
		if (wizardAnims == 1 && gameMode_hidden.gameModeHidden == 0 && !(Time.timeSinceLevelLoad <= 1.4f))
		{
			inTime += Time.deltaTime;
			if (fxOnceIn && animOnce != 1)
			{
				// The effect spot and the wizard's x depend on the scene name; in any other scene
				// the wizard keeps its parked x.
				if (Application.loadedLevelName == "house_loc_scene")
				{
					fw("wiz_fadeIn", 237, -170, 200);
					Vector3 position = transform.position;
					position.x = -15;
					transform.position = position;
				}
				else if (Application.loadedLevelName == "fountain_scene")
				{
					fw("wiz_fadeIn", 383, -207, 200);
					Vector3 position = transform.position;
					position.x = 130;
					transform.position = position;
				}
				wizard.renderer.enabled = true;
				animTime = 0f;
				animOpt = new Array(new object[6]
				{
					9,
					21,
					1,
					0,
					0,
					"Magic_fadeIn"
				});
				shadow.animation.Play("wizard_shadowIn");
				fxGlow1.animation.Play("wizard_glow_fadeIn");
				SoundPlay(audio1_in, 1f);
				fxOnceIn = false;
				fxGlow1.particleSystem.enableEmission = true;
				fxGlow2.particleSystem.enableEmission = true;
				fxGlow3.particleSystem.enableEmission = true;
				animOnce = 1;
			}
			else if (!(inTime <= 0.5f) && animOnce != 2)
			{
				wizard.renderer.enabled = true;
				animTime = 0f;
				animOpt = new Array(new object[6]
				{
					0,
					39,
					1,
					0,
					0,
					"Idle01"
				});
				fxGlow1.animation.Play("wizard_glow_idle1");
				if (soundOnce != 1)
				{
					SoundPlayW(audio9_idle01, 1f);
					soundOnce = 1;
				}
				animOnce = 2;
			}
			else if (!(inTime <= 2.5f))
			{
				if (fountain_crystals.nCrystalsFountain == 0)
				{
					wizardAnims = 0;
				}
				else if (fountain_crystals.nCrystalsFountain == 1)
				{
					wizardAnims = 5;
					fountain_crystals.nCrystalsFountain = 0;
				}
				inTime = 0f;
				fxOnceIn = true;
			}
			// Refreshing these every frame blocks clicks and the dream timeout while appearing.
			afraidTime = Time.timeSinceLevelLoad;
			dreamTime = Time.timeSinceLevelLoad;
			fxOnceOut = true;
		}
		else if (wizardAnims == 2)
		{
			outTime += Time.deltaTime;
			if (fxOnceOut && animOnce != 3)
			{
				if (Application.loadedLevelName == "house_loc_scene")
				{
					fw("wiz_fadeOut", 237, -170, 200);
					Vector3 position = transform.position;
					position.x = -15;
					transform.position = position;
				}
				else if (Application.loadedLevelName == "fountain_scene")
				{
					fw("wiz_fadeOut", 383, -207, 200);
					Vector3 position = transform.position;
					position.x = 130;
					transform.position = position;
				}
				wizard.renderer.enabled = true;
				animTime = 0f;
				animOpt = new Array(new object[6]
				{
					9,
					21,
					1,
					1,
					1,
					"Magic_fadeIn"
				});
				shadow.animation.Play("wizard_shadowOut");
				fxGlow1.animation.Play("wizard_glow_fadeOut");
				// The fade-out sound plays at 30% volume when gameMode_crystals.gameModeCrystals
				// is nonzero.
				if (gameMode_crystals.gameModeCrystals == 0)
				{
					SoundPlay(audio2_out, 1f);
				}
				else
				{
					SoundPlay(audio2_out, 0.3f);
				}
				fxOnceOut = false;
				fxGlow1.particleSystem.enableEmission = false;
				fxGlow2.particleSystem.enableEmission = false;
				fxGlow3.particleSystem.enableEmission = false;
				animOnce = 3;
			}
			else if (!(outTime <= 1f))
			{
				wizardAnims = -1;
				Vector3 position = transform.position;
				position.x = 2222;
				transform.position = position;
				outTime = 0f;
				fxOnceOut = true;
			}
			afraidTime = Time.timeSinceLevelLoad;
			dreamTime = Time.timeSinceLevelLoad;
			fxOnceIn = true;
		}
		else if (wizardAnims == 3)
		{
			if (!(Time.timeSinceLevelLoad >= afraidTime + 1f) && !dream && animOnce != 4)
			{
				wizard.renderer.enabled = true;
				animTime = 0f;
				animOpt = new Array(new object[6]
				{
					0,
					39,
					1,
					0,
					0,
					"Afraid"
				});
				fxGlow1.animation.Play("wizard_glow_afraid1");
				if (soundOnce != 5)
				{
					SoundPlayW(audio12_afraid, 1f);
					soundOnce = 5;
				}
				animOnce = 4;
			}
			else if (!(Time.timeSinceLevelLoad >= afraidTime + 1f) && dream && animOnce != 5)
			{
				wizard.renderer.enabled = true;
				animTime = 0f;
				animOpt = new Array(new object[6]
				{
					3,
					39,
					1,
					0,
					0,
					"Afraid"
				});
				fxGlow1.animation.Play("wizard_glow_afraid2");
				if (soundOnce != 6)
				{
					SoundPlayW(audio12_afraid, 1f);
					soundOnce = 6;
				}
				animOnce = 5;
			}
			else if (!(Time.timeSinceLevelLoad < afraidTime + 2f) && !dream && animOnce != 6)
			{
				wizard.renderer.enabled = true;
				animTime = 0f;
				animOpt = new Array(new object[6]
				{
					0,
					39,
					1,
					0,
					0,
					"Idle01"
				});
				fxGlow1.animation.Play("wizard_glow_idle1");
				wizardAnims = 0;
				afraidTime = Time.timeSinceLevelLoad;
				delay = Time.timeSinceLevelLoad + 2f;
				if (soundOnce != 2)
				{
					SoundPlayW(audio9_idle01, 1f);
					soundOnce = 2;
				}
				animOnce = 6;
			}
			else if (!(Time.timeSinceLevelLoad < afraidTime + 1.8f) && dream && animOnce != 7)
			{
				wizard.renderer.enabled = true;
				animTime = 0f;
				animOpt = new Array(new object[6]
				{
					0,
					39,
					1,
					0,
					0,
					"Idle01"
				});
				fxGlow1.animation.Play("wizard_glow_idle1");
				wizardAnims = 0;
				afraidTime = Time.timeSinceLevelLoad;
				dream = false;
				delay = Time.timeSinceLevelLoad + 2f;
				if (soundOnce != 3)
				{
					SoundPlayW(audio9_idle01, 1f);
					soundOnce = 3;
				}
				animOnce = 7;
			}
			// Keeps the dream timeout from firing during the reaction.
			dreamTime = Time.timeSinceLevelLoad;
		}
		else if (wizardAnims == 4)
		{
			// On its first frame the dream state starts Dream frames 0–19. After 0.8 s the 20–49
			// loop runs with dream particles, and the dream sound restarts whenever the wizard's
			// audio falls silent.
			inTime += Time.deltaTime;
			if (animOnce != 8)
			{
				wizard.renderer.enabled = true;
				animTime = 0f;
				animOpt = new Array(new object[6]
				{
					0,
					19,
					1,
					0,
					0,
					"Dream"
				});
				fxGlow1.animation.Play("wizard_glow_dreamStart");
				animOnce = 8;
			}
			else if (!(inTime <= 0.8f))
			{
				dreamFX.particleSystem.enableEmission = true;
				wizard.renderer.enabled = true;
				animOpt = new Array(new object[6]
				{
					20,
					49,
					1,
					0,
					0,
					"Dream"
				});
				fxGlow1.animation.Play("wizard_glow_dream");
				if (!wizard.audio.isPlaying)
				{
					SoundPlayW(audio13_dream, 1f);
				}
			}
			afraidTime = Time.timeSinceLevelLoad;
		}
		else if (wizardAnims == 5)
		{
			fxGlow1.animation.Stop();
			wizard.renderer.enabled = true;
			animTime = 0f;
			// Casting a float between 1 and 3.3 gives 1 or 2 below 3, and 3 only from 3 to 3.3, so
			// Happy03 is the least likely. The index also builds the clip name, for example
			// Happy02.
			int happyIndex = (int)Random.Range(1f, 3.3f);
			if (happyIndex == 1)
			{
				fxGlow1.animation.Play("wizard_glow_happy1");
				SoundPlayW(audio6_happy1, 1f);
			}
			else if (happyIndex == 2)
			{
				fxGlow1.animation.Play("wizard_glow_happy2");
				SoundPlayW(audio7_happy2, 1f);
			}
			else if (happyIndex == 3)
			{
				fxGlow1.animation.Play("wizard_glow_happy3");
				SoundPlayW(audio8_happy3, 1f);
			}
			animOpt = new Array(new object[6]
			{
				0,
				39,
				1,
				0,
				0,
				RuntimeServices.op_Addition("Happy0", happyIndex)
			});
			// Returning straight to idle with a 2 s delay lets the reaction clip play before idle
			// replaces it.
			wizardAnims = 0;
			afraidTime = Time.timeSinceLevelLoad;
			dreamTime = Time.timeSinceLevelLoad;
			delay = Time.timeSinceLevelLoad + 2f;
		}
		else if (wizardAnims == 6)
		{
			fxGlow1.animation.Stop();
			wizard.renderer.enabled = true;
			animTime = 0f;
			animOpt = new Array(new object[6]
			{
				0,
				39,
				1,
				0,
				0,
				"Magic01"
			});
			fxGlow1.animation.Play("wizard_glow_magic1");
			SoundPlayW(audio3_fw1, 1f);
			wizardAnims = 0;
			fw("fw_01_wizard", 215, -188, 200);
			afraidTime = Time.timeSinceLevelLoad;
			dreamTime = Time.timeSinceLevelLoad;
			delay = Time.timeSinceLevelLoad + 2f;
			dream = false;
		}
		else if (wizardAnims == 7)
		{
			fxGlow1.animation.Stop();
			wizard.renderer.enabled = true;
			animTime = 0f;
			animOpt = new Array(new object[6]
			{
				0,
				39,
				1,
				0,
				0,
				"Magic02"
			});
			fxGlow1.animation.Play("wizard_glow_magic2");
			SoundPlayW(audio4_fw2, 1f);
			wizardAnims = 0;
			fw("fw_02_wizard", 215, -188, 200);
			afraidTime = Time.timeSinceLevelLoad;
			dreamTime = Time.timeSinceLevelLoad;
			delay = Time.timeSinceLevelLoad + 2f;
		}
		else if (wizardAnims == 8)
		{
			fxGlow1.animation.Stop();
			// Only this spell also plays animations on the wizard and shadow objects.
			wizard.animation.Play("wizard_Magic_03");
			wizard.renderer.enabled = true;
			animTime = 0f;
			animOpt = new Array(new object[6]
			{
				0,
				39,
				1,
				0,
				0,
				"Magic03"
			});
			shadow.animation.Play("wizard_shadow_magic03");
			fxGlow1.animation.Play("wizard_glow_magic3");
			SoundPlayW(audio5_fw3, 1f);
			wizardAnims = 0;
			fw("fw_03_wizard", 240, -75, 200);
			afraidTime = Time.timeSinceLevelLoad;
			dreamTime = Time.timeSinceLevelLoad;
			delay = Time.timeSinceLevelLoad + 2f;
		}
		else if (wizardAnims == 9)
		{
			if (crystalModeStart == 0)
			{
				inTime = 0f;
				crystalModeStart = 1;
			}
			inTime += Time.deltaTime;
			if (dream && animOnce != 9)
			{
				wizardSpeak = 6;
				wizard.renderer.enabled = true;
				animOpt = new Array(new object[6]
				{
					0,
					19,
					1,
					1,
					0,
					"Dream"
				});
				fxGlow1.animation.Play("wizard_glow_dreamEnd");
				dream = false;
				animOnce = 9;
			}
			else if (!dream && animOnce != 10 && animOnce != 9)
			{
				fxGlow1.animation.Stop();
				wizardSpeak = 6;
				wizard.renderer.enabled = true;
				animTime = 0f;
				animOpt = new Array(new object[6]
				{
					0,
					39,
					1,
					0,
					0,
					"Idle03"
				});
				fxGlow1.animation.Play("wizard_glow_idle3");
				animOnce = 10;
			}
			if (!(inTime <= 0.8f) && animOnce != 11 && !(inTime >= 1f))
			{
				fxGlow1.animation.Stop();
				wizard.renderer.enabled = true;
				animTime = 0f;
				animOpt = new Array(new object[6]
				{
					0,
					39,
					1,
					0,
					0,
					"Idle01"
				});
				fxGlow1.animation.Play("wizard_glow_idle1");
				sOnce = 0;
				if (soundOnce != 4)
				{
					SoundPlayW(audio9_idle01, 1f);
					soundOnce = 4;
					// soundFade is set only alongside the guarded sound, so a repeat pass with no
					// other guarded sound in between skips both.
					music_sounds.soundFade = 4;
				}
				animOnce = 11;
			}
			else if (!(inTime <= 2.8f) && animOnce != 12 && !(inTime >= 3f))
			{
				fxGlow1.animation.Stop();
				wizard.renderer.enabled = true;
				animTime = 0f;
				animOpt = new Array(new object[6]
				{
					0,
					39,
					1,
					0,
					0,
					"Magic02"
				});
				fxGlow1.animation.Play("wizard_glow_magic2");
				if (sOnce == 0)
				{
					music_sounds.numSound = 20;
					sOnce = 1;
				}
				animOnce = 12;
			}
			else if (!(inTime <= 3.6f) && !(inTime >= 4f))
			{
				moving = true;
			}
			else if (!(inTime <= 4.6f))
			{
				wizardAnims = 2;
				inTime = 0f;
				delay = Time.timeSinceLevelLoad + 2f;
			}
			afraidTime = Time.timeSinceLevelLoad;
			dreamTime = Time.timeSinceLevelLoad;
		}
		else if (wizardAnims == 10)
		{
			wizard.renderer.enabled = true;
			animTime = 0f;
			animOpt = new Array(new object[6]
			{
				0,
				39,
				1,
				0,
				0,
				"Idle02"
			});
			fxGlow1.animation.Play("wizard_glow_idle2");
			delay = Time.timeSinceLevelLoad + 2f;
			dreamTime = Time.timeSinceLevelLoad;
			SoundPlayW(audio10_idle02, 1f);
			wizardAnims = 0;
		}
		else if (wizardAnims == 11)
		{
			fxGlow1.animation.Stop();
			wizard.renderer.enabled = true;
			animTime = 0f;
			animOpt = new Array(new object[6]
			{
				0,
				39,
				1,
				0,
				0,
				"Idle04"
			});
			fxGlow1.animation.Play("wizard_glow_idle4");
			delay = Time.timeSinceLevelLoad + 2f;
			wizardAnims = 0;
			beardRnd = false;
			SoundPlayW(audio11_idle04, 1f);
		}
		else if (wizardAnims == 12)
		{
			hAchieve = 1;
		}
		else if (wizardAnims == 13)
		{
			hAchieve = 10;
		}
		else if (wizardAnims == 14)
		{
			fxGlow1.animation.Stop();
			wizard.renderer.enabled = true;
			animTime = 0f;
			animOpt = new Array(new object[6]
			{
				0,
				39,
				1,
				0,
				0,
				"Magic01"
			});
			fxGlow1.animation.Play("wizard_glow_magic1");
			music_sounds.numSound = 27;
			wizardAnims = 0;
			fw("fw_04_wizard", 215, -188, 300);
			afraidTime = Time.timeSinceLevelLoad;
			dreamTime = Time.timeSinceLevelLoad;
			delay = Time.timeSinceLevelLoad + 2f;
			dream = false;
		}
		// Three seconds after the start a Magic02 spell plays, h_studying.study is set to 100, and
		// an extra fw_02 effect spawns at the origin. At 12 s an effect started from state 12 sets
		// study to 12, and both kinds reset.
		if (hAchieve > 0)
		{
			hAchieveTime += Time.deltaTime;
			if (!(hAchieveTime <= 12f))
			{
				if (hAchieve == 2)
				{
					h_studying.study = 12;
				}
				hAchieve = 0;
				hAchieveTime = 0f;
			}
			else if (!(hAchieveTime <= 3f) && (hAchieve == 1 || hAchieve == 10))
			{
				fxGlow1.animation.Stop();
				wizard.renderer.enabled = true;
				animTime = 0f;
				animOpt = new Array(new object[6]
				{
					0,
					39,
					1,
					0,
					0,
					"Magic02"
				});
				fxGlow1.animation.Play("wizard_glow_magic2");
				SoundPlayW(audio4_fw2, 1f);
				wizardAnims = 0;
				fw("fw_02_wizard", 215, -188, 200);
				afraidTime = Time.timeSinceLevelLoad;
				dreamTime = Time.timeSinceLevelLoad;
				delay = Time.timeSinceLevelLoad + 2f;
				h_studying.study = 100;
				// Moving to 2 or 20 keeps this step from repeating while the timer runs on to 12
				// s.
				if (hAchieve == 1)
				{
					hAchieve = 2;
				}
				else if (hAchieve == 10)
				{
					hAchieve = 20;
				}
				GameObject fireworks = (GameObject)Resources.Load("house_location/fw_02");
				Object.Instantiate(fireworks, new Vector3(0f, 0f, 0f), Quaternion.Euler(0f, 0f, 0f));
			}
		}
		// Any left press counts as activity for the dream timeout. A press within 110 units left
		// or right and 60 up or down of the cloud's centre closes the message early.
		if (Input.GetMouseButtonDown(0))
		{
			dreamTime = Time.timeSinceLevelLoad;
			ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (!(ray1.origin.x <= speakCloud.transform.position.x - 110f) && !(ray1.origin.x >= speakCloud.transform.position.x + 110f) && !(ray1.origin.y <= speakCloud.transform.position.y - 60f) && !(ray1.origin.y >= speakCloud.transform.position.y + 60f))
			{
				Vector3 localPosition = speakCloud.transform.localPosition;
				localPosition.y = 1999;
				speakCloud.transform.localPosition = localPosition;
				wizardSpeak = 0;
				speakTime = 0f;
			}
		}
		// Dream particles run only in state 4, and every other state turns them off each frame.
		if (wizardAnims != 4)
		{
			dreamFX.particleSystem.enableEmission = false;
		}
		animTexture();
		speakingText();
		clockFXAnim();
	}

	public new virtual void Main()
	{
	}
}
