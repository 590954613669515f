/*
 * Shows the bonus tool panel of the match-3 screen. Start reads saved progress to set how many
 * tools are unlocked and how many tool tutorials have run, then places each tool's mechanism
 * halves. Each frame Update plays the clips other scripts request through the static m3Mech flags
 * and moves each tool's lock mask to match the charge counts kept in match3. When a tool first
 * fills, it starts that tool's tutorial through h_studying and takes match3.darkScreenLock. Tools
 * unlock in the order break, swap, lightning (BonusHave at least 1, 2, 3), and Start must run
 * first because Update uses the transforms it finds.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
/// <summary>
/// Bonus tool panel: unlocks tools by progress, shows their fill gauges and raises each tool's
/// tutorial once.
/// </summary>
[Serializable]
public class m3_menu : MonoBehaviour
{
	/// <summary>
	/// m3Mech picks one opening request per frame: 1 hint, 2 the swap mechanism (btnMechFreeze), 3
	/// lightning, 4 break; m3Mech2 to m3Mech4 request the _L2/_R2 clips for swap, lightning and
	/// break.
	/// </summary>
	[NonSerialized] public static int m3Mech;
	[NonSerialized] public static int m3Mech2;
	[NonSerialized] public static int m3Mech3;
	[NonSerialized] public static int m3Mech4;
	/// <summary>
	/// Unlocked tool count, 0 to 3, mirrored into PlayerOptions[24][1].
	/// </summary>
	[NonSerialized] public static int BonusHave;
	/// <summary>
	/// Tutorial progress read from PlayerOptions[27][1]; after a tutorial starts it is set to 11 in
	/// memory, which matches none of the 0, 1 or 2 tutorial conditions, so at most one tutorial
	/// starts per session.
	/// </summary>
	[NonSerialized] public static int studyBonusHave;
	private Transform btnMechHintL;
	private Transform btnMechHintR;
	private Transform btnHintLock;
	private Transform btnMechFreezeL;
	private Transform btnMechFreezeR;
	private Transform btnMechLightningL;
	private Transform btnMechLightningR;
	private Transform btnLightningLock;
	private Transform btnFreezeLock;
	private Transform btnMechBreakL;
	private Transform btnMechBreakR;
	private Transform btnBreakLock;
	/// <summary>
	/// Set to 1 while the hint timer runs; timeHint counts seconds since the hint mechanism was
	/// opened.
	/// </summary>
	private int unlockHint;
	private float timeHint;
	/// <summary>
	/// Charge needed per tool; gauges divide by need + 5 or need + 1 so a partly filled gauge never
	/// reads full.
	/// </summary>
	[NonSerialized] public static int bonusLNeed = 120;
	/// <summary>
	/// Float copy of the charge count, so the texture offset below uses float division while the y
	/// position uses integer division.
	/// </summary>
	private float lightningCharge;
	[NonSerialized] public static int bonusFNeed = 9;
	private float swapCharge;
	[NonSerialized] public static int bonusBNeed = 8;
	private float breakCharge;
	[NonSerialized] public static int bonusSNeed = 15;
	/// <summary>
	/// swapCheck holds the count the gauge last showed; swapCheckTime collects time while the live
	/// count differs, so a change shows only after 1.25 s.
	/// </summary>
	private int swapCheck;
	private float swapCheckTime;
	private int breakCheck;
	private float breakCheckTime;
	[NonSerialized] public static int moveCountNeed = 3;
	public m3_menu()
	{
	}
	public virtual void Start()
	{
		// Transform.Find returns null when a child path is missing, and Update then uses these
		// fields without checks, so these paths must match the panel's children.
		this.btnMechHintL = this.transform.Find("mech_hint/mech_hint_L");
		this.btnMechHintR = this.transform.Find("mech_hint/mech_hint_R");
		this.btnHintLock = this.transform.Find("button_hint_lock");
		this.btnMechFreezeL = this.transform.Find("mech_swap/mech_swap_L");
		this.btnMechFreezeR = this.transform.Find("mech_swap/mech_swap_R");
		this.btnMechLightningL = this.transform.Find("mech_lightning/mech_lightning_L");
		this.btnMechLightningR = this.transform.Find("mech_lightning/mech_lightning_R");
		this.btnLightningLock = this.transform.Find("button_lightning_lock");
		this.btnFreezeLock = this.transform.Find("button_swap_lock");
		this.btnMechBreakL = this.transform.Find("mech_break/mech_break_L");
		this.btnMechBreakR = this.transform.Find("mech_break/mech_break_R");
		this.btnBreakLock = this.transform.Find("button_break_lock");
		// PlayerOptions[24][1] keeps unlocked tool count; [8][1] values 1, 5, 9 each unlock one
		// more, in order only, as each step checks the previous count.
		m3_menu.BonusHave = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[24], string.Empty, new object[]{
			1
		}));
		// Each unlock test uses equality, not a minimum: a value of 6 unlocks nothing, and a value
		// of 5 with a saved count of 0 also leaves 0.
		if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(saveGame.PlayerOptions[8], string.Empty, new object[]{
			1
		}), 1) && m3_menu.BonusHave == 0)
		{
			m3_menu.BonusHave = 1;
			RuntimeServices.SetSlice(saveGame.PlayerOptions[24], string.Empty, new object[]{
				1,
				1
			});
		}
		if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(saveGame.PlayerOptions[8], string.Empty, new object[]{
			1
		}), 5) && m3_menu.BonusHave == 1)
		{
			m3_menu.BonusHave = 2;
			RuntimeServices.SetSlice(saveGame.PlayerOptions[24], string.Empty, new object[]{
				1,
				2
			});
		}
		if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(saveGame.PlayerOptions[8], string.Empty, new object[]{
			1
		}), 9) && m3_menu.BonusHave == 2)
		{
			m3_menu.BonusHave = 3;
			RuntimeServices.SetSlice(saveGame.PlayerOptions[24], string.Empty, new object[]{
				1,
				3
			});
		}
		// PlayerOptions[27][1] records how many tool tutorials were shown; a tool's mechanism
		// opens on start only when both unlock and tutorial reached it.
		m3_menu.studyBonusHave = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[27], string.Empty, new object[]{
			1
		}));
		// Value 4 asks saveGame to store the options just written.
		saveGame.mustSave = 4;
		// x = -44 and 40 put the L/R halves in their opened spots; only when the tool is still
		// charging, otherwise animations place them.
		if (match3.bonusSwapCount < m3_menu.bonusSNeed && m3_menu.BonusHave >= 2 && m3_menu.studyBonusHave >= 2)
		{
			// The swap mechanism uses the btnMechFreeze transforms and needs both counts at 2 or
			// more.
			Vector3 position = this.btnMechFreezeL.transform.localPosition;
			position.x = -44;
			this.btnMechFreezeL.transform.localPosition = position;
			position = this.btnMechFreezeR.transform.localPosition;
			position.x = 40;
			this.btnMechFreezeR.transform.localPosition = position;
		}
		if (match3.bonusLightningCount < m3_menu.bonusLNeed && m3_menu.BonusHave >= 3 && m3_menu.studyBonusHave >= 3)
		{
			Vector3 position = this.btnMechLightningL.transform.localPosition;
			position.x = -44;
			this.btnMechLightningL.transform.localPosition = position;
			position = this.btnMechLightningR.transform.localPosition;
			position.x = 40;
			this.btnMechLightningR.transform.localPosition = position;
		}
		// Break is the first tool, so it needs only count 1 for unlock and tutorial.
		if (match3.bonusBreakCount < m3_menu.bonusBNeed && m3_menu.BonusHave >= 1 && m3_menu.studyBonusHave >= 1)
		{
			Vector3 position = this.btnMechBreakL.transform.localPosition;
			position.x = -44;
			this.btnMechBreakL.transform.localPosition = position;
			position = this.btnMechBreakR.transform.localPosition;
			position.x = 40;
			this.btnMechBreakR.transform.localPosition = position;
		}
	}
	/// <summary>
	/// m3Mech* are one-shot requests from other scripts; each is cleared after its clips start so
	/// they play once.
	/// </summary>
	public virtual void Update()
	{
		// Only one of the four opening requests is handled per frame because of the else-if chain;
		// the others wait for later frames.
		if (m3_menu.m3Mech == 1)
		{
			this.btnMechHintL.animation.Play("mech_hint_anim_L");
			this.btnMechHintR.animation.Play("mech_hint_anim_R");
			// Stopping before Play makes the hint lock clip restart from its beginning on each
			// request.
			this.btnHintLock.animation.Stop();
			this.btnHintLock.animation.Play();
			m3_menu.m3Mech = 0;
			this.unlockHint = 1;
			timeHint = 0;
		}
		else if (m3_menu.m3Mech == 2)
		{
			this.btnMechFreezeL.animation.Play("mech_bonus_anim_L");
			this.btnMechFreezeR.animation.Play("mech_bonus_anim_R");
			m3_menu.m3Mech = 0;
		}
		else if (m3_menu.m3Mech == 3)
		{
			this.btnMechLightningL.animation.Play("mech_bonus_anim_L");
			this.btnMechLightningR.animation.Play("mech_bonus_anim_R");
			m3_menu.m3Mech = 0;
		}
		else if (m3_menu.m3Mech == 4)
		{
			this.btnMechBreakL.animation.Play("mech_bonus_anim_L");
			this.btnMechBreakR.animation.Play("mech_bonus_anim_R");
			m3_menu.m3Mech = 0;
		}
		// The hint mechanism closes again 4.8 s after it opened.
		if (this.unlockHint == 1)
		{
			// At 60 frames per second the 4.8 s limit is reached after about 288 frames.
			this.timeHint += Time.deltaTime;
			if (!(this.timeHint <= 4.8f))
			{
				this.btnMechHintL.animation.Play("mech_hint_anim_L2");
				this.btnMechHintR.animation.Play("mech_hint_anim_R2");
				this.unlockHint = 0;
			}
		}
		// These requests are checked on their own, so they can be handled in the same frame as an
		// m3Mech request.
		if (m3_menu.m3Mech2 == 1)
		{
			this.btnMechFreezeL.animation.Play("mech_bonus_anim_L2");
			this.btnMechFreezeR.animation.Play("mech_bonus_anim_R2");
			m3_menu.m3Mech2 = 0;
		}
		if (m3_menu.m3Mech3 == 1)
		{
			this.btnMechLightningL.animation.Play("mech_bonus_anim_L2");
			this.btnMechLightningR.animation.Play("mech_bonus_anim_R2");
			m3_menu.m3Mech3 = 0;
		}
		if (m3_menu.m3Mech4 == 1)
		{
			this.btnMechBreakL.animation.Play("mech_bonus_anim_L2");
			this.btnMechBreakR.animation.Play("mech_bonus_anim_R2");
			m3_menu.m3Mech4 = 0;
		}
		// With bonusLNeed 120 the divisor is 125; the highest charging count, 119, gives y = 111 +
		// 9758/125 = 111 + 78 = 189, still below the 193 used when empty or full.
		if (m3_menu.BonusHave >= 3)
		{
			this.lightningCharge = match3.bonusLightningCount;
			// Lightning gauge: 0 or full hides the mask in the else branch; while charging it
			// rises from y 111, e.g. 60 charge gives 111 + 82*60/125 = 150 (integer division).
			if (match3.bonusLightningCount > 0 && match3.bonusLightningCount < m3_menu.bonusLNeed)
			{
				// Skipped while the swap tutorial is pending, so that tutorial is shown before
				// this gauge moves.
				if (m3_menu.studyBonusHave == 2)
				{
				}
				else
				{
					Vector3 position = this.btnLightningLock.transform.localPosition;
					position.z = 30;
					this.btnLightningLock.transform.localPosition = position;
					position = this.btnLightningLock.transform.localPosition;
					// The product uses the int count, so the division truncates before the result
					// becomes a float.
					position.y = 111 + 82 * match3.bonusLightningCount / (m3_menu.bonusLNeed + 5);
					this.btnLightningLock.transform.localPosition = position;
					// Float division here: 60 charge gives 60/125 - 1 = -0.52.
					this.btnLightningLock.renderer.material.mainTextureOffset = new Vector2(0, this.lightningCharge / (m3_menu.bonusLNeed + 5) - 1);
				}
			}
			else
			{
				// Both an empty and a full gauge land here with z 70, y 193 and no texture offset.
				Vector3 position = this.btnLightningLock.transform.localPosition;
				position.z = 70;
				this.btnLightningLock.transform.localPosition = position;
				position = this.btnLightningLock.transform.localPosition;
				position.y = 193;
				this.btnLightningLock.transform.localPosition = position;
				this.btnLightningLock.renderer.material.mainTextureOffset = new Vector2(0, 0);
				// Tutorial 11 runs once: a full charge after 5.5 s into the level with no other
				// dark screen; saving 3 and setting 11 stop repeats.
				if (m3_menu.studyBonusHave == 2 && match3.bonusLightningCount >= m3_menu.bonusLNeed && !match3.darkScreenLock && !(Time.timeSinceLevelLoad <= 5.5f))
				{
					// Writing 3 to PlayerOptions[27][1] records the lightning tutorial as shown.
					h_studying.study = 11;
					match3.darkScreenLock = true;
					RuntimeServices.SetSlice(saveGame.PlayerOptions[27], string.Empty, new object[]{
						1,
						3
					});
					m3_menu.studyBonusHave = 11;
					saveGame.mustSave = 4;
				}
			}
		}
		if (m3_menu.BonusHave >= 2)
		{
			this.swapCharge = match3.bonusSwapCount;
			// Unlike lightning, the swap and break gauges move only after the 1.25 s delay held in
			// swapCheckTime and breakCheckTime.
			if (match3.bonusSwapCount > 0 && match3.bonusSwapCount < m3_menu.bonusSNeed)
			{
				if (m3_menu.studyBonusHave == 1)
				{
				}
				else if (this.swapCheck != match3.bonusSwapCount)
				{
					// Time adds up only while the shown count and the live count differ; it resets
					// only after the gauge moves.
					this.swapCheckTime += Time.deltaTime;
					if (!(this.swapCheckTime < 1.25f))
					{
						Vector3 position = this.btnFreezeLock.transform.localPosition;
						position.z = 30;
						this.btnFreezeLock.transform.localPosition = position;
						// Float math here, e.g. 8 swaps give 17 + 82*8/16 = 58; texture offset
						// 8/16 - 1 = -0.5.
						position = this.btnFreezeLock.transform.localPosition;
						position.y = 17 + 82 * this.swapCharge / (m3_menu.bonusSNeed + 1);
						this.btnFreezeLock.transform.localPosition = position;
						this.btnFreezeLock.renderer.material.mainTextureOffset = new Vector2(0, this.swapCharge / (m3_menu.bonusSNeed + 1) - 1);
						this.swapCheck = match3.bonusSwapCount;
						this.swapCheckTime = 0;
					}
				}
			}
			else
			{
				// Empty and full both use y 99 for the swap mask.
				Vector3 position = this.btnFreezeLock.transform.localPosition;
				position.z = 70;
				this.btnFreezeLock.transform.localPosition = position;
				position = this.btnFreezeLock.transform.localPosition;
				position.y = 99;
				this.btnFreezeLock.transform.localPosition = position;
				this.btnFreezeLock.renderer.material.mainTextureOffset = new Vector2(0, 0);
				// This check waits only 5 s into the level, while the lightning and break checks
				// wait 5.5 s.
				if (m3_menu.studyBonusHave == 1 && match3.bonusSwapCount >= m3_menu.bonusSNeed && !match3.darkScreenLock && !(Time.timeSinceLevelLoad <= 5))
				{
					// Writes 2, which lets the lightning tutorial run once that gauge fills.
					h_studying.study = 10;
					match3.darkScreenLock = true;
					RuntimeServices.SetSlice(saveGame.PlayerOptions[27], string.Empty, new object[]{
						1,
						2
					});
					m3_menu.studyBonusHave = 11;
					saveGame.mustSave = 4;
				}
			}
		}
		if (m3_menu.BonusHave >= 1)
		{
			this.breakCharge = match3.bonusBreakCount;
			// With bonusBNeed 8 the charging counts are 1 to 7; 7 gives -76 + 574/9 ≈ -12.2, below
			// the y 6 used when empty or full.
			if (match3.bonusBreakCount > 0 && match3.bonusBreakCount < m3_menu.bonusBNeed)
			{
				if (m3_menu.studyBonusHave == 0)
				{
				}
				else if (this.breakCheck != match3.bonusBreakCount)
				{
					// Same delayed update as the swap gauge, keyed on breakCheck.
					this.breakCheckTime += Time.deltaTime;
					if (!(this.breakCheckTime < 1.25f))
					{
						Vector3 position = this.btnBreakLock.transform.localPosition;
						position.z = 30;
						this.btnBreakLock.transform.localPosition = position;
						// E.g. 4 breaks give -76 + 82*4/9 ≈ -39.6.
						position = this.btnBreakLock.transform.localPosition;
						position.y = -76 + 82 * this.breakCharge / (m3_menu.bonusBNeed + 1);
						this.btnBreakLock.transform.localPosition = position;
						this.btnBreakLock.renderer.material.mainTextureOffset = new Vector2(0, this.breakCharge / (m3_menu.bonusBNeed + 1) - 1);
						this.breakCheck = match3.bonusBreakCount;
						this.breakCheckTime = 0;
					}
				}
			}
			else
			{
				// Empty and full both use y 6 and zero offset for the break mask.
				Vector3 position = this.btnBreakLock.transform.localPosition;
				position.z = 70;
				this.btnBreakLock.transform.localPosition = position;
				position = this.btnBreakLock.transform.localPosition;
				position.y = 6;
				this.btnBreakLock.transform.localPosition = position;
				this.btnBreakLock.renderer.material.mainTextureOffset = new Vector2(0, 0);
				// The break tutorial is first in the chain: it needs count 0 and writes 1, which
				// then lets the swap tutorial run.
				if (m3_menu.studyBonusHave == 0 && match3.bonusBreakCount >= m3_menu.bonusBNeed && !match3.darkScreenLock && !(Time.timeSinceLevelLoad <= 5.5f))
				{
					h_studying.study = 13;
					match3.darkScreenLock = true;
					RuntimeServices.SetSlice(saveGame.PlayerOptions[27], string.Empty, new object[]{
						1,
						1
					});
					m3_menu.studyBonusHave = 11;
					saveGame.mustSave = 4;
				}
			}
		}
	}
	public virtual void Main()
	{
	}
}
