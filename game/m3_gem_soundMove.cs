/*
 * Each frame, this moves a gem along its local z axis toward a resting plane at -4.5, and it can
 * also slide the gem's x toward z or toward 0. It sets music_sounds_match3.numSoundM3 to 16 once
 * while z is between -70 and -50, and clears that latch when z is -1 or above. Movement runs only
 * while match3.rndMove is false and none of the listed drag or moveDown animations is playing.
 * Across frames, animEnd and diagonal work as small state machines that end each fall with one
 * moveDown play.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class m3_gem_soundMove : MonoBehaviour
{
	private int once;
	private int animEnd;
	private float timeDelay;
	private float timeAnim;
	private float timeBorn;
	private float timeMove;
	private float timeLastMove;
	private int diagonal;
	private int locCol;
	private int locRow;
	private bool onceTime;
	/// <summary>
	/// onceTime makes the first Update seed timeLastMove from the level clock.
	/// </summary>
	public m3_gem_soundMove()
	{
		onceTime = true;
	}
	public virtual void Update()
	{
		if (onceTime)
		{
			// timeLastMove is set 0.14 s ahead, so after the required 0.15 s delay the first step
			// covers about 0.01 s, which is 500 × 0.01 = 5 units.
			timeLastMove = Time.timeSinceLevelLoad + 0.15f - 0.01f;
			onceTime = false;
		}
		// The latch resets once z is -1 or higher, so the sound can fire again on a later fall.
		if (!(this.transform.localPosition.z < -1))
		{
			once = 0;
		}
		else if (!(this.transform.localPosition.z >= -50))
		{
			// At -70 or deeper nothing happens; only the band between -70 and -50 sets the sound
			// value.
			if (this.transform.localPosition.z <= -70)
			{
			}
			else if (once == 0)
			{
				music_sounds_match3.numSoundM3 = 16;
				once = 1;
			}
		}
		if (!match3.rndMove)
		{
			// Above -5 the gem counts as resting, so the delay and the step clock are re-seeded
			// for the next fall.
			if (!(this.transform.localPosition.z <= -5))
			{
				timeDelay = 0;
				timeLastMove = Time.timeSinceLevelLoad + 0.15f - 0.01f;
			}
			else
			{
				timeDelay += Time.deltaTime;
			}
			timeAnim += Time.deltaTime;
			timeBorn += Time.deltaTime;
			// Clamps z so it never goes below -240.
			if (!(this.transform.localPosition.z >= -240))
			{
				Vector3 position = this.transform.localPosition;
				position.z = -240;
				this.transform.localPosition = position;
			}
			// Stopping animation below -50 also lets the IsPlaying checks below pass.
			if (!(this.transform.localPosition.z >= -50))
			{
				this.animation.Stop();
			}
			// A step needs z at -5 or below, at least 0.15 s of delay, more than 0.012 s since the
			// last step, and no listed animation playing.
			if (!(this.transform.localPosition.z > -5) && !(timeDelay < 0.15f) && !(timeAnim <= 0.012f) && !this.animation.IsPlaying("move_dragD1") && !this.animation.IsPlaying("move_dragD2") && !this.animation.IsPlaying("move_dragL1") && !this.animation.IsPlaying("move_dragL2") && !this.animation.IsPlaying("move_dragR1") && !this.animation.IsPlaying("move_dragR2") && !this.animation.IsPlaying("move_dragU1") && !this.animation.IsPlaying("move_dragU2") && !this.animation.IsPlaying("move_dragD3") && !this.animation.IsPlaying("move_dragD4") && !this.animation.IsPlaying("move_dragL3") && !this.animation.IsPlaying("move_dragL4") && !this.animation.IsPlaying("move_dragR3") && !this.animation.IsPlaying("move_dragR4") && !this.animation.IsPlaying("move_dragU3") && !this.animation.IsPlaying("move_dragU4") && !this.animation.IsPlaying("moveDown"))
			{
				// Step size is 500 units per second since the previous step, so a 0.02 s frame
				// gives 10 units.
				timeMove = Time.timeSinceLevelLoad - timeLastMove;
				float step = 500 * timeMove;
				timeLastMove = Time.timeSinceLevelLoad;
				Vector3 position = this.transform.localPosition;
				position.z = this.transform.localPosition.z + step;
				this.transform.localPosition = position;
				if (!(this.transform.localPosition.z <= -4.5f))
				{
					position = this.transform.localPosition;
					position.z = -4.5f;
					this.transform.localPosition = position;
				}
				// animEnd 11 marks a fall in progress, and zeroing timeAnim delays the end check
				// below.
				animEnd = 11;
				timeAnim = 0;
				// Grid cell indexes are the ceiling of the offset over spacing, and they are fixed
				// while a sideways mode is active.
				if (diagonal == 0)
				{
					locCol = (int)Mathf.Ceil((this.transform.position.x - match3.offsetX) / match3.spacing);
					locRow = (int)Mathf.Ceil((this.transform.position.y - match3.offsetY) / match3.spacing);
				}
				// Mode 1 is chosen when |x| exceeds |z|, and mode 2 when the neighbour cell on x's
				// side equals "blocked".
				if (!(Mathf.Abs(this.transform.localPosition.x) <= Mathf.Abs(this.transform.localPosition.z)) && diagonal == 0)
				{
					diagonal = 1;
				}
				else if (!(this.transform.localPosition.x <= 0) && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(levels.currentLevelcell[locCol + 1], string.Empty, new object[]{
					locRow
				}), "blocked") && diagonal == 0)
				{
					diagonal = 2;
				}
				else if (!(this.transform.localPosition.x >= 0) && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(levels.currentLevelcell[locCol - 1], string.Empty, new object[]{
					locRow
				}), "blocked") && diagonal == 0)
				{
					diagonal = 2;
				}
				// Mode 1 moves x toward z by one step and clamps it so it never passes z.
				if (diagonal == 1)
				{
					if (!(this.transform.localPosition.x <= this.transform.localPosition.z))
					{
						position = this.transform.localPosition;
						position.x = this.transform.localPosition.x - step;
						this.transform.localPosition = position;
						if (!(this.transform.localPosition.x >= this.transform.localPosition.z))
						{
							position = this.transform.localPosition;
							position.x = this.transform.localPosition.z;
							this.transform.localPosition = position;
						}
					}
					else if (!(this.transform.localPosition.x >= this.transform.localPosition.z))
					{
						position = this.transform.localPosition;
						position.x = this.transform.localPosition.x + step;
						this.transform.localPosition = position;
						if (!(this.transform.localPosition.x <= this.transform.localPosition.z))
						{
							position = this.transform.localPosition;
							position.x = this.transform.localPosition.z;
							this.transform.localPosition = position;
						}
					}
					// Once x is strictly between -9 and 9, it snaps to 0 and diagonal becomes 11,
					// which ends sideways motion until moveDown resets it.
					if (!(this.transform.localPosition.x >= 9))
					{
						if (this.transform.localPosition.x <= -9)
						{
						}
						else
						{
							position = this.transform.localPosition;
							position.x = 0;
							this.transform.localPosition = position;
							diagonal = 11;
						}
					}
				}
				else if (diagonal == 2)
				{
					// Mode 2 moves x toward 0 by one step, without overshooting.
					if (!(this.transform.localPosition.x <= 0))
					{
						position = this.transform.localPosition;
						position.x = this.transform.localPosition.x - step;
						this.transform.localPosition = position;
						if (!(this.transform.localPosition.x >= 0))
						{
							position = this.transform.localPosition;
							position.x = 0;
							this.transform.localPosition = position;
						}
					}
					else if (!(this.transform.localPosition.x >= 0))
					{
						position = this.transform.localPosition;
						position.x = this.transform.localPosition.x + step;
						this.transform.localPosition = position;
						if (!(this.transform.localPosition.x <= 0))
						{
							position = this.transform.localPosition;
							position.x = 0;
							this.transform.localPosition = position;
						}
					}
					if (!(this.transform.localPosition.x >= 9))
					{
						if (this.transform.localPosition.x <= -9)
						{
						}
						else
						{
							position = this.transform.localPosition;
							position.x = 0;
							this.transform.localPosition = position;
							diagonal = 11;
						}
					}
				}
			}
			else if (animEnd == 11 && !(timeBorn < 0.2f) && !(timeAnim <= 0.015f))
			{
				// After steps stop, the gem's 0.2 s age and a 0.015 s gap since the last step move
				// the state on to playing moveDown.
				animEnd = 1;
			}
			// moveDown plays once, since animEnd 2 blocks replays until another step sets 11.
			if (animEnd == 1)
			{
				this.animation.Play("moveDown");
				diagonal = 0;
				animEnd = 2;
			}
		}
	}
	public virtual void Main()
	{
	}
}
