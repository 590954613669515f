/*
 * Button that leaves for the fountain scene. Start places it horizontally by screen aspect and
 * arms a glow when saved entry 17 beats entry 18, with both capped at 24. Mouse handlers act when
 * the shop lock is clear and hidden mode is 0, or when study is 200. Release locks input, fades
 * the music and loads the scene after 2 s. Update fades the alpha between 0.5 and 0 as the lock
 * changes, hides the button in hidden mode and drives the glow particles.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class h_button_fountain : MonoBehaviour
{
	public virtual void Start()
	{
		glowFX1 = transform.Find("glowFX/p_glow");
		glowFX2 = transform.Find("glowFX/p_glow/p_points");
		renderer.material.mainTexture = Resources.Load("story/button_next_active") as Texture;
		renderer.material.SetVector("_Color", new Vector4(1, 1, 1, 0.5f));
		// The x position is 570 scaled by the aspect ratio and by 9/16. On a 16:9 screen this
		// gives about 570.
		var positionX = (570 * Camera.main.pixelWidth / Camera.main.pixelHeight) * 9 / 16;
		var position = transform.position;
		position.x = positionX;
		transform.position = position;
		int best1wish1Star = default(int);
		int best2wish1Star = default(int);
		// Reads index 1 of the saved entry through a runtime slice and unboxes it as an int;
		// values of 25 or more are capped to 24.
		best2wish1Star = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[17], String.Empty, new object[] { 1 }));
		if (best2wish1Star >= 25)
		{
			best2wish1Star = 24;
		}
		best1wish1Star = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[18], String.Empty, new object[] { 1 }));
		if (best1wish1Star >= 25)
		{
			best1wish1Star = 24;
		}
		// The glow is armed only when entry 17's value is strictly greater, so equal values leave
		// it off.
		if (best2wish1Star > best1wish1Star)
		{
			glowActive = 1;
		}
	}
	
	public virtual void OnMouseEnter()
	{
		if ((!h_menu_shop.menuShopLock && gameMode_hidden.gameModeHidden == 0) || h_studying.study == 200)
		{
			renderer.material.SetVector("_Color", new Vector4(1, 1, 1, 1));
			music_sounds.numSound = 1;
		}
	}
	
	public virtual void OnMouseExit()
	{
		if ((!h_menu_shop.menuShopLock && gameMode_hidden.gameModeHidden == 0) || h_studying.study == 200)
		{
			renderer.material.mainTexture = Resources.Load("story/button_next_active") as Texture;
			renderer.material.SetVector("_Color", new Vector4(1, 1, 1, 0.5f));
			var position = transform.position;
			position.y = 300;
			transform.position = position;
		}
	}
	
	public virtual void OnMouseDown()
	{
		if ((!h_menu_shop.menuShopLock && gameMode_hidden.gameModeHidden == 0) || h_studying.study == 200)
		{
			renderer.material.SetVector("_Color", new Vector4(1, 1, 1, 1));
			renderer.material.mainTexture = Resources.Load("story/button_next_pressed") as Texture;
			var position = transform.position;
			position.y = 299;
			transform.position = position;
			music_sounds.numSound = 2;
		}
	}
	
	public virtual System.Collections.IEnumerator OnMouseUpAsButton()
	{
		if ((!h_menu_shop.menuShopLock && gameMode_hidden.gameModeHidden == 0) || h_studying.study == 200)
		{
			renderer.material.mainTexture = Resources.Load("story/button_next_active") as Texture;
			var position = transform.position;
			position.y = 300;
			transform.position = position;
			// The door, screen exit, wizard animation and music fade all start before the wait,
			// and the lock blocks the lock-checked buttons for the 2 s. The lock is cleared and
			// study reset to 0 just before the scene loads.
			door.LockDoor = true;
			h_darkScreen.sceneExit = true;
			h_wizard.wizardAnims = 2;
			h_menu_shop.menuShopLock = true;
			music_sounds.soundFade = 2;
			yield return new WaitForSeconds(2);
			h_menu_shop.menuShopLock = false;
			h_studying.study = 0;
			door.LockDoor = false;
			Application.LoadLevel("fountain_scene");
		}
	}
	
	/// <summary>
	/// Accumulates frame time, so the fade from "from" to "to" completes in 0.5 s; callers must reset
	/// blockedTime before each fade.
	/// </summary>
	public virtual float animBlocked(float from, float to)
	{
		float transp = default(float);
		// Lerp's t is 2 times the elapsed seconds, clamped to 1, so 0.25 s into a 0.5 to 0 fade
		// the alpha is 0.25.
		blockedTime += Time.deltaTime;
		transp = Mathf.Lerp(from, to, 2 * blockedTime);
		return transp;
	}
	
	public virtual void Update()
	{
		// While locked, the alpha fades from 0.5 toward 0, and timeOnce = 1 arms the fade back for
		// when the lock clears.
		if (h_menu_shop.menuShopLock == true && h_studying.study != 200 && gameMode_hidden.gameModeHidden == 0)
		{
			renderer.material.SetVector("_Color", new Vector4(1, 1, 1, animBlocked(0.5f, 0)));
			timeOnce = 1;
		}
		else if (!h_menu_shop.menuShopLock && gameMode_hidden.gameModeHidden == 0)
		{
			// timeOnce steps from 1 to 2 to 0. On unlock the counter is reset once, the alpha
			// fades back toward 0.5, and when the lerp reaches 0.5 both values are cleared so the
			// fade stops.
			if (timeOnce == 1)
			{
				blockedTime = 0;
				timeOnce = 2;
			}
			if (timeOnce == 2)
			{
				renderer.material.SetVector("_Color", new Vector4(1, 1, 1, animBlocked(0, 0.5f)));
				// This second call also adds frame time, so the counter advances twice per frame
				// here and the fade back takes about 0.25 s.
				if (animBlocked(0, 0.5f) == 0.5f)
				{
					timeOnce = 0;
					blockedTime = 0;
				}
			}
		}
		// Hidden mode makes the button fully transparent and resets the counter so the fade back
		// runs once the mode returns to 0.
		if (gameMode_hidden.gameModeHidden > 0)
		{
			renderer.material.SetVector("_Color", new Vector4(1, 1, 1, 0));
			timeOnce = 1;
			blockedTime = 0;
		}
		// The glow emits only when Start armed it, hidden mode is 0 and the shop lock is clear.
		if (glowActive == 1 && gameMode_hidden.gameModeHidden == 0 && !h_menu_shop.menuShopLock)
		{
			glowFX1.particleSystem.enableEmission = true;
			glowFX2.particleSystem.enableEmission = true;
		}
		else
		{
			glowFX1.particleSystem.enableEmission = false;
			glowFX2.particleSystem.enableEmission = false;
		}
	}
	
	public virtual void Main()
	{
	}
	
	private float blockedTime;
	private int timeOnce;
	private int glowActive;
	private Transform glowFX1;
	private Transform glowFX2;
}
