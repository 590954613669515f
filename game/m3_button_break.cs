/*
 * Drives the break-bonus button. It stays locked until match3.bonusBreakCount reaches
 * m3_menu.bonusBNeed, then unlocks with a particle burst and a sound. A click spends it by setting
 * the shared bonusBreak to 1 and locking again. Setting bonusBreak to 2 lets Update re-enable the
 * button without the effects. hintEnable is an int flag, where 0 means locked and 1 means usable,
 * and onOnce limits hover texture swaps to one per hover.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class m3_button_break : MonoBehaviour
{
	[System.NonSerialized]
	public static int bonusBreak;
	private int hintEnable;
	private bool onOnce;
	private bool checkOnce;
	private bool sinceStart;
	
	public m3_button_break()
	{
		onOnce = true;
		checkOnce = true;
		sinceStart = true;
	}
	
	public virtual void OnMouseEnter()
	{
		if (hintEnable == 1 && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves && m3_menu.BonusHave >= 1 && m3_menu.studyBonusHave > 0)
		{
			music_sounds_match3.numSoundM3 = 45;
		}
	}
	
	public virtual void OnMouseOver()
	{
		// When the button is usable, the active texture loads once per hover; when it is locked,
		// the locked texture reloads on each frame the pointer stays over it.
		if (onOnce && hintEnable == 1 && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves && m3_menu.BonusHave >= 1 && m3_menu.studyBonusHave > 0)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_break_active");
			onOnce = false;
		}
		else if (hintEnable == 0 && m3_menu.BonusHave >= 1 && m3_menu.studyBonusHave > 0)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_break_locked");
			onOnce = false;
		}
	}
	
	public virtual void OnMouseExit()
	{
		if (hintEnable == 0 && m3_menu.BonusHave >= 1 && m3_menu.studyBonusHave > 0)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_break_locked");
		}
		else if (hintEnable == 1 && m3_menu.BonusHave >= 1 && m3_menu.studyBonusHave > 0)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_break");
		}
		onOnce = true;
	}
	
	public virtual void OnMouseDown()
	{
		if (hintEnable == 1 && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves && m3_menu.BonusHave >= 1 && m3_menu.studyBonusHave > 0)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_break_pressed");
			match3.hintDelete = true;
		}
	}
	
	public virtual void OnMouseUpAsButton()
	{
		if (hintEnable == 1 && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves && m3_menu.BonusHave >= 1 && m3_menu.studyBonusHave > 0)
		{
			bonusBreak = 1;
			hintEnable = 0;
		}
	}
	
	public virtual void Update()
	{
		// First-frame decision. When BonusHave is below 1 this enables the button, but the lock
		// block at the end of the same Update then overrides it, so the order of the blocks
		// matters.
		if (sinceStart)
		{
			if (match3.bonusBreakCount < m3_menu.bonusBNeed && m3_menu.BonusHave >= 1)
			{
				hintEnable = 0;
				renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_break_locked");
			}
			else
			{
				hintEnable = 1;
			}
			sinceStart = false;
		}
		// Nothing unlocks during the first second after level load, and only while bonusBreak is
		// still 0. The particle spawns at (-404, 8), the point m3_bonusFlow uses for bonusType 0.
		if (match3.bonusBreakCount >= m3_menu.bonusBNeed && hintEnable == 0 && bonusBreak == 0 && m3_menu.BonusHave >= 1 && !(Time.timeSinceLevelLoad <= 1))
		{
			hintEnable = 1;
			GameObject bt_star = (GameObject) Resources.Load("particles/match3/p_btnBonus3");
			Object.Instantiate(bt_star, new Vector3(-404, 8, 500), Quaternion.Euler(0, 0, 0));
			music_sounds_match3.numSoundM3 = 12;
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_break");
			onOnce = true;
			m3_menu.m3Mech4 = 1;
			music_sounds_match3.numSoundM3b2 = 55;
		}
		if (match3.bonusBreakCount >= m3_menu.bonusBNeed && hintEnable == 0 && bonusBreak == 2)
		{
			hintEnable = 1;
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_break");
		}
		if (m3_menu.BonusHave < 1 || m3_menu.studyBonusHave == 0)
		{
			// checkOnce makes this lock run a single time rather than reloading the texture every
			// frame.
			if (checkOnce)
			{
				renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_locked");
				hintEnable = 0;
				checkOnce = false;
			}
		}
	}
	
	public virtual void Main()
	{
		renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_break");
	}
	
}
