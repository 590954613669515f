/*
 * Runs an end-of-level statistics window. Once match3.endLevel is set and a delay has passed, it
 * animates the window, fills in the counts from match3.pointsStatistics, then counts each row's
 * points up toward its final value and shows the total and one bonus element. Update drives
 * everything on each frame: it runs a button coroutine, advances windowAnim, accumulates endDelay,
 * reveals a text line for a purchase hint, and lets a click skip the count-up through
 * stopAnimStats. windowAnim and stopAnimStats share the numbers and allCounts arrays, and the
 * newBuy stage passes from enoughPoints through both of them to Update and the scene choice in
 * buttons. Start must resolve the child objects first, because every later method uses them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class m3_window_statistics : MonoBehaviour {
	
	private Transform backBtn;
	private Transform nextBtn;
	
	private Transform brightElem;
	private Transform crystalElem;
	
	private Transform countB1;
	private Transform countB2;
	private Transform countB3;
	private Transform countB4;
	private Transform countC;
	private Transform countBomb1;
	private Transform countBomb2;
	private Transform countBomb3;
	private Transform countBomb4;
	private Transform countCell;
	private Transform countTotal;
	private Transform countTime;
	private Transform countCprice;
	
	/// <summary>
	/// Each shadow text mirrors the text above it, and every write to a count text is repeated on
	/// its shadow so the two stay identical.
	/// </summary>
	private Transform countB1_shad;
	private Transform countB2_shad;
	private Transform countB3_shad;
	private Transform countB4_shad;
	private Transform countC_shad;
	private Transform countBomb1_shad;
	private Transform countBomb2_shad;
	private Transform countBomb3_shad;
	private Transform countBomb4_shad;
	private Transform countCell_shad;
	private Transform countTotal_shad;
	private Transform countTime_shad;
	private Transform countCprice_shad;
	
	private Transform countFX1;
	private Transform countFX2;
	
	private Transform raysFX1;
	private Transform raysFX2;
	private Transform raysFX3;
	
	private Transform btnGlow1;
	private Transform btnGlow2;
	
	private Transform textLine;
	
	/// <summary>
	/// Rebuilt at the start of each Update; buttons() tests only the x and y of its origin against
	/// the back button.
	/// </summary>
	private Ray ray1;
	/// <summary>
	/// click marks a press that began on the button; once btnPressed is set, all later button input
	/// is blocked while the exit coroutine waits.
	/// </summary>
	private bool click = false;
	private bool btnPressed = false;
	/// <summary>
	/// Seconds since endLevel, counted only while stopAnim is false; both the setup and the
	/// counting phases are timed from it.
	/// </summary>
	private float timeStartAnim = 0;
	
	/// <summary>
	/// Set only by stopAnimStats; once it is true, windowAnim does nothing more.
	/// </summary>
	private bool stopAnim = false;
	/// <summary>
	/// Both branches of additionalPoints share this flag, so at most one of the two bonus
	/// animations is ever played.
	/// </summary>
	private bool brightAnimOnce = true;
	
	/// <summary>
	/// Time since the last counter step. At most one step happens per 0.05 s tick, however many
	/// frames have passed.
	/// </summary>
	private float timeDecayNum = 0;
	/// <summary>
	/// Running displayed values per row: 0 is cell points, 2 to 5 are the four bomb rows and 6 is
	/// time.
	/// </summary>
	private int[] numbers = {0, 0, 0, 0, 0, 0, 0};
	/// <summary>
	/// Per-row finished flags, where 1 means the final value is shown. A finished row stops
	/// stepping. stopAnimStats sets all of them to 1.
	/// </summary>
	private int[] allCounts = {0, 0, 0, 0, 0, 0, 0};
	
	/// <summary>
	/// 0 before counting, 1 once the counting sound has been requested, 2 once the end sound has
	/// been requested, so each sound plays only once.
	/// </summary>
	private int soundCountOnce = 0;
	/// <summary>
	/// Limits the hover sound to once per entry: set when the pointer enters the button and reset
	/// when it leaves.
	/// </summary>
	private int soundOnce = 0;
	
	/// <summary>
	/// Purchase hint stage: 0 means none, 1 means enoughPoints found an item, 2 means counting has
	/// finished, and 3 means Update has shown the hint. Any value above 0 makes the exit load the
	/// house scene.
	/// </summary>
	private int newBuy = 0;
	/// <summary>
	/// Seconds since endLevel, counted by Update even after stopAnim is set; stopAnimStats uses it
	/// to wait until the setup has run.
	/// </summary>
	private float endDelay = 0;
	
	private static double PointsStat(int index) {
		return System.Convert.ToDouble(match3.pointsStatistics[index]);
	}
	private static double BuyElement(int index) {
		return System.Convert.ToDouble(menu_element_globals.buyElements[index]);
	}
	/// <summary>
	/// Each PlayerOptions entry is itself a list, and the option value sits at position 1.
	/// </summary>
	private static double PlayerOption(int index) {
		return System.Convert.ToDouble(((IList)saveGame.PlayerOptions[index])[1]);
	}
	/// <summary>
	/// Finds every child by its path and hides the effects and overlay pieces.
	/// </summary>
	public void Start () {
		
		backBtn = transform.Find("back");
		nextBtn = transform.Find("next");
		
		brightElem = transform.Find("window_up");
		crystalElem = transform.Find("window_up2");
		
		countB1 = transform.Find("text/countB1");
		countB2 = transform.Find("text/countB2");
		countB3 = transform.Find("text/countB3");
		countB4 = transform.Find("text/countB4");
		countC = transform.Find("text/countC");
		countBomb1 = transform.Find("text/countBomb1");
		countBomb2 = transform.Find("text/countBomb2");
		countBomb3 = transform.Find("text/countBomb3");
		countBomb4 = transform.Find("text/countBomb4");
		countCell = transform.Find("text/countCell");
		countTotal = transform.Find("countTotal");
		countTime = transform.Find("text/countTime");
		countCprice = transform.Find("text/countC_price");
		
		countB1_shad = transform.Find("text/countB1_shad");
		countB2_shad = transform.Find("text/countB2_shad");
		countB3_shad = transform.Find("text/countB3_shad");
		countB4_shad = transform.Find("text/countB4_shad");
		countC_shad = transform.Find("text/countC_shad");
		countBomb1_shad = transform.Find("text/countBomb1_shad");
		countBomb2_shad = transform.Find("text/countBomb2_shad");
		countBomb3_shad = transform.Find("text/countBomb3_shad");
		countBomb4_shad = transform.Find("text/countBomb4_shad");
		countCell_shad = transform.Find("text/countCell_shad");
		countTotal_shad = transform.Find("countTotal_shad");
		countTime_shad = transform.Find("text/countTime_shad");
		countCprice_shad = transform.Find("text/countC_price_shad");
		
		countFX1 = transform.Find("p_count");
		countFX2 = transform.Find("p_count/p_glow");
		
		raysFX1 = transform.Find("p_rays");
		raysFX2 = transform.Find("p_rays/p_details");
		raysFX3 = transform.Find("p_rays/p_stars");
		
		btnGlow1 = transform.Find("p_Btn_glow");
		btnGlow2 = transform.Find("p_Btn_glow/p_points");
		
		textLine = transform.Find("text_line");

		// Emission stays off until the setup turns on the rays and the counting turns on the count
		// glow.
		countFX1.particleSystem.enableEmission = false;
		countFX2.particleSystem.enableEmission = false;
		raysFX1.particleSystem.enableEmission = false;
		raysFX2.particleSystem.enableEmission = false;
		raysFX3.particleSystem.enableEmission = false;
		btnGlow1.particleSystem.enableEmission = false;
		btnGlow2.particleSystem.enableEmission = false;
		
		// Stays hidden until newBuy reaches 2 in Update.
		textLine.renderer.enabled = false;

		// brightElem is shown by the setup in MoveCountMode or by additionalPoints; crystalElem is
		// shown only by additionalPoints.
		brightElem.renderer.enabled = false;
		crystalElem.renderer.enabled = false;
	}
	/// <summary>
	/// Called once per frame from Update. It waits startDelay seconds after the level ends, fills
	/// in the counters, then counts each category up toward its final value.
	/// </summary>
	public void windowAnim() {
		
		if(match3.endLevel == true && !stopAnim) {
			
			// 7 s in addMode and 4 s otherwise, measured from the first frame on which endLevel is
			// true.
			int startDelay;
			
			if(match3.addMode == true) startDelay = 7;
			else startDelay = 4;
			
			timeStartAnim += Time.deltaTime;
			// This setup runs on every frame inside a 0.3 second window, not just once, and on a
			// long frame that passes over it. The animation and the text are simply set again each
			// time, and enoughPoints does nothing once newBuy is set.
			if(timeStartAnim > startDelay && timeStartAnim - Time.deltaTime < startDelay + 0.3f) {
				gameObject.animation.Play("wStats_1");
				raysFX1.particleSystem.enableEmission = true;
				raysFX2.particleSystem.enableEmission = true;
				raysFX3.particleSystem.enableEmission = true;
				
				enoughPoints();
				
				// The count labels show raw amounts with an x prefix, and the point values are
				// built later during counting. In MoveCountMode the C row instead shows
				// BrightGemsCount, moved left beside a fixed price of 100.
				if(match3.MoveCountMode == true) {
					brightElem.renderer.enabled = true;
					Vector3 countCPos = countC.transform.localPosition;
					countCPos.x = -17;
					countC.transform.localPosition = countCPos;
					Vector3 countCShadPos = countC_shad.transform.localPosition;
					countCShadPos.x = -17;
					countC_shad.transform.localPosition = countCShadPos;
					countCprice.GetComponent<TextMesh>().text = "100";
					countCprice_shad.GetComponent<TextMesh>().text = "100";
					countC.GetComponent<TextMesh>().text = "x"+match3.BrightGemsCount;
					countC_shad.GetComponent<TextMesh>().text = "x"+match3.BrightGemsCount;
				}
				else {
					countC.GetComponent<TextMesh>().text = "x"+PointsStat(0);
					countC_shad.GetComponent<TextMesh>().text = "x"+PointsStat(0);
				}
				countB1.GetComponent<TextMesh>().text = "x"+PointsStat(2);
				countB2.GetComponent<TextMesh>().text = "x"+PointsStat(3);
				countB3.GetComponent<TextMesh>().text = "x"+PointsStat(4);
				countB4.GetComponent<TextMesh>().text = "x"+PointsStat(5);
				
				countB1_shad.GetComponent<TextMesh>().text = "x"+PointsStat(2);
				countB2_shad.GetComponent<TextMesh>().text = "x"+PointsStat(3);
				countB3_shad.GetComponent<TextMesh>().text = "x"+PointsStat(4);
				countB4_shad.GetComponent<TextMesh>().text = "x"+PointsStat(5);
			}
			else if(timeStartAnim > startDelay + 0.7f) {
				
				// Counting starts 0.7 s after the delay. Between 0.3 and 0.7 s past the delay,
				// neither branch runs.
				if(soundCountOnce == 0) {
					music_sounds_match3.numSoundM3t = 3;//sound count x*25
					soundCountOnce = 1;
				}
				
				// Each tick adds a fixed step to every unfinished row: 39 for cells, then 4, 5, 3
				// and 3 for the bombs, and 18 for time.
				timeDecayNum += Time.deltaTime;
				if(timeDecayNum > 0.05f) {
					if(allCounts[0] == 0) numbers[0] += 39;
					if(allCounts[2] == 0) numbers[2] += 4;
					if(allCounts[3] == 0) numbers[3] += 5;
					if(allCounts[4] == 0) numbers[4] += 3;
					if(allCounts[5] == 0) numbers[5] += 3;
					if(allCounts[6] == 0) numbers[6] += 18;
					
					timeDecayNum = 0;
				}
				
				// A row shows its running value until that value passes the target minus a margin,
				// then shows the exact target and is marked done. Example with 3 cells outside
				// MoveCountMode: the target is 75 and the limit is 58, so the value goes 0, 39, 78
				// and the text shows 0, 39, then 75. If the value lands exactly on the limit,
				// neither branch runs and the next step carries it past. With 0 cells the limit is
				// -17, so the row finishes at once showing 0.
				if(match3.MoveCountMode == false) {
					if(numbers[0] < 25 * PointsStat(0) - 17) {
						countCell.GetComponent<TextMesh>().text = ""+numbers[0];
						countCell_shad.GetComponent<TextMesh>().text = ""+numbers[0];
						countFX1.particleSystem.enableEmission = true;
						countFX2.particleSystem.enableEmission = true;
					}
					else if(numbers[0] > 25 * PointsStat(0) - 17 && allCounts[0] == 0) {
						countCell.GetComponent<TextMesh>().text = ""+25 * PointsStat(0);
						countCell_shad.GetComponent<TextMesh>().text = ""+25 * PointsStat(0);
						allCounts[0] = 1;
						countFX1.particleSystem.enableEmission = false;
						countFX2.particleSystem.enableEmission = false;
						
						// Only the cell row ends the counting sound.
						if(soundCountOnce == 1) {
							music_sounds_match3.numSoundM3t = 5;//end sound count
							soundCountOnce = 2;
						}
					}
				}
				else {
					// MoveCountMode scores 100 per unit with a margin of 150. With 3 units the
					// target is 300 and the limit is 150; the value steps 0, 39, 78, 117, 156, and
					// 156 passes the limit, so 300 is shown.
					if(numbers[0] < 100 * PointsStat(0) - 150) {
						countCell.GetComponent<TextMesh>().text = ""+numbers[0];
						countCell_shad.GetComponent<TextMesh>().text = ""+numbers[0];
						countFX1.particleSystem.enableEmission = true;
						countFX2.particleSystem.enableEmission = true;
					}
					else if(numbers[0] > 100 * PointsStat(0) - 150 && allCounts[0] == 0) {
						countCell.GetComponent<TextMesh>().text = ""+100 * PointsStat(0);
						countCell_shad.GetComponent<TextMesh>().text = ""+100 * PointsStat(0);
						allCounts[0] = 1;
						countFX1.particleSystem.enableEmission = false;
						countFX2.particleSystem.enableEmission = false;
						
						if(soundCountOnce == 1) {
							music_sounds_match3.numSoundM3t = 5;
							soundCountOnce = 2;
						}
					}
				}
				// The bomb rows use 5, 10, 20 and 30 points per unit. For example, 2 of the first
				// kind give a target of 10 and a limit of 6, so the text shows 0, 4, then 10 once
				// the value reaches 8.
				if(numbers[2] < 5 * PointsStat(2) - 4) {
					countBomb1.GetComponent<TextMesh>().text = ""+numbers[2];
					countBomb1_shad.GetComponent<TextMesh>().text = ""+numbers[2];
				}
				else if(numbers[2] > 5 * PointsStat(2) - 4 && allCounts[2] == 0) {
					countBomb1.GetComponent<TextMesh>().text = ""+5 * PointsStat(2);
					countBomb1_shad.GetComponent<TextMesh>().text = ""+5 * PointsStat(2);
					allCounts[2] = 1;
				}
				if(numbers[3] < 10 * PointsStat(3) - 5) {
					countBomb2.GetComponent<TextMesh>().text = ""+numbers[3];
					countBomb2_shad.GetComponent<TextMesh>().text = ""+numbers[3];
				}
				else if(numbers[3] > 10 * PointsStat(3) - 5 && allCounts[3] == 0) {
					countBomb2.GetComponent<TextMesh>().text = ""+10 * PointsStat(3);
					countBomb2_shad.GetComponent<TextMesh>().text = ""+10 * PointsStat(3);
					allCounts[3] = 1;
				}
				if(numbers[4] < 20 * PointsStat(4) - 3) {
					countBomb3.GetComponent<TextMesh>().text = ""+numbers[4];
					countBomb3_shad.GetComponent<TextMesh>().text = ""+numbers[4];
				}
				else if(numbers[4] > 20 * PointsStat(4) - 3 && allCounts[4] == 0) {
					countBomb3.GetComponent<TextMesh>().text = ""+20 * PointsStat(4);					
					countBomb3_shad.GetComponent<TextMesh>().text = ""+20 * PointsStat(4);
					allCounts[4] = 1;
				}
				if(numbers[5] < 30 * PointsStat(5) - 2) {
					countBomb4.GetComponent<TextMesh>().text = ""+numbers[5];
					countBomb4_shad.GetComponent<TextMesh>().text = ""+numbers[5];
				}
				else if(numbers[5] > 30 * PointsStat(5) - 2 && allCounts[5] == 0) {
					countBomb4.GetComponent<TextMesh>().text = ""+30 * PointsStat(5);
					countBomb4_shad.GetComponent<TextMesh>().text = ""+30 * PointsStat(5);
					allCounts[5] = 1;
				}
				// Time counts up to pointsStatistics[6] with no multiplier. For example, with 50
				// the limit is 30, so the text shows 0, 18, then 50 once the value reaches 36.
				if(numbers[6] < PointsStat(6) - 20) {
					countTime.GetComponent<TextMesh>().text = ""+numbers[6];
					countTime_shad.GetComponent<TextMesh>().text = ""+numbers[6];
				}
				else if(numbers[6] > PointsStat(6) - 20 && allCounts[6] == 0) {
					countTime.GetComponent<TextMesh>().text = ""+PointsStat(6);
					countTime_shad.GetComponent<TextMesh>().text = ""+PointsStat(6);
					allCounts[6] = 1;
				}
	 			// When all six rows are finished, the total switches to match3.pointsCount and a
	 			// pending hint (newBuy 1) moves to 2. additionalPoints then runs on every later
	 			// frame, because stopAnim stays false.
	 			if(allCounts[0] == 1 && allCounts[2] == 1 && allCounts[3] == 1 && allCounts[4] == 1 && allCounts[5] == 1 && allCounts[6] == 1) {
	 				countTotal.GetComponent<TextMesh>().text = ""+match3.pointsCount;
	 				countTotal_shad.GetComponent<TextMesh>().text = ""+match3.pointsCount;
	 				
	 				if(newBuy == 1) newBuy = 2;
	 				
	 				additionalPoints();
	 			}
	 			else if(allCounts[0] == 0 || allCounts[2] == 0 || allCounts[3] == 0 || allCounts[4] == 0 || allCounts[5] == 0 || allCounts[5] == 0 || allCounts[6] == 0) {
	 				countTotal.GetComponent<TextMesh>().text = ""+(numbers[0] + numbers[2] + numbers[3] + numbers[4] + numbers[5] + numbers[6]);
	 				countTotal_shad.GetComponent<TextMesh>().text = ""+(numbers[0] + numbers[2] + numbers[3] + numbers[4] + numbers[5] + numbers[6]);
	 			}
			}
		}
	}
	/// <summary>
	/// Shows one bonus element after counting: the bright element when addModeBright is set,
	/// otherwise the crystal in addMode. It is called each frame after counting and once from
	/// stopAnimStats. Only the first call that finds either mode set does anything.
	/// </summary>
	public void additionalPoints() {
		
		if(brightAnimOnce == true && match3.addModeBright == true) {
			brightElem.renderer.enabled = true;
			brightElem.animation.Play();
			
			brightAnimOnce = false;
		}
		if(brightAnimOnce == true && match3.addMode == true) {
			// The crystal texture is chosen by m3_timeLine.fullFountaun, and both textures are
			// loaded from Resources by path.
			if(m3_timeLine.fullFountaun == true) crystalElem.renderer.material.mainTexture = Resources.Load("match3/textures/crystal_win2") as Texture;
			else crystalElem.renderer.material.mainTexture = Resources.Load("match3/textures/crystal_win") as Texture;
			crystalElem.renderer.enabled = true;
			crystalElem.animation.Play();
			
			brightAnimOnce = false;
		}
	}
	/// <summary>
	/// A click skips the count-up and writes every final value at once. It only works once the
	/// setup has run, 0.3 s after the 4 s (7 s in addMode) start delay, so neither the click that
	/// ends the level nor an early click can skip the setup. It also only works while the window's
	/// y position is below 100.
	/// </summary>
	public void stopAnimStats() {
		if(Input.GetMouseButtonDown(0) && match3.endLevel == true && !stopAnim && endDelay > (match3.addMode ? 7 : 4) + 0.3f) {
			if(transform.position.y < 100) {
				
				// Writes the same final values the counting would reach, with the same per-row
				// multipliers. The count labels filled during setup are left as they are.
				countBomb1.GetComponent<TextMesh>().text = ""+5 * PointsStat(2);
				countBomb2.GetComponent<TextMesh>().text = ""+10 * PointsStat(3);
				countBomb3.GetComponent<TextMesh>().text = ""+20 * PointsStat(4);
				countBomb4.GetComponent<TextMesh>().text = ""+30 * PointsStat(5);
				countTime.GetComponent<TextMesh>().text = ""+PointsStat(6);
				
				countTotal.GetComponent<TextMesh>().text = ""+match3.pointsCount;
				if(match3.MoveCountMode == true) {
					countCell.GetComponent<TextMesh>().text = ""+100 * PointsStat(0);
					countCell_shad.GetComponent<TextMesh>().text = ""+100 * PointsStat(0);
				}
				else {
					countCell.GetComponent<TextMesh>().text = ""+25 * PointsStat(0);
					countCell_shad.GetComponent<TextMesh>().text = ""+25 * PointsStat(0);
				}
				countBomb1_shad.GetComponent<TextMesh>().text = ""+5 * PointsStat(2);
				countBomb2_shad.GetComponent<TextMesh>().text = ""+10 * PointsStat(3);
				countBomb3_shad.GetComponent<TextMesh>().text = ""+20 * PointsStat(4);
				countBomb4_shad.GetComponent<TextMesh>().text = ""+30 * PointsStat(5);
				countTime_shad.GetComponent<TextMesh>().text = ""+PointsStat(6);
				countTotal_shad.GetComponent<TextMesh>().text = ""+match3.pointsCount;
				
				countFX1.particleSystem.enableEmission = false;
				countFX2.particleSystem.enableEmission = false;
				
				// Marking every row done and setting stopAnim ends windowAnim for good, so the
				// newBuy step and additionalPoints are done here instead.
				allCounts = new int[] {1, 1, 1, 1, 1, 1, 1};
				stopAnim = true;
				
				// The end sound is requested only if the counting sound had started. A click
				// between 0.3 and 0.7 s past the delay leaves soundCountOnce at 0, so no sound
				// plays.
				if(soundCountOnce == 1) {
					music_sounds_match3.numSoundM3t = 5;
					soundCountOnce = 2;
				}
				if(newBuy == 1) newBuy = 2;
				additionalPoints();
			}
		}
	}
	/// <summary>
	/// Started as a new coroutine on each frame. It runs at once up to its only yield, so most runs
	/// end immediately, and only a release on the button keeps one alive for 2 s. Hover, press and
	/// release are all tested against a box 100 wide and 50 high, centred on the back button.
	/// </summary>
	public IEnumerator buttons() {
		
		if(!click && !btnPressed) {
			if(ray1.origin.x > backBtn.transform.position.x - 50 && ray1.origin.x < backBtn.transform.position.x + 50 && ray1.origin.y > backBtn.transform.position.y - 25 && ray1.origin.y < backBtn.transform.position.y + 25) {
				backBtn.renderer.material.mainTexture = Resources.Load("windows_options/button_OK_active") as Texture;
				
				if(soundOnce != 1) {
					music_sounds_match3.numSoundM3 = 1;
					soundOnce = 1;
				}
			}
			// A point exactly on the box edge meets neither test, so the texture keeps its last
			// state.
			if(ray1.origin.x < backBtn.transform.position.x - 50 || ray1.origin.x > backBtn.transform.position.x + 50 || ray1.origin.y < backBtn.transform.position.y - 25 || ray1.origin.y > backBtn.transform.position.y + 25) {
				backBtn.renderer.material.mainTexture = Resources.Load("windows_options/button_OK") as Texture;
				
				soundOnce = 0;
			}
			
			// A press outside the box does nothing. A press inside sets click, which stops the
			// hover updates until release.
			if(Input.GetMouseButtonDown(0)) {
				if(ray1.origin.x > backBtn.transform.position.x - 50 && ray1.origin.x < backBtn.transform.position.x + 50 && ray1.origin.y > backBtn.transform.position.y - 25 && ray1.origin.y < backBtn.transform.position.y + 25) {
					backBtn.renderer.material.mainTexture = Resources.Load("windows_options/button_OK_pressed") as Texture;
					
					click = true;
					
					music_sounds_match3.numSoundM3 = 2;
				}
			}
		}
		// A release counts only after a press that began inside. Releasing outside clears click,
		// and the next frame's hover test restores the texture.
		if(Input.GetMouseButtonUp(0) && click && !btnPressed) {
			if(ray1.origin.x > backBtn.transform.position.x - 50 && ray1.origin.x < backBtn.transform.position.x + 50 && ray1.origin.y > backBtn.transform.position.y - 25 && ray1.origin.y < backBtn.transform.position.y + 25) {
				backBtn.renderer.material.mainTexture = Resources.Load("windows_options/button_OK") as Texture;
				
				// btnPressed is set before the wait, so coroutines started on later frames ignore
				// all input while this one sleeps.
				h_darkScreen.sceneExit = true;
				btnPressed = true;
				music_sounds.soundFade = 2;
				
				yield return new WaitForSeconds(2);
				
				h_darkScreen.sceneExit = false;
				
				// The first matching rule picks the scene: survey when option 32 is 0 or less,
				// fountain in addMode while option 18 is under 25, room when newAcheve is set,
				// house location when a purchase hint was found, and the next level otherwise.
				if(PlayerOption(32) <= 0) Application.LoadLevel("survey_scene");
				else if(match3.addMode == true && PlayerOption(18) < 25) Application.LoadLevel("fountain_scene");
				else if(h_menu_shop.newAcheve == true) Application.LoadLevel("room_scene");
				else if(newBuy > 0) Application.LoadLevel("house_loc_scene");
				else Application.LoadLevel("nextLevel_scene");
			}
			else click = false;
		}
	}
	/// <summary>
	/// Sets newBuy to 1 when allPointsCount reaches the threshold of the next item in a fixed
	/// chain. An item counts only when it is unbought and the item before it is bought. The chain
	/// is 2, 11, 1, 6, 12, 10, 0, 7, 13, 5, 8, 4, 9, 3, with thresholds rising from 2000 to 18000.
	/// Example: item 2 is bought, item 11 is not, and there are 4500 points, so the second rule
	/// sets newBuy. The newBuy == 0 test keeps an earlier result.
	/// </summary>
	public void enoughPoints() {
		if(BuyElement(2) == 0 && newBuy == 0 && match3.allPointsCount >= 2000) newBuy = 1;
		else if(BuyElement(11) == 0 && BuyElement(2) > 0 && newBuy == 0 && match3.allPointsCount >= 4000) newBuy = 1;
		else if(BuyElement(1) == 0 && BuyElement(11) > 0 && newBuy == 0 && match3.allPointsCount >= 6000) newBuy = 1;
		else if(BuyElement(6) == 0 && BuyElement(1) > 0 && newBuy == 0 && match3.allPointsCount >= 6000) newBuy = 1;
		else if(BuyElement(12) == 0 && BuyElement(6) > 0 && newBuy == 0 && match3.allPointsCount >= 8000) newBuy = 1;
		else if(BuyElement(10) == 0 && BuyElement(12) > 0 && newBuy == 0 && match3.allPointsCount >= 10000) newBuy = 1;
		else if(BuyElement(0) == 0 && BuyElement(10) > 0 && newBuy == 0 && match3.allPointsCount >= 11000) newBuy = 1;
		else if(BuyElement(7) == 0 && BuyElement(0) > 0 && newBuy == 0 && match3.allPointsCount >= 12000) newBuy = 1;
		else if(BuyElement(13) == 0 && BuyElement(7) > 0 && newBuy == 0 && match3.allPointsCount >= 13000) newBuy = 1;
		else if(BuyElement(5) == 0 && BuyElement(13) > 0 && newBuy == 0 && match3.allPointsCount >= 14000) newBuy = 1;
		else if(BuyElement(8) == 0 && BuyElement(5) > 0 && newBuy == 0 && match3.allPointsCount >= 15000) newBuy = 1;
		else if(BuyElement(4) == 0 && BuyElement(8) > 0 && newBuy == 0 && match3.allPointsCount >= 16000) newBuy = 1;
		else if(BuyElement(9) == 0 && BuyElement(4) > 0 && newBuy == 0 && match3.allPointsCount >= 17000) newBuy = 1;
		else if(BuyElement(3) == 0 && BuyElement(9) > 0 && newBuy == 0 && match3.allPointsCount >= 18000) newBuy = 1;
	}
	/// <summary>
	/// Runs the window on each frame: the button coroutine on a fresh mouse ray, then counting,
	/// then the click skip. Because stopAnimStats runs last, a newBuy of 2 that it sets is shown on
	/// the following frame.
	/// </summary>
	public void Update () {
		ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
		StartCoroutine(buttons());
		
		windowAnim();
		
		if(match3.endLevel == true) endDelay += Time.deltaTime;
		
		// Moving from stage 2 to 3 shows and animates the text line only once.
		if(newBuy == 2) {
			textLine.renderer.enabled = true;
			textLine.animation.Play();
			
			newBuy = 3;
		}
		
		stopAnimStats();
	}
}
