/*
 * Animates the start-menu wizard through a small state machine held in the static startWiz, which
 * other scripts set. 3 is the intro set by Start, 0 is idle blinking, 1 plays the agree reaction,
 * 2 plays the exit, and 5 leaves only the texture animation running. Each state loads an animOpt
 * setting, and animTexture steps the wizard's texture through numbered frames at 25 per second.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class sm_wizard : MonoBehaviour {

public static int startWiz;
private Transform wizard;
private Transform wizardEyes;
private Transform shadow1;
private Transform shadow2;
private Transform glowFX1;
private Transform glowFX2;
private Transform glowFX3;
private float timeEyes;
private bool once;
private float timePlus;
private bool FXonce = true;
private GameObject magicFX;
/// <summary>
/// Replaced as a whole by each state, not edited field by field.
/// </summary>
private int[] animOpt = new int[] {0,0,0,0,0}; //0 - start, 1 - end, 2 - allow?, 3 - invertion, 4 - hide at end?
private float animTime;
/// <summary>
/// Starts outside every frame range, so the first frame of the first animation is always loaded.
/// </summary>
private int prevNum = 99;
public AudioClip audio1;
public AudioClip audio2;
public AudioClip audio3;

public void Start () {
	wizard = transform.Find("wizard");
	wizardEyes = transform.Find("wizard_eyes");
	shadow1 = transform.Find("shadow1");
	shadow2 = transform.Find("shadow2");
	glowFX1 = transform.Find("p_glow");
	glowFX2 = transform.Find("p_glow/p_aura");
	glowFX3 = transform.Find("p_glow/p_shine");
	startWiz = 3;
	Vector3 position = transform.position;
	// Parks the wizard at y 2222 until the intro branch in Update moves it back to y 0.
	position.y = 2222;
	transform.position = position;
	Vector3 eyesPosition = wizardEyes.transform.localPosition;
	eyesPosition.y = -999;
	wizardEyes.transform.localPosition = eyesPosition;
	
	h_wizard.wizardAnims = 1;
	glowFX1.particleSystem.enableEmission = false;
	glowFX2.particleSystem.enableEmission = false;
	glowFX3.particleSystem.enableEmission = false;
}

public void fw (string path) {
	magicFX = (GameObject)Resources.Load("startMenu/"+path);
	Instantiate(magicFX, new Vector3(-174,-107,300), Quaternion.Euler(0, 0, 0));
}

public void animTexture () {
	if (animOpt[2] == 1) {
		animTime += Time.deltaTime;
		int frame;
		if (animOpt[3] == 0) {
			// Convert.ToInt32 rounds to the nearest integer; inverted, frames count down from
			// animOpt[1], so for 35..48 at animTime 0.2 the frame is 48 - 5 = 43.
			frame = System.Convert.ToInt32(25*animTime + animOpt[0]);
		}
		else {
			frame = System.Convert.ToInt32(animOpt[1] - 25*animTime);
		}
		// prevNum skips reloading a frame already shown, also across animations: the agree run
		// ends at 35 and the exit run starts at 35.
		if (frame >= animOpt[0] && frame <= animOpt[1] && prevNum != frame) {
			string texturePath;
			// Pads to five digits: frame 7 gives MainMenu_00007 and frame 35 gives MainMenu_00035.
			if (frame < 10) {
				texturePath = "startMenu/textures/wizard/MainMenu_0000"+frame;
			}
			else {
				texturePath = "startMenu/textures/wizard/MainMenu_000"+frame;
			}
			wizard.renderer.material.mainTexture = (Texture)Resources.Load(texturePath);
			prevNum = frame;
		}
		else if (frame < animOpt[0] || frame > animOpt[1]) {
			if (animOpt[4] == 1) {
				wizard.renderer.enabled = false;
			}
			animOpt[2] = 0;
			animTime = 0;
		}
	}
}

public void Update () {
	if (startWiz == 0) {
		timeEyes += Time.deltaTime;
		if (timeEyes > 2 && once == false) {
			// Picks the extra wait once per cycle, so a blink comes between 3.7 and 9 s after the
			// previous one.
			timePlus = Random.Range(1.7f, 7f);
			once = true;
		}
		else if (timeEyes > 2+timePlus) {
			wizardEyes.animation.Play("eyes");
			timeEyes = 0;
			once = false;
		}
	}
	else if (startWiz == 1) {
		// Starts the agree run only when no frame animation is playing, but startWiz returns to 0
		// in either case, so a hover during another run is dropped.
		if (animOpt[2] == 0) {
			wizard.renderer.enabled = true;
			animOpt = new int[] {0, 35, 1, 0, 0};
			glowFX1.animation.Play("glow_agree");
			audio.clip = audio3;
			// optionsSound is scaled by 0.01, so a setting of 80 plays at volume 0.8.
			audio.volume = window_options.optionsSound * 0.01f;
			audio.Play();
			timeEyes = 0;
		}
		startWiz = 0;
	}
	else if (startWiz == 2) {
		fw("FXfadeOut");
		wizard.renderer.enabled = true;
		animOpt = new int[] {35, 48, 1, 0, 1};
		shadow1.animation.Play("fadeShadow");
		shadow2.animation.Play("fadeShadow");
		glowFX1.animation.Play("glow_out");
		glowFX2.particleSystem.enableEmission = false;
		glowFX3.particleSystem.enableEmission = false;
		// No branch handles 5, so after the exit only animTexture keeps playing the frames out.
		startWiz = 5;
	}
	else if (startWiz == 3 && Time.timeSinceLevelLoad > 1.4f) {
		wizard.renderer.enabled = true;
		animOpt = new int[] {35, 48, 1, 1, 0};
		shadow1.animation.Play("fadeShadow2");
		shadow2.animation.Play("fadeShadow2");
		glowFX1.animation.Play("glow_in");
		if (FXonce) {
			fw("FXfadeIn");
			FXonce = false;
		}
		if (Time.timeSinceLevelLoad > 1.7f) {
			glowFX2.particleSystem.enableEmission = true;
			glowFX3.particleSystem.enableEmission = true;
			startWiz = 0;
		}
		Vector3 position = transform.position;
   		position.y = 0;
		transform.position = position;
	}
	animTexture ();
}
}
