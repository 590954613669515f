/*
 * Runs a timed crystal-collecting bonus round as a state machine held in the static
 * gameModeCrystals: 0 idle, 1 intro, 2 play, 3 end, 4 cool-down. A round starts when the schedule
 * kept by periodMode comes due, or when GMCrystals exceeds 2 while no other mode or window is
 * open. During play, crystalsBorn spawns crystal prefabs whose own script reports each pick
 * through the static pickCrystal and pickCrystalCount, and Update turns these into points. At the
 * end, Update hands the points to h_menu_shop.moneyPlus and saves them through saveGameHere,
 * unless the skip button ended the round, which zeroes them instead.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class gameMode_crystals : MonoBehaviour
{
    /// <summary>
    /// Set by a clicked crystal to its type, 1 to 3; Update adds 30, 40 or 50 points during play
    /// and puts it back to 0.
    /// </summary>
    [NonSerialized]
    public static int pickCrystal;

    /// <summary>
    /// Counts every pick; saveGameHere adds it to the stored total and zeroes it, so picks from a
    /// skipped round stay here until the next save.
    /// </summary>
    [NonSerialized]
    public static int pickCrystalCount;

    [NonSerialized]
    public static int gameModeCrystals;

    /// <summary>
    /// When above 2, Update starts a round and resets it to 0.
    /// </summary>
    [NonSerialized]
    public static int GMCrystals;

    private bool menuC_MoveDown;

    private bool menuC_MoveUp;

    private Transform buttonSkip;

    private Transform textCount;

    private Transform textCount_shad;

    private Transform panel;

    private float timePeriod;

    private float timeMode;

    private int countPoints;

    private bool click;

    private bool skipClick;

    private Ray ray1;

    private GameObject crystal;

    private Transform FXclock1;

    private Transform FXclock2;

    private Transform FXclock3;

    private Transform FXclock4;

    private Transform FXclock5;

    private Transform FXclock6;

    private Transform FXclock7;

    /// <summary>
    /// Keeps clockFX to one start per round; mode 4 sets it back to true.
    /// </summary>
    private bool clockFXcreate = true;

    /// <summary>
    /// Absolute level time at which the next scheduled round is due; it also moves the threshold
    /// for scheduling the round after.
    /// </summary>
    private float periodModeTime;

    private int periodModeCount;

    private bool periodModeLock;

    /// <summary>
    /// Time spent while other modes or windows were active, added to the scheduling threshold so
    /// those stretches do not count.
    /// </summary>
    private float hiddenModeTime;

    /// <summary>
    /// Stays 0 until the intro tutorial has run once; mirrored in saved player option 31.
    /// </summary>
    private int studyOnce;

    private int orderBorn;

    private int sBtnOnce;

    /// <summary>
    /// True from entering play until the first save, so the save runs once although mode 3 calls
    /// saveGameHere every frame.
    /// </summary>
    private bool saveOnce = true;

    /// <summary>
    /// Reset at each spawn, so the sound at 21 seconds plays only once spawning has stopped.
    /// </summary>
    private int sOnce;

    private int soundOnce;

    public virtual void Start()
    {
        buttonSkip = base.transform.Find("panel/skip");
        textCount = base.transform.Find("panel/crystals_count");
        textCount_shad = base.transform.Find("panel/crystals_count_shad");
        panel = base.transform.Find("panel");
        FXclock1 = base.transform.Find("clock_FX");
        FXclock2 = base.transform.Find("clock_FX/details");
        FXclock3 = base.transform.Find("clock_FX/points");
        FXclock4 = base.transform.Find("clock_FX/rings_glow");
        FXclock5 = base.transform.Find("clock_FX/p_rings");
        FXclock6 = base.transform.Find("p_magic_cloud");
        FXclock7 = base.transform.Find("p_magic_cloud/p_dots");
        // Emitters start switched off; clockFX turns them on during the intro.
        destroyFX();
        // Reads element 1 of saved player option 31, so the tutorial is not shown again after a
        // restart.
        studyOnce = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[31], string.Empty, new object[1] { 1 }));
    }

    public virtual IEnumerator clockFX()
    {
        FXclock1.particleSystem.enableEmission = true;
        FXclock2.particleSystem.enableEmission = true;
        FXclock3.particleSystem.enableEmission = true;
        FXclock4.particleSystem.enableEmission = true;
        FXclock5.particleSystem.enableEmission = true;
        FXclock6.particleSystem.enableEmission = true;
        FXclock7.particleSystem.enableEmission = true;
        yield return new WaitForSeconds(0.1f);
        // Only p_rings is switched off again, so it gives a 0.1 second burst while the rest keep
        // emitting until destroyFX.
        FXclock5.particleSystem.enableEmission = false;
    }

    public virtual void destroyFX()
    {
        FXclock1.particleSystem.enableEmission = false;
        FXclock2.particleSystem.enableEmission = false;
        FXclock3.particleSystem.enableEmission = false;
        FXclock4.particleSystem.enableEmission = false;
        FXclock5.particleSystem.enableEmission = false;
        FXclock6.particleSystem.enableEmission = false;
        FXclock7.particleSystem.enableEmission = false;
    }

    public virtual void crystalsBorn()
    {
        // The float Range includes both ends and the cast truncates: 1.0 to 1.99 gives 1, 2.0 to
        // 2.99 gives 2, and only 3.0 to 3.3 gives 3, about 13 percent of draws.
        int crystalIndex = (int)UnityEngine.Random.Range(1f, 3.3f);
        Vector2 position = default(Vector2);
        // Spawns alternate between an upper band and a lower, wider band, so two crystals in a row
        // never share a band.
        if (orderBorn == 0)
        {
            // The int overload of Range excludes its maximum, so x is -210 to 419.
            position.x = UnityEngine.Random.Range(-210, 420);
            position.y = UnityEngine.Random.Range(240, 300);
            orderBorn = 1;
        }
        else if (orderBorn == 1)
        {
            position.x = UnityEngine.Random.Range(-410, 420);
            position.y = UnityEngine.Random.Range(150, 240);
            orderBorn = 0;
        }
        // For example, index 2 loads "house_location/crystal02".
        string path = RuntimeServices.op_Addition("house_location/crystal0", crystalIndex);
        crystal = (GameObject)Resources.Load(path);
        UnityEngine.Object.Instantiate(crystal, new Vector3(position.x, position.y, 200f), Quaternion.Euler(0f, 0f, 0f));
    }

    public virtual void skipButton()
    {
        if (!click)
        {
            // Hit box is 110 by 60 units centred on the button, tested against the world x and y
            // of the mouse ray origin; hover textures change only while the button is not held.
            if (ray1.origin.x > buttonSkip.transform.position.x - 55f && ray1.origin.x < buttonSkip.transform.position.x + 55f && ray1.origin.y > buttonSkip.transform.position.y - 30f && ray1.origin.y < buttonSkip.transform.position.y + 30f)
            {
                buttonSkip.renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/hidden_skip_active");
                // The hover sound plays once per entry into the box; leaving the box re-arms it.
                if (sBtnOnce != 1)
                {
                    music_sounds.numSound = 1;
                    sBtnOnce = 1;
                }
            }
            else if (ray1.origin.x < buttonSkip.transform.position.x - 55f || ray1.origin.x > buttonSkip.transform.position.x + 55f || ray1.origin.y < buttonSkip.transform.position.y - 30f || ray1.origin.y > buttonSkip.transform.position.y + 30f)
            {
                buttonSkip.renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/hidden_skip");
                if (sBtnOnce == 1)
                {
                    sBtnOnce = 0;
                }
            }
        }
        if (Input.GetMouseButtonDown(0) && ray1.origin.x > buttonSkip.transform.position.x - 55f && ray1.origin.x < buttonSkip.transform.position.x + 55f && ray1.origin.y > buttonSkip.transform.position.y - 30f && ray1.origin.y < buttonSkip.transform.position.y + 30f)
        {
            buttonSkip.renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/hidden_skip_pressed");
            click = true;
            music_sounds.numSound = 2;
        }
        // Releasing anywhere ends the hold, but only a release inside the box skips.
        if (Input.GetMouseButtonUp(0))
        {
            click = false;
            if (ray1.origin.x > buttonSkip.transform.position.x - 55f && ray1.origin.x < buttonSkip.transform.position.x + 55f && ray1.origin.y > buttonSkip.transform.position.y - 30f && ray1.origin.y < buttonSkip.transform.position.y + 30f)
            {
                buttonSkip.renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/hidden_skip");
                panel.animation.Play("GUI_crystals_up");
                // Skipping jumps straight to mode 3 with skipClick set and countPoints 0, so mode
                // 3 neither pays nor saves this round.
                gameModeCrystals = 3;
                timePeriod = 0f;
                timeMode = 0f;
                skipClick = true;
                ((TextMesh)textCount.GetComponent(typeof(TextMesh))).text = "000";
                ((TextMesh)textCount_shad.GetComponent(typeof(TextMesh))).text = "000";
                countPoints = 0;
                music_sounds.numSound2 = 201;
            }
        }
    }

    public virtual void periodMode()
    {
        // Time under other modes is added up so the next scheduled round is pushed back by that
        // much.
        if (gameMode_hidden.gameModeHidden > 0 || h_fireworks_window.FWwindow == 2 || h_studying.study == 100 || h_studying.study == 200 || h_studying.study == 300)
        {
            hiddenModeTime += Time.deltaTime;
        }
        // Example: on the first pass, at 30 seconds with no hidden time, periodModeTime becomes 30
        // plus 20 to 69, say 75; the next schedule then waits until 105 seconds and draws from 90
        // to 139.
        if (!(Time.timeSinceLevelLoad <= 30 + periodModeTime + hiddenModeTime) && !periodModeLock)
        {
            periodModeTime = UnityEngine.Random.Range(20 + periodModeCount * 70, 70 + periodModeCount * 70) + Time.timeSinceLevelLoad;
            periodModeCount++;
            periodModeLock = true;
        }
        // The due round starts only when no shop element, hints window, fireworks window or hidden
        // mode is open; until then it keeps waiting while locked.
        if (!(Time.timeSinceLevelLoad <= periodModeTime) && periodModeLock && !menu_element.shopElActive && !h_hints_window.hintsWindow && h_fireworks_window.FWwindow == 0 && gameMode_hidden.gameModeHidden == 0)
        {
            gameModeCrystals = 1;
            periodModeLock = false;
        }
    }

    public virtual void saveGameHere()
    {
        if (!saveOnce)
        {
            return;
        }
        // The running point total is stored in element 1 of player option 7.
        match3.allPointsCount += countPoints;
        RuntimeServices.SetSlice(saveGame.PlayerOptions[7], string.Empty, new object[2] { 1, match3.allPointsCount });
        // Example: a stored 240 plus 12 picks gives 252, which reaches 250 and unlocks achievement
        // 5 if not already set.
        int crystalTotal = RuntimeServices.UnboxInt32(RuntimeServices.InvokeBinaryOperator("op_Addition", pickCrystalCount, RuntimeServices.GetSlice(saveGame.achOptions[14], string.Empty, new object[1] { 1 })));
        if (crystalTotal >= 250 && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(saveGame.achOptions[5], string.Empty, new object[1] { 1 }), 0))
        {
            RuntimeServices.SetSlice(saveGame.achOptions[5], string.Empty, new object[2] { 1, 1 });
            h_menu_shop.newAcheve = true;
        }
        RuntimeServices.SetSlice(saveGame.achOptions[14], string.Empty, new object[2] { 1, crystalTotal });
        pickCrystalCount = 0;
        saveOnce = false;
        saveGame.mustSave = 4;
    }

    public virtual void Update()
    {
        // Intro timeline, driven by timePeriod: panel slides down at 2 seconds, clock effects at
        // 6.8, tutorial and hand-over to play from 7.5.
        if (gameModeCrystals == 1)
        {
            timePeriod += Time.deltaTime;
            // Nothing happens while timePeriod is between 0.35 and 0.5 seconds.
            if (timePeriod <= 0.35f || timePeriod >= 0.5f)
            {
                // These calls repeat on every frame inside the 2 to 2.2 second window.
                if (!(timePeriod <= 2f) && !(timePeriod >= 2.2f))
                {
                    h_wizard.wizardAnims = 9;
                    panel.animation.Play("GUI_crystals_down");
                    h_menu_shop.menuShopLock = true;
                    buttonSkip.renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/hidden_skip_pressed");
                }
                else if (!(timePeriod <= 6.8f) && clockFXcreate)
                {
                    StartCoroutine_Auto(clockFX());
                    clockFXcreate = false;
                }
                else if (!(timePeriod <= 7.5f))
                {
                    // The tutorial is shown only the first time and marked in saved option 31.
                    if (studyOnce == 0)
                    {
                        h_studying.study = 19;
                        studyOnce = 1;
                        RuntimeServices.SetSlice(saveGame.PlayerOptions[31], string.Empty, new object[2] { 1, 1 });
                    }
                    // Play waits until the tutorial has finished, when study is back to 0 or
                    // below.
                    if (h_studying.study <= 0)
                    {
                        gameModeCrystals = 2;
                        timePeriod = 0f;
                        skipClick = false;
                        saveOnce = true;
                    }
                }
            }
        }
        else if (gameModeCrystals == 2)
        {
            timePeriod += Time.deltaTime;
            timeMode += Time.deltaTime;
            // The ray is refreshed each frame for skipButton's hit tests.
            ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
            // One crystal per 0.3 seconds for the first 20 seconds, at most about 66 crystals.
            if (!(timePeriod <= 0.3f) && !(timeMode >= 20f))
            {
                crystalsBorn();
                timePeriod = 0f;
                sOnce = 0;
                if (soundOnce == 0)
                {
                    music_sounds.numSound2 = 200;
                    soundOnce = 1;
                }
            }
            if (!(timeMode <= 21f) && sOnce == 0)
            {
                music_sounds.numSound = 21;
                sOnce = 1;
            }
            // The panel animation is replayed each frame between 23 and 23.4 seconds; after 25.5
            // seconds the round moves to mode 3.
            if (!(timeMode <= 23f) && !(timeMode >= 23.4f))
            {
                panel.animation.Play("GUI_crystals_up");
            }
            else if (!(timeMode <= 25.5f))
            {
                gameModeCrystals = 3;
                timeMode = 0f;
                timePeriod = 0f;
            }
            if (pickCrystal == 1)
            {
                countPoints += 30;
                ((TextMesh)textCount.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(" ", countPoints);
                ((TextMesh)textCount_shad.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(" ", countPoints);
                pickCrystal = 0;
            }
            else if (pickCrystal == 2)
            {
                countPoints += 40;
                ((TextMesh)textCount.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(" ", countPoints);
                ((TextMesh)textCount_shad.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(" ", countPoints);
                pickCrystal = 0;
            }
            else if (pickCrystal == 3)
            {
                countPoints += 50;
                ((TextMesh)textCount.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(" ", countPoints);
                ((TextMesh)textCount_shad.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(" ", countPoints);
                pickCrystal = 0;
            }
            skipButton();
        }
        else if (gameModeCrystals == 3)
        {
            // Mode 3 lasts half a second; its payout and unlock lines run on every frame of it.
            timePeriod += Time.deltaTime;
            if (!(timePeriod <= 0.5f))
            {
                gameModeCrystals = 4;
                timePeriod = 0f;
                destroyFX();
            }
            if (!skipClick)
            {
                // moneyPlus is rewritten each frame with the same value, while saveOnce limits the
                // save to one call.
                h_menu_shop.moneyPlus = countPoints;
                saveGameHere();
            }
            h_menu_shop.menuShopLock = false;
        }
        else if (gameModeCrystals == 4)
        {
            // One second of cool-down, then every per-round field is cleared for the next round.
            timePeriod += Time.deltaTime;
            if (!(timePeriod <= 1f))
            {
                gameModeCrystals = 0;
                timePeriod = 0f;
                clockFXcreate = true;
                countPoints = 0;
                ((TextMesh)textCount.GetComponent(typeof(TextMesh))).text = " ";
                ((TextMesh)textCount_shad.GetComponent(typeof(TextMesh))).text = " ";
                h_wizard.wizardAnims = 1;
                music_sounds.soundFade = 3;
                soundOnce = 0;
            }
        }
        // Starts a round from GMCrystals only after 2 seconds of level time and when no tutorial,
        // hidden mode or window is active.
        if (GMCrystals > 2 && !(Time.timeSinceLevelLoad <= 2f) && gameMode_hidden.gameModeHidden == 0 && h_fireworks_window.FWwindow == 0 && h_studying.study == 0 && !menu_element.shopElActive && !h_hints_window.hintsWindow)
        {
            gameModeCrystals = 1;
            GMCrystals = 0;
        }
    }
}
