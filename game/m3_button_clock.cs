/*
 * Hint button with a cooldown. A release resets lastTime to 0, and Update then disables the
 * button, raises canCreateHint for other code, and near 4.8 s plays a particle and a sound and
 * restores the texture before re-enabling. lastTime starts at 11, so the button is usable from the
 * first frame.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class m3_button_clock : MonoBehaviour
{
	[System.NonSerialized]
	public static bool hintButtonPressed;
	[System.NonSerialized]
	public static bool hintButtonUnpressed;
	private float lastTime;
	private bool hintEnable;
	private bool onOnce;
	[System.NonSerialized]
	public static int canCreateHint;
	[System.NonSerialized]
	public static float clockAngle;
	private bool buttonFX;
	
	public m3_button_clock()
	{
		lastTime = 11;
		hintEnable = true;
		onOnce = true;
	}
	
	static m3_button_clock()
	{
	}
	
	public virtual void OnMouseEnter()
	{
		if (hintEnable && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves)
		{
			// The static pressed and unpressed flags describe the current click for other code, so
			// entering or leaving the button clears both.
			hintButtonUnpressed = false;
			hintButtonPressed = false;
			music_sounds_match3.numSoundM3 = 45;
		}
	}
	
	public virtual void OnMouseOver()
	{
		if (onOnce && hintEnable && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_hint_active");
			onOnce = false;
		}
		else if (!hintEnable)
		{
			// While the button is disabled, the locked texture reloads on every frame the pointer
			// is over it.
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_hint_locked");
			onOnce = false;
		}
	}
	
	public virtual void OnMouseExit()
	{
		if (!hintEnable)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_hint_locked");
		}
		else if (hintEnable)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_hint");
			onOnce = true;
		}
		hintButtonUnpressed = false;
		hintButtonPressed = false;
	}
	
	public virtual void OnMouseDown()
	{
		if (hintEnable && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_hint_pressed");
			hintButtonPressed = true;
			hintButtonUnpressed = false;
			match3.hintDelete = true;
		}
	}
	
	public virtual void OnMouseUpAsButton()
	{
		if (hintEnable && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves)
		{
			hintButtonUnpressed = true;
			lastTime = 0;
			music_sounds_match3.numSoundM3 = 11;
			m3_menu.m3Mech = 1;
		}
	}
	
	public virtual void Update()
	{
		lastTime += Time.deltaTime;
		// Window (0.2, 5): the first frame inside it disables the button and sets canCreateHint =
		// 1, so the handlers stay live for the first 0.2 s after a release.
		if (!(lastTime <= 0.2f) && !(lastTime >= 5))
		{
			if (!buttonFX)
			{
				match3.hintDelete = false;
				hintEnable = false;
				canCreateHint = 1;
				buttonFX = true;
			}
			else
			{
				if (!(lastTime <= 4.8f) && buttonFX)
				{
					GameObject bt_star = (GameObject) Resources.Load("particles/match3/p_hintButton");
					Object.Instantiate(bt_star, new Vector3(-404, -84, 500), Quaternion.Euler(0, 0, 0));
					buttonFX = false;
					music_sounds_match3.numSoundM3 = 12;
					renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_hint");
					// Setting lastTime to exactly 5 leaves the window; because 5 is not above 5,
					// re-enabling waits for the next frame's deltaTime.
					lastTime = 5;
				}
			}
		}
		else if (!(lastTime <= 5))
		{
			// Re-enables once, and resets onOnce so the next hover loads the active texture.
			if (!hintEnable)
			{
				hintEnable = true;
				onOnce = true;
			}
		}
	}
	
	public virtual void Main()
	{
		renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_hint");
	}
	
}
