/*
 * Runs the match-3 level HUD: the level timer bar, the five-digit score, the box of 16 symbols
 * with its crystal reward, the move-count bar, the freeze bonus and the bright-mode counter. Start
 * finds child transforms by path, parks most of them off screen and reads saved options. Each
 * frame Update works out the effective play time, redraws the bar and score, and shows symbols as
 * match3.allSymbols grows. It then calls study, timerAnim and SecondMode in that order and steps
 * the freeze and bright states. Coordination with other classes goes through their static fields:
 * match3, m3_button_freeze, h_studying and music_sounds_match3.
 */
using System;

[Serializable]
public class m3_timeLine : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Fraction of the level time used, curTime / LevelTime; the bar only moves while this is in
	/// (0, 1].
	/// </summary>
	private float scaleLine;

	/// <summary>
	/// Fraction of the move-bar progress, MoveCountAdd / moveCountNeed.
	/// </summary>
	private float scaleLine2;

	private float alphaRed;

	private float redStartTime;

	private float redTime;

	private UnityEngine.Transform timer;

	private UnityEngine.Transform timeline;

	private UnityEngine.Transform timelineUp;

	private UnityEngine.Transform timelineRed;

	private UnityEngine.Transform timelineBlue;

	private UnityEngine.Transform timelineFreeze;

	private UnityEngine.Transform timelineFreezeUp;

	private UnityEngine.Transform timelineFreezeMain;

	private UnityEngine.Transform textCount;

	private UnityEngine.Transform textCount_shad;

	private UnityEngine.Transform background;

	private UnityEngine.Transform box;

	private UnityEngine.Transform symbol;

	private UnityEngine.Transform element;

	private UnityEngine.Transform line1;

	private UnityEngine.Transform line2;

	private UnityEngine.Transform line3;

	private UnityEngine.Transform line4;

	private UnityEngine.Transform crystal_win;

	/// <summary>
	/// Background number read from saved option 13 and appended to the back_0 texture path.
	/// </summary>
	private int numBack;

	/// <summary>
	/// Number of symbols already handled; Update raises it by at most one per frame until it equals
	/// match3.allSymbols.
	/// </summary>
	private int symbolNum;

	/// <summary>
	/// Starts true so that boxBorn runs only once per level.
	/// </summary>
	private bool boxOnce;

	private UnityEngine.Transform pFreeze1;

	private UnityEngine.Transform pFreeze2;

	private UnityEngine.Transform timerMove;

	private UnityEngine.Transform timelineMove;

	private UnityEngine.Transform timelineUpMove;

	private UnityEngine.Transform MoveText1;

	private UnityEngine.Transform MoveText2;

	private UnityEngine.Transform textBright;

	private UnityEngine.Transform textBrightDark;

	private UnityEngine.Transform brightC;

	private UnityEngine.Transform brightC_line;

	[NonSerialized]
	public static float freezeTime;

	[NonSerialized]
	public static int timeGameMode;

	[NonSerialized]
	public static bool fullFountaun;

	/// <summary>
	/// Last timeGameMode seen, so timerAnim reacts only to a change.
	/// </summary>
	private int timeModeOld;

	/// <summary>
	/// Bright-mode banner stage: 0 not shown, 1 banner shown, 2 counter shown.
	/// </summary>
	private int textBrOnce;

	private float textBrTime;

	/// <summary>
	/// Tutorial stage on level 2: 0 before the first hint, 1 after it, 2 after the second.
	/// </summary>
	private int studyOnce;

	private float studyOnceTime;

	private bool studyReady;

	/// <summary>
	/// Set to 1 once the crystal reward has played, so it plays only once.
	/// </summary>
	private int crystalAnim;

	[NonSerialized]
	public static float delayMovesView;

	/// <summary>
	/// Set after a full move bar is handed out, so it is handed out once until the bar is below the
	/// target again.
	/// </summary>
	private int animOnce;

	private float moveCountAdd;

	private float glossyTime;

	private float curTime;

	/// <summary>
	/// Seconds spent under match3.darkScreenLock; subtracting them pauses the level timer.
	/// </summary>
	private float pauseTime1;

	private int soundTimeOnce;

	private int timeEnd;

	private int bonusFOnce;

	private int bonusFNum;

	/// <summary>
	/// Set to 1 once the blue freeze effects have started for the current freeze.
	/// </summary>
	private int freezeBlue;

	/// <summary>
	/// Seconds since the last freeze bonus was offered; after 120 s another one can be offered.
	/// </summary>
	private float freezeTimeAfter;

	private float timeBrightStart;

	/// <summary>
	/// Time the bright counter has differed from match3.brightCount; the line moves after 0.25 s.
	/// </summary>
	private float timeBrightCheck;

	/// <summary>
	/// brightCount value the counter line last showed.
	/// </summary>
	private int checkBright;

	public m3_timeLine()
	{
		this.boxOnce = true;
	}

	public virtual void Start()
	{
		this.timer = this.transform.Find("timer");
		this.timeline = this.transform.Find("timer/timeLine/timeLine");
		this.timelineUp = this.transform.Find("timer/timeLine");
		this.timelineRed = this.transform.Find("timer/timeLine_back_red");
		this.timelineBlue = this.transform.Find("timer/timeLine_back_freeze");
		this.timelineFreeze = this.transform.Find("timer/timeLine2/timeLine_freeze");
		this.timelineFreezeUp = this.transform.Find("timer/timeLine2/timeLine_freeze_up");
		this.timelineFreezeMain = this.transform.Find("timer/timeLine2");
		this.textCount = this.transform.Find("pointsCount");
		this.textCount_shad = this.transform.Find("pointsCount_shad");
		this.background = this.transform.Find("back/background");
		this.box = this.transform.Find("box_all/box");
		this.element = this.transform.Find("box_all/element");
		this.line1 = this.transform.Find("box_all/line_01/box_line_01");
		this.line2 = this.transform.Find("box_all/line_02/box_line_02");
		this.line3 = this.transform.Find("box_all/line_03/box_line_03");
		this.line4 = this.transform.Find("box_all/line_04/box_line_04");
		this.crystal_win = this.transform.Find("box_all/crystal_win");
		this.pFreeze1 = this.transform.Find("timer/p_freeze");
		this.pFreeze2 = this.transform.Find("timer/p_freeze/p_snow");
		this.timerMove = this.transform.Find("moveCount");
		this.timelineMove = this.transform.Find("moveCount/timeLine");
		this.timelineUpMove = this.transform.Find("moveCount/timeLine_up");
		this.MoveText1 = this.transform.Find("moveCount/text");
		this.MoveText2 = this.transform.Find("moveCount/text_shad");
		this.textBright = this.transform.Find("textBright");
		this.textBrightDark = this.transform.Find("textBright/darkBack");
		this.brightC = this.transform.Find("brightCount");
		this.brightC_line = this.transform.Find("brightCount/line");
		// A y of 999 parks the box, lines, element and crystal off screen until boxBorn or
		// SymbolsBorn moves them back.
		UnityEngine.Vector3 boxPosition = this.box.transform.position;
		boxPosition.y = 999f;
		this.box.transform.position = boxPosition;
		UnityEngine.Vector3 line1Position = this.line1.transform.position;
		line1Position.y = 999f;
		this.line1.transform.position = line1Position;
		UnityEngine.Vector3 line2Position = this.line2.transform.position;
		line2Position.y = 999f;
		this.line2.transform.position = line2Position;
		UnityEngine.Vector3 line3Position = this.line3.transform.position;
		line3Position.y = 999f;
		this.line3.transform.position = line3Position;
		UnityEngine.Vector3 line4Position = this.line4.transform.position;
		line4Position.y = 999f;
		this.line4.transform.position = line4Position;
		UnityEngine.Vector3 elementPosition = this.element.transform.position;
		elementPosition.y = 999f;
		this.element.transform.position = elementPosition;
		UnityEngine.Vector3 crystalPosition = this.crystal_win.transform.position;
		crystalPosition.y = 999f;
		this.crystal_win.transform.position = crystalPosition;
		// Freeze particles stay off until a freeze has run for 1.2 s.
		this.pFreeze1.particleSystem.enableEmission = false;
		this.pFreeze2.particleSystem.enableEmission = false;
		UnityEngine.Vector3 brightPosition = this.brightC.transform.localPosition;
		brightPosition.y = -999f;
		this.brightC.transform.localPosition = brightPosition;
		// Each PlayerOptions row is a {name, value} pair; element 1 is the saved value.
		this.numBack = global::System.Convert.ToInt32(((global::UnityScript.Lang.Array)saveGame.PlayerOptions[13])[1]);
		// With numBack 3, for example, the path is match3/textures/back_03.
		this.background.renderer.material.mainTexture = (UnityEngine.Texture)UnityEngine.Resources.Load(new global::System.Text.StringBuilder().Append("match3/textures/back_0").Append(this.numBack).ToString());
		this.HideSymbols();
		// freezeTime is static, so it would otherwise carry frozen time over from the last level
		// into curTime.
		m3_timeLine.freezeTime = 0f;
		// The crystals held plus the one this level wins; over 25 the fountain is full.
		int crystals = global::System.Convert.ToInt32(((global::UnityScript.Lang.Array)saveGame.PlayerOptions[17])[1]) + 1;
		if (crystals > 25)
		{
			// Swaps in the full-fountain crystal texture and sets the static flag for other code.
			this.crystal_win.renderer.material.mainTexture = (UnityEngine.Texture)UnityEngine.Resources.Load("match3/textures/crystal_win2");
			m3_timeLine.fullFountaun = true;
		}
		else
		{
			m3_timeLine.fullFountaun = false;
		}
		m3_timeLine.timeGameMode = global::System.Convert.ToInt32(((global::UnityScript.Lang.Array)saveGame.PlayerOptions[20])[1]);
		// Seeding timeModeOld with the same saved value keeps timerAnim from animating on the
		// first frame.
		this.timeModeOld = global::System.Convert.ToInt32(((global::UnityScript.Lang.Array)saveGame.PlayerOptions[20])[1]);
		UnityEngine.Vector3 timerPosition = this.timer.transform.localPosition;
		// The timer is hidden by moving it to x 999 when time mode is off or the level counts
		// moves instead.
		if (m3_timeLine.timeGameMode == 0 || match3.MoveCountMode)
		{
			timerPosition.x = 999f;
		}
		else
		{
			timerPosition.x = 350f;
		}
		this.timer.transform.localPosition = timerPosition;
		UnityEngine.Vector3 timerMovePosition = this.timerMove.transform.localPosition;
		// The move counter only appears in move-count mode, at x 335.
		if (match3.MoveCountMode)
		{
			timerMovePosition.x = 335f;
		}
		else
		{
			timerMovePosition.x = 999f;
		}
		this.timerMove.transform.localPosition = timerMovePosition;
	}

	/// <summary>
	/// Hides all 16 box symbols so that SymbolsBorn can reveal them one by one.
	/// </summary>
	public virtual void HideSymbols()
	{
		int index = default(int);
		while (index < 16)
		{
			// Names are padded to two digits: index 0 gives box_symbol_01 and index 15 gives
			// box_symbol_16.
			if (index < 9)
			{
				this.symbol = this.transform.Find(new global::System.Text.StringBuilder().Append("box_all/box_symbol_0").Append(index + 1).ToString());
			}
			else
			{
				this.symbol = this.transform.Find(new global::System.Text.StringBuilder().Append("box_all/box_symbol_").Append(index + 1).ToString());
			}
			this.symbol.renderer.enabled = false;
			index++;
		}
	}

	/// <summary>
	/// Level-2 tutorial, run every frame. studyReady gates it and studyOnceTime times each stage.
	/// </summary>
	public virtual void study()
	{
		if (window_options.optionsHints == 1 && this.studyReady)
		{
			this.studyOnceTime += UnityEngine.Time.deltaTime;
			// Stage 0 fires 1.5 s after boxBorn sets studyReady. It then clears studyReady, so
			// stage 1 waits until Update sees the fourth symbol and sets it again.
			if (global::levels.Level == 2 && this.studyOnce == 0 && !(this.studyOnceTime <= 1.5f))
			{
				h_studying.study = 6;
				match3.darkScreenLock = true;
				this.studyOnce = 1;
				this.studyOnceTime = 0f;
				this.studyReady = false;
			}
			else if (global::levels.Level == 2 && this.studyOnce == 1 && !(this.studyOnceTime <= 0.7f))
			{
				h_studying.study = 4;
				match3.darkScreenLock = true;
				this.studyOnce = 2;
				this.studyOnceTime = 0f;
			}
			// One second into stage 2, the held-back fourth symbol is finally shown. Clearing
			// studyReady ends the tutorial.
			if (this.studyOnce == 2)
			{
				if (!(this.studyOnceTime <= 1f))
				{
					this.SymbolsBorn(4);
					this.studyReady = false;
				}
			}
		}
	}

	/// <summary>
	/// Brings the box back on screen at local (0, 0), puts the element at y 4 and plays the box and
	/// line animations. It shows the level's first gem and starts the tutorial timing.
	/// </summary>
	public virtual void boxBorn()
	{
		UnityEngine.Vector3 boxPosition = this.box.transform.localPosition;
		boxPosition.x = 0f;
		this.box.transform.localPosition = boxPosition;
		boxPosition = this.box.transform.localPosition;
		boxPosition.y = 0f;
		this.box.transform.localPosition = boxPosition;
		UnityEngine.Vector3 elementPosition = this.element.transform.localPosition;
		elementPosition.y = 4f;
		this.element.transform.localPosition = elementPosition;
		this.box.animation.Play();
		this.line1.animation.Play();
		this.line2.animation.Play();
		this.line3.animation.Play();
		this.line4.animation.Play();
		// allGems entries may not be strings, so non-strings are turned into text before building
		// the texture path.
		object gem = global::match3.allGems[global::match3.gemsLevel + 0];
		if (!(gem is string))
		{
			gem = global::System.Convert.ToString(gem);
		}
		this.elementTexture((string)gem);
		// Plays the birth effect at world (33, -16, 300), turned 180 degrees about y and z.
		this.createFX("particles/match3/box_born", 33, -16, 300, 0, 180, 180);
		this.studyReady = true;
		global::music_sounds_match3.numSoundM3a = 27;
		// Sets the match3.hintDelete flag and the box birth sound number.
		global::match3.hintDelete = true;
	}

	/// <summary>
	/// Shows symbol symbolNumber (1 to 16) in add mode. Symbols 4, 8 and 12 change the box element
	/// to the next gem, and the gem offsets depend on M3Chaine. At 16 or more the crystal reward plays,
	/// once per level.
	/// </summary>
	public virtual void SymbolsBorn(int symbolNumber)
	{
		// Symbols above 16 and calls outside add mode show nothing; 16 and up can still trigger
		// the crystal below.
		if (symbolNumber < 17 && match3.addMode)
		{
			// Single digits get a leading zero, as in HideSymbols: 4 gives box_symbol_04.
			if (symbolNumber < 10)
			{
				this.symbol = this.transform.Find(new global::System.Text.StringBuilder().Append("box_all/box_symbol_0").Append(symbolNumber).ToString());
			}
			else
			{
				this.symbol = this.transform.Find(new global::System.Text.StringBuilder().Append("box_all/box_symbol_").Append(symbolNumber).ToString());
			}
			this.symbol.renderer.enabled = true;
			this.symbol.animation.Play();
			// Positions are cut to whole units for createFX, so the effect may sit up to one unit
			// off the symbol.
			this.createFX("particles/match3/box_blue_create", (int)this.symbol.transform.position.x, (int)this.symbol.transform.position.y, 300, 0, 0, 0);
			if (symbolNumber == 4)
			{
				// Without M3Chaine the box gem steps by two gem indexes each time (+2, +4, +5);
				// with it, by one (+1, +2, +3). Symbol 8 with gemsLevel 3, for example, gives
				// allGems[7] or allGems[5].
				if (!match3.M3Chaine)
				{
					object gem = global::match3.allGems[global::match3.gemsLevel + 2];
					if (!(gem is string))
					{
						gem = global::System.Convert.ToString(gem);
					}
					this.elementTexture((string)gem);
				}
				else
				{
					object gem = global::match3.allGems[global::match3.gemsLevel + 1];
					if (!(gem is string))
					{
						gem = global::System.Convert.ToString(gem);
					}
					this.elementTexture((string)gem);
				}
				global::music_sounds_match3.numSoundM3a = 28;
			}
			else if (symbolNumber == 8)
			{
				if (!match3.M3Chaine)
				{
					object gem = global::match3.allGems[global::match3.gemsLevel + 4];
					if (!(gem is string))
					{
						gem = global::System.Convert.ToString(gem);
					}
					this.elementTexture((string)gem);
				}
				else
				{
					object gem = global::match3.allGems[global::match3.gemsLevel + 2];
					if (!(gem is string))
					{
						gem = global::System.Convert.ToString(gem);
					}
					this.elementTexture((string)gem);
				}
				global::music_sounds_match3.numSoundM3a = 28;
			}
			else if (symbolNumber == 12)
			{
				if (!match3.M3Chaine)
				{
					object gem = global::match3.allGems[global::match3.gemsLevel + 5];
					if (!(gem is string))
					{
						gem = global::System.Convert.ToString(gem);
					}
					this.elementTexture((string)gem);
				}
				else
				{
					object gem = global::match3.allGems[global::match3.gemsLevel + 3];
					if (!(gem is string))
					{
						gem = global::System.Convert.ToString(gem);
					}
					this.elementTexture((string)gem);
				}
				global::music_sounds_match3.numSoundM3a = 28;
			}
			// Set for every symbol shown, besides the extra sound number for symbols 4, 8 and 12.
			global::music_sounds_match3.numSoundM3aa = 29;
		}
		if (symbolNumber >= 16 && match3.addMode && this.crystalAnim == 0)
		{
			// The crystal is brought back from its parked y of 999 and set to z 50 in world space
			// before its animation plays.
			UnityEngine.Vector3 crystalLocal = this.crystal_win.transform.localPosition;
			crystalLocal.y = 0f;
			this.crystal_win.transform.localPosition = crystalLocal;
			UnityEngine.Vector3 crystalPosition = this.crystal_win.transform.position;
			crystalPosition.z = 50f;
			this.crystal_win.transform.position = crystalPosition;
			this.crystal_win.animation.Play();
			this.createFX("particles/match3/crystal_win_shine", (int)this.crystal_win.transform.position.x, (int)this.crystal_win.transform.position.y, 80, 0, 0, 0);
			global::music_sounds_match3.numSoundM3 = 46;
			this.crystalAnim = 1;
		}
	}

	/// <summary>
	/// Loads a prefab from Resources by path and spawns it at world (x, y, z) with Euler angles in
	/// degrees. The new object is not parented or tracked, so it must remove itself.
	/// </summary>
	public virtual void createFX(string path, int x, int y, int z, int Rx, int Ry, int Rz)
	{
		UnityEngine.GameObject original = (UnityEngine.GameObject)UnityEngine.Resources.Load(path);
		UnityEngine.Object.Instantiate(original, new UnityEngine.Vector3(x, y, z), UnityEngine.Quaternion.Euler(Rx, Ry, Rz));
	}

	/// <summary>
	/// Plays the change effect at the element's spot, then loads match3/textures/&lt;gemName&gt; as
	/// its texture.
	/// </summary>
	public virtual void elementTexture(string gemName)
	{
		this.createFX("particles/match3/box_element_change", (int)this.element.transform.position.x, (int)this.element.transform.position.y, 300, 270, 0, 0);
		string texturePath = new global::System.Text.StringBuilder().Append("match3/textures/").Append(gemName).ToString();
		this.element.renderer.material.mainTexture = (UnityEngine.Texture)UnityEngine.Resources.Load(texturePath);
	}

	public virtual void timerAnim()
	{
		// Runs only when timeGameMode differs from the last value seen. Any value other than 0 or
		// 1 still updates timeModeOld, but no animation plays.
		if (!match3.MoveCountMode && m3_timeLine.timeGameMode != this.timeModeOld)
		{
			if (m3_timeLine.timeGameMode == 0)
			{
				this.timer.animation.Play("timer_out");
			}
			else
			{
				if (m3_timeLine.timeGameMode == 1)
				{
					this.timer.animation.Play("timer_in");
				}
			}
			this.timeModeOld = m3_timeLine.timeGameMode;
		}
	}

	/// <summary>
	/// Move-count mode: shows match3.MoveCount and fills a bar toward m3_menu.moveCountNeed. A full
	/// bar grants one extra move.
	/// </summary>
	public virtual void SecondMode()
	{
		if (match3.MoveCountMode)
		{
			m3_timeLine.delayMovesView += UnityEngine.Time.deltaTime;
			if (!(m3_timeLine.delayMovesView <= 1.2f))
			{
				((global::UnityEngine.TextMesh)this.MoveText1.GetComponent(typeof(global::UnityEngine.TextMesh))).text = new global::System.Text.StringBuilder().Append(string.Empty).Append(match3.MoveCount).ToString();
				((global::UnityEngine.TextMesh)this.MoveText2.GetComponent(typeof(global::UnityEngine.TextMesh))).text = new global::System.Text.StringBuilder().Append(string.Empty).Append(match3.MoveCount).ToString();
				// The bar does not move while the timerMoveUp animation plays, so the fill
				// animation is not cut short.
				if (match3.MoveCountAdd < m3_menu.moveCountNeed && !this.timelineUpMove.animation.IsPlaying("timerMoveUp"))
				{
					this.moveCountAdd = match3.MoveCountAdd;
					this.scaleLine2 = this.moveCountAdd / m3_menu.moveCountNeed;
					// Example: 3 of 6 gives scaleLine2 0.5, bar y -113 + 66 = -47, texture offset
					// -0.5 and top marker y -50 + 54 = 4.
					float lineY = -113 + 132 * this.scaleLine2;
					UnityEngine.Vector3 linePosition = this.timelineMove.transform.localPosition;
					linePosition.y = lineY;
					this.timelineMove.transform.localPosition = linePosition;
					this.timelineMove.renderer.material.mainTextureOffset = new UnityEngine.Vector2(0f, this.scaleLine2 - 1f);
					float lineUpY = -50 + 108 * this.scaleLine2;
					UnityEngine.Vector3 lineUpPosition = this.timelineUpMove.transform.localPosition;
					lineUpPosition.y = lineUpY;
					this.timelineUpMove.transform.localPosition = lineUpPosition;
					this.animOnce = 0;
				}
				else if (match3.MoveCountAdd >= m3_menu.moveCountNeed && this.animOnce == 0)
				{
					this.timelineMove.animation.Play();
					this.timelineUpMove.animation.Play();
					this.animOnce = 1;
					match3.MoveCountAdd = 0;
					match3.MoveCount++;
					this.createFX("particles/match3/p_countMoves", 430, 140, 300, 0, 0, 0);
					global::music_sounds_match3.numSoundM3 = 63;
				}
			}
		}
	}

	public virtual void Update()
	{
		// Time under the dark-screen lock is summed so the timer stops while it is on.
		if (match3.darkScreenLock)
		{
			this.pauseTime1 += UnityEngine.Time.deltaTime;
		}
		// While frozen, freezeTime grows by the same deltaTime as timeSinceLevelLoad, so curTime
		// holds still. Example: 50 s loaded, 5 paused, 5 frozen gives 40.
		this.curTime = UnityEngine.Time.timeSinceLevelLoad - this.pauseTime1 - m3_timeLine.freezeTime;
		if (!match3.endLevel)
		{
			// Example: curTime 40 with LevelTime 80 gives 0.5, texture offset -0.5 and bar y -220.
			this.scaleLine = this.curTime / global::levels.LevelTime;
			// Outside (0, 1] the bar keeps its last position, so it stops at the end once time
			// runs out.
			if (!(this.scaleLine > 1f) && !(this.scaleLine <= 0f))
			{
				this.timeline.renderer.material.mainTextureOffset = new UnityEngine.Vector2(0f, -this.scaleLine);
				float lineY = -440 * this.scaleLine;
				UnityEngine.Vector3 lineUpPosition = this.timelineUp.transform.localPosition;
				lineUpPosition.y = lineY;
				this.timelineUp.transform.localPosition = lineUpPosition;
				this.timelineFreeze.renderer.material.mainTextureOffset = new UnityEngine.Vector2(0f, -this.scaleLine);
				float freezeLineY = -440 * this.scaleLine;
				UnityEngine.Vector3 freezePosition = this.timelineFreezeMain.transform.localPosition;
				freezePosition.y = freezeLineY;
				this.timelineFreezeMain.transform.localPosition = freezePosition;
			}
			// Past 82% of the level time the red warning plays once, and only in timed mode.
			if (!(this.scaleLine <= 0.82f) && this.soundTimeOnce == 0 && !match3.MoveCountMode)
			{
				global::music_sounds_match3.numSoundM3t = 1;
				this.timelineRed.animation.Play();
				this.soundTimeOnce = 1;
			}
		}
		// Pads the score to five digits: 42 gives 00042. Negative scores and scores of 100000 or
		// more match no branch and leave text null.
		int points = match3.pointsCount;
		string text = null;
		if (points == 0)
		{
			text = "00000";
		}
		else if (points < 10 && points > 0)
		{
			text = new global::System.Text.StringBuilder().Append("0000").Append(points).ToString();
		}
		else if (points < 100 && points > 0)
		{
			text = new global::System.Text.StringBuilder().Append("000").Append(points).ToString();
		}
		else if (points >= 100 && points < 1000)
		{
			text = new global::System.Text.StringBuilder().Append("00").Append(points).ToString();
		}
		else if (points >= 1000 && points < 10000)
		{
			text = new global::System.Text.StringBuilder().Append("0").Append(points).ToString();
		}
		else if (points >= 10000 && points < 100000)
		{
			text = new global::System.Text.StringBuilder().Append(string.Empty).Append(points).ToString();
		}
		((global::UnityEngine.TextMesh)this.textCount.GetComponent(typeof(global::UnityEngine.TextMesh))).text = text;
		((global::UnityEngine.TextMesh)this.textCount_shad.GetComponent(typeof(global::UnityEngine.TextMesh))).text = text;
		// Only one new symbol is handled per frame. A jump of three in allSymbols is shown over
		// three frames.
		if (match3.allSymbols != this.symbolNum && match3.allSymbols > 0)
		{
			this.symbolNum++;
			// On level 2 with hints on the fourth symbol is held back for the tutorial; study() shows
			// it later through SymbolsBorn(4).
			if (global::levels.Level == 2 && this.symbolNum == 4 && window_options.optionsHints == 1)
			{
				this.studyReady = true;
			}
			else
			{
				this.SymbolsBorn(this.symbolNum);
			}
		}
		// The box appears the first time allSymbols is 0, but not in move mode or bright mode.
		if (match3.allSymbols == 0 && this.boxOnce && !match3.MoveCountMode && !match3.addModeBright)
		{
			this.boxBorn();
			this.boxOnce = false;
		}
		// study runs after the symbol step, so studyReady set for symbol 4 is seen in the same
		// frame.
		this.study();
		this.timerAnim();
		this.SecondMode();
		this.freezeTimeAfter += UnityEngine.Time.deltaTime;
		// Freeze bonus states in m3_button_freeze.bonusFreeze: 0 idle, 2 offered (set here), 1
		// taken (set elsewhere), 3 running.
		if (match3.bonusFreezeCount >= m3_menu.bonusFNeed && this.bonusFOnce == 0 && m3_button_freeze.bonusFreeze == 0)
		{
			m3_button_freeze.bonusFreeze = 2;
			this.bonusFOnce = 1;
			this.freezeTimeAfter = 0f;
		}
		// Two minutes after the last offer or freeze start, bonusFOnce clears so the bonus can be
		// offered again.
		if (!(this.freezeTimeAfter <= 120f))
		{
			this.bonusFOnce = 0;
			this.freezeTimeAfter = 0f;
		}
		// Taking the bonus resets the freeze counter and opens freeze number bonusFNum.
		if (m3_button_freeze.bonusFreeze == 1)
		{
			m3_button_freeze.bonusFreeze = 3;
			match3.bonusFreezeCount = 0;
			this.bonusFNum++;
			this.freezeBlue = 0;
			this.freezeTimeAfter = 0f;
		}
		else if (m3_button_freeze.bonusFreeze == 3)
		{
			m3_timeLine.freezeTime += UnityEngine.Time.deltaTime;
			// Each freeze adds 30 s to the total freeze budget. For the second freeze, starting at
			// freezeTime 30, the blue effects start at 31.2 and end at 60.
			if (this.freezeBlue == 0 && !(m3_timeLine.freezeTime <= 1.2f + (this.bonusFNum - 1) * 30))
			{
				this.pFreeze1.particleSystem.enableEmission = true;
				this.pFreeze2.particleSystem.enableEmission = true;
				this.timelineBlue.animation.Play("timeLineFreeze1");
				this.timelineFreeze.animation.Play("timeLineFreeze1");
				this.timelineFreezeUp.animation.Play("timeLineFreeze1");
				global::music_sounds_match3.numSoundM3bb = 52;
				this.freezeBlue = 1;
			}
			// Once the budget is used up, the effects stop and the state returns to idle.
			// freezeTime is kept, so the timer goes on from where it stopped.
			if (!(m3_timeLine.freezeTime < this.bonusFNum * 30))
			{
				this.pFreeze1.particleSystem.enableEmission = false;
				this.pFreeze2.particleSystem.enableEmission = false;
				this.timelineBlue.animation.Play("timeLineFreeze2");
				this.timelineFreeze.animation.Play("timeLineFreeze2");
				this.timelineFreezeUp.animation.Play("timeLineFreeze2");
				m3_button_freeze.bonusFreeze = 0;
				global::music_sounds_match3.numSoundM3b = 53;
			}
		}
		// The shared countdown is lowered here each frame until it reaches zero or below.
		if (!(h_fireworks_window.BrightHouseFXtime <= 0f))
		{
			h_fireworks_window.BrightHouseFXtime -= UnityEngine.Time.deltaTime;
		}
		if (match3.addModeBright)
		{
			// Bright mode first shows the banner at world y 0 with its effect, once.
			if (this.textBrOnce == 0)
			{
				UnityEngine.Vector3 position = this.textBright.transform.position;
				position.y = 0f;
				this.textBright.transform.position = position;
				this.textBright.animation.Play();
				this.textBrightDark.animation.Play();
				this.textBrOnce = 1;
				this.createFX("particles/match3/text_bright", 50, 0, 150, 0, 0, 0);
				global::music_sounds_match3.numSoundM3 = 70;
			}
			this.timeBrightStart += UnityEngine.Time.deltaTime;
			// Two seconds later, and only without the dark-screen lock, the bright counter moves
			// from y -999 to -330.
			if (!(this.timeBrightStart <= 2f) && this.textBrOnce == 1 && !match3.darkScreenLock)
			{
				this.brightC.animation.Play();
				UnityEngine.Vector3 countPosition = this.brightC.transform.localPosition;
				countPosition.y = -330f;
				this.brightC.transform.localPosition = countPosition;
				this.textBrOnce = 2;
				global::music_sounds_match3.numSoundM3b2 = 72;
			}
			// Whenever brightCount changes, the line updates 0.25 s later, which waits out rapid
			// changes.
			if (this.checkBright != match3.brightCount)
			{
				this.timeBrightCheck += UnityEngine.Time.deltaTime;
				if (!(this.timeBrightCheck <= 0.25f))
				{
					// Example: brightCount 5 gives texture offset -0.5 and line x -29 - 120.5 =
					// -149.5.
					this.brightC_line.renderer.material.mainTextureOffset = new UnityEngine.Vector2(-match3.brightCount * 0.1f, 0f);
					float lineX = -29f - 241 * match3.brightCount * 0.1f;
					UnityEngine.Vector3 linePosition = this.brightC_line.transform.localPosition;
					linePosition.x = lineX;
					this.brightC_line.transform.localPosition = linePosition;
					this.timeBrightCheck = 0f;
					this.checkBright = match3.brightCount;
					global::music_sounds_match3.numSoundM3 = 63;
					// When the count drops to 0, an extra effect plays at the counter and another
					// sound number is set.
					if (this.checkBright == 0)
					{
						this.createFX("particles/match3/p_brightCount_line", 340, -330, 350, 90, 0, 0);
						global::music_sounds_match3.numSoundM3b2 = 71;
					}
				}
			}
		}
	}
}
