/*
 * Runs the third bonus button of the match-3 screen. The mouse callbacks swap its texture and, on
 * a full click, mark the bonus spent through the static bonusLightning and set m3_menu.m3Mech to
 * 3. Update locks the button while its counter is short, and unlocks it with a particle effect and
 * sounds when bonusLightning becomes 2. When the player lacks the bonus, Update falls back to the
 * generic locked texture. The mouse callbacks share one gate: level not ended, no dark-screen
 * lock, moves left, BonusHave at least 3 and studyBonusHave above 2.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class m3_button_lightning : MonoBehaviour
{
	/// <summary>
	/// bonusLightning 1 means spent; another script sets 2 to grant it, and Update then resets it
	/// to 0.
	/// </summary>
	[System.NonSerialized]
	public static int bonusLightning;
	private float currentTime;
	private float lastTime;
	/// <summary>
	/// After construction, only the bonusLightning == 2 branch in Update sets this back to true;
	/// clicks and both locks clear it.
	/// </summary>
	private bool hintEnable;
	/// <summary>
	/// Stops OnMouseOver from reloading the active texture every frame while hovered; OnMouseExit
	/// and the unlock set it again.
	/// </summary>
	private bool onOnce;
	private bool checkOnce;
	/// <summary>
	/// Lets the first lock in Update fire at most once; it is cleared only when that lock runs.
	/// </summary>
	private bool sinceStart;
	
	public m3_button_lightning()
	{
		hintEnable = true;
		onOnce = true;
		checkOnce = true;
		sinceStart = true;
	}
	
	public virtual void OnMouseEnter()
	{
		if (hintEnable && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves && m3_menu.BonusHave >= 3 && m3_menu.studyBonusHave > 2)
		{
			music_sounds_match3.numSoundM3 = 45;
		}
	}
	
	public virtual void OnMouseOver()
	{
		if (onOnce && hintEnable && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves && m3_menu.BonusHave >= 3 && m3_menu.studyBonusHave > 2)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_lightning_active");
			onOnce = false;
		}
		else if (!hintEnable && m3_menu.BonusHave >= 3 && m3_menu.studyBonusHave > 2)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_lightning_locked");
			onOnce = false;
		}
	}
	
	public virtual void OnMouseExit()
	{
		if (!hintEnable && m3_menu.BonusHave >= 3 && m3_menu.studyBonusHave > 2)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_lightning_locked");
		}
		else if (hintEnable && m3_menu.BonusHave >= 3 && m3_menu.studyBonusHave > 2)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_lightning");
		}
		onOnce = true;
	}
	
	public virtual void OnMouseDown()
	{
		if (hintEnable && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves && m3_menu.BonusHave >= 3 && m3_menu.studyBonusHave > 2)
		{
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_lightning_pressed");
			// Set on press rather than on release, so it is raised even when the mouse is let go
			// off the button.
			match3.hintDelete = true;
		}
	}
	
	public virtual void OnMouseUpAsButton()
	{
		if (hintEnable && !match3.endLevel && !match3.darkScreenLock && !match3.noMoreMoves && m3_menu.BonusHave >= 3 && m3_menu.studyBonusHave > 2)
		{
			m3_menu.m3Mech = 3;
			bonusLightning = 1;
			hintEnable = false;
		}
	}
	
	/// <summary>
	/// Needs BonusHave &gt;= 3 and studyBonusHave &gt; 2. Unlike the other bonuses, unlocking waits
	/// on bonusLightning == 2, not on a counter here.
	/// </summary>
	public virtual void Update()
	{
		// Checked every frame until it fires, so a counter that drops below bonusLNeed later still
		// locks the button once.
		if (match3.bonusLightningCount < m3_menu.bonusLNeed && m3_menu.BonusHave >= 3 && m3_menu.studyBonusHave > 2 && sinceStart)
		{
			hintEnable = false;
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_lightning_locked");
			sinceStart = false;
		}
		// The one-second guard keeps the unlock effect from firing as the level loads.
		if (bonusLightning == 2 && m3_menu.BonusHave >= 3 && !(Time.timeSinceLevelLoad <= 1))
		{
			hintEnable = true;
			GameObject bt_star = (GameObject) Resources.Load("particles/match3/p_btnBonus2");
			Object.Instantiate(bt_star, new Vector3(-404, 175, 500), Quaternion.Euler(0, 0, 0));
			music_sounds_match3.numSoundM3 = 12;
			renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_lightning");
			// Clearing the grant here makes the effect and sounds play once per grant.
			bonusLightning = 0;
			onOnce = true;
			m3_menu.m3Mech3 = 1;
			music_sounds_match3.numSoundM3b2 = 55;
		}
		if (m3_menu.BonusHave < 3 || m3_menu.studyBonusHave <= 2)
		{
			// Once this runs, hintEnable stays false for the rest of the level unless a later
			// grant unlocks it.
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
		renderer.material.mainTexture = (Texture) Resources.Load("match3/gui/bonus_lightning");
	}
	
}
