/*
 * Swap-bonus button built like the break button. It is gated on BonusHave >= 2 and studyBonusHave
 * > 1, and compares match3.bonusSwapCount with m3_menu.bonusSNeed. A click sets the shared
 * bonusSwap to 1 and locks the button. A later bonusSwap of 10 re-enables it quietly, while the
 * unlock with particles and sound needs bonusSwap == 0. Start zeroes bonusFreeze, the other shared
 * field, which nothing else in this class reads.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class m3_button_freeze : MonoBehaviour
{
	[System.NonSerialized]
	public static int bonusFreeze;
	[System.NonSerialized]
	public static int bonusSwap;
	private float currentTime;
	private float lastTime;
	private bool hintEnable;
	private bool onOnce;
	private bool checkOnce;
	private bool sinceStart;
	
	public m3_button_freeze()
	{
		// hintEnable starts true, so when the count already meets the requirement the button is
		// usable at once, without the unlock effects.
		hintEnable = true;
		onOnce = true;
		checkOnce = true;
		sinceStart = true;
	}
	
	public virtual void Start()
	{
		// Static fields survive scene loads, so this resets the value for each level; bonusSwap
		// gets no such reset in this class.
		bonusFreeze = 0;
	}
	
	public virtual void OnMouseEnter()
	{
		if (hintEnable && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves && m3_menu.BonusHave >= 2 && m3_menu.studyBonusHave > 1)
		{
			music_sounds_match3.numSoundM3 = 45;
		}
	}
	
	public virtual void OnMouseOver()
	{
		// The active texture loads only once per hover, until OnMouseExit resets onOnce.
		if (onOnce && hintEnable && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves && m3_menu.BonusHave >= 2 && m3_menu.studyBonusHave > 1)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_swap_active");
			onOnce = false;
		}
		else if (!hintEnable && m3_menu.BonusHave >= 2 && m3_menu.studyBonusHave > 1)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_swap_locked");
			onOnce = false;
		}
	}
	
	public virtual void OnMouseExit()
	{
		if (!hintEnable && m3_menu.BonusHave >= 2 && m3_menu.studyBonusHave > 1)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_swap_locked");
		}
		else if (hintEnable && m3_menu.BonusHave >= 2 && m3_menu.studyBonusHave > 1)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_swap");
		}
		onOnce = true;
	}
	
	public virtual void OnMouseDown()
	{
		if (hintEnable && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves && m3_menu.BonusHave >= 2 && m3_menu.studyBonusHave > 1)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_swap_pressed");
			match3.hintDelete = true;
		}
	}
	
	public virtual void OnMouseUpAsButton()
	{
		if (hintEnable && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves && m3_menu.BonusHave >= 2 && m3_menu.studyBonusHave > 1)
		{
			bonusSwap = 1;
			hintEnable = false;
		}
	}
	
	/// <summary>
	/// Needs BonusHave &gt;= 2 and studyBonusHave &gt; 1. The first-frame lock and the unlock
	/// below both test bonusSwapCount against bonusSNeed.
	/// </summary>
	public virtual void Update()
	{
		// sinceStart is cleared only inside this branch, so the lock check repeats each frame
		// until it fires once.
		if (match3.bonusSwapCount < m3_menu.bonusSNeed && m3_menu.BonusHave >= 2 && m3_menu.studyBonusHave > 1 && sinceStart)
		{
			hintEnable = false;
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_swap_locked");
			sinceStart = false;
		}
		// The particle appears at (-404, 90), the point m3_bonusFlow targets for bonusType 1;
		// m3Mech2 and the two sound codes are handed to other scripts.
		if (match3.bonusSwapCount >= m3_menu.bonusSNeed && !hintEnable && bonusSwap == 0 && m3_menu.BonusHave >= 2 && !(Time.timeSinceLevelLoad <= 1))
		{
			hintEnable = true;
			GameObject bt_star = (GameObject) Resources.Load("particles/match3/p_btnBonus1");
			Object.Instantiate(bt_star, new Vector3(-404, 90, 500), Quaternion.Euler(0, 0, 0));
			music_sounds_match3.numSoundM3 = 12;
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_swap");
			onOnce = true;
			m3_menu.m3Mech2 = 1;
			music_sounds_match3.numSoundM3bb = 57;
		}
		if (match3.bonusSwapCount >= m3_menu.bonusSNeed && !hintEnable && bonusSwap == 10)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_swap");
			hintEnable = true;
		}
		if (m3_menu.BonusHave < 2 || m3_menu.studyBonusHave <= 1)
		{
			// checkOnce makes this run once per instance, leaving the bonus_locked texture in
			// place.
			if (checkOnce)
			{
				renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_locked");
				hintEnable = false;
				checkOnce = false;
			}
		}
	}
	
	public virtual void Main()
	{
		renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_swap");
	}
	
}
