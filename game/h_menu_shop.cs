/*
 * Drives a shop menu panel. Start reads the player's points, the parts bought for the current
 * house, and some achievement and tutorial values from saveGame. Each frame, Update then slides
 * the panel, refreshes the points counter, grants two achievements, toggles particle effects and
 * tints the buttons. Other scripts drive it through its public static flags. menuMoveDown and
 * menuMoveUp are one-shot requests that Update plays and clears, moneyPlus makes pointsText flash
 * a bonus before resetting it, and menuShopLock fades the buttons darker or back. Update runs
 * pointsText before the 75000-point check so pCount is current, and it calls lockedBtn and study
 * last.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class h_menu_shop : MonoBehaviour
{
    /// <summary>
    /// One-shot request from other scripts: the next Update plays the slide-down animations and
    /// sound, then clears it.
    /// </summary>
    [NonSerialized]
    public static bool menuMoveDown;

    /// <summary>
    /// One-shot request: the next Update plays the slide-up animations and sound, then clears it.
    /// </summary>
    [NonSerialized]
    public static bool menuMoveUp;

    /// <summary>
    /// While true, lockedBtn fades the buttons toward the darker tint; once false, it fades them
    /// back.
    /// </summary>
    [NonSerialized]
    public static bool menuShopLock;

    [NonSerialized]
    public static bool newAcheve;

    /// <summary>
    /// Bonus amount to flash as "+ N"; pointsText resets it to 0 about half a second after it
    /// becomes positive.
    /// </summary>
    [NonSerialized]
    public static int moneyPlus;

    /// <summary>
    /// While true, Update turns on the arrow particles; Start clears it on every scene start.
    /// </summary>
    [NonSerialized]
    public static bool newBuying;

    private Transform buttonReturn;

    private Transform buttonDown;

    private Transform buttonFireworks;

    private Transform buttonHelp;

    private Transform buttonMenu;

    private Transform buttonPointerL;

    private Transform buttonPointerR;

    private Transform buttonStart;

    private Transform pCountText;

    private Transform pCountText2;

    private Transform pCText_plus;

    private Transform fwBtnFX1;

    private Transform fwBtnFX2;

    private Transform arrowBtnFX1;

    private Transform arrowBtnFX2;

    /// <summary>
    /// True while the crystal-mode slide animations are still allowed to fire once; Update flips it
    /// so each transition plays only a single time.
    /// </summary>
    private bool animOnce;

    private int pCount;

    /// <summary>
    /// True until the 75000-point achievement is recorded; guards Update from granting it again.
    /// </summary>
    private bool pCountNon;

    /// <summary>
    /// True until the house-complete achievement is recorded; same role as pCountNon for that
    /// achievement.
    /// </summary>
    private bool achHouseNon;

    /// <summary>
    /// Tracks which achievements have fired this scene: 0 none, 10 points first, 1 house first, 11
    /// points after house, 2 house after points.
    /// </summary>
    private int speakOnce;

    private bool checkAcheve;

    /// <summary>
    /// Lets pointsText write the counter; cleared while the "+ N" bonus is on screen.
    /// </summary>
    private bool changeTextCount;

    private float changeTime;

    private int studyCount;

    private int newCrystals;

    private int soundOnce;

    private int studyOnce;

    /// <summary>
    /// Time fed to animBlocked; reset whenever the fade changes direction.
    /// </summary>
    private float blockedTime;

    /// <summary>
    /// Fade direction last started: 0 none yet, 1 darkening, 2 restoring.
    /// </summary>
    private int timeOnce;

    /// <summary>
    /// Current button tint. It starts as a zero vector, so with the lock off the first frames fade
    /// the buttons up to full colour.
    /// </summary>
    private Vector4 darkLockedBtn;

    public h_menu_shop()
    {
        animOnce = true;
        pCountNon = true;
        achHouseNon = true;
        checkAcheve = true;
        changeTextCount = true;
    }

    static h_menu_shop()
    {
    }

    public virtual void Start()
    {
        buttonReturn = transform.Find("button_up");
        buttonDown = transform.Find("button_down");
        buttonFireworks = transform.Find("button_fireworks");
        buttonHelp = transform.Find("button_help");
        buttonMenu = transform.Find("button_menu");
        buttonPointerL = transform.Find("button_pointerL");
        buttonPointerR = transform.Find("button_pointerR");
        buttonStart = transform.Find("button_start");
        pCountText = transform.Find("pointsCount");
        pCountText2 = transform.Find("pointsCount_shadow");
        pCText_plus = transform.Find("pC_plus");
        fwBtnFX1 = transform.Find("p_fw");
        fwBtnFX2 = transform.Find("p_fw/p_rings");
        arrowBtnFX1 = transform.Find("p_newBuying");
        arrowBtnFX2 = transform.Find("p_newBuying/p_arrow");
        // Moves the bonus label to local y -555 at start; the text_plus animation in pointsText is
        // what plays it later.
        Vector3 plusPosition = pCText_plus.transform.localPosition;
        pCText_plus.transform.localPosition = new Vector3(plusPosition.x, -555f, plusPosition.z);
        // Slot 1 of each saved row is the value read throughout this class.
        match3.allPointsCount = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[7], "", new object[1]
        {
            1
        }));
        // Shows the parts bought for the current house: each shop row keeps them at slot
        // currentHouse + 1.
        for (int i = 0; i < 14; i++)
        {
            menu_element_globals.buyElements[i] = RuntimeServices.GetSlice(saveGame.shopOptions[i], "", new object[] { EnterYourName.currentHouse + 1 });
        }
        // An achievement slot above 0 means it is already recorded, so the matching guard flag
        // starts false and Update won't grant it twice.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetSlice(saveGame.achOptions[9], "", new object[1]
        {
            1
        }), 0)))
        {
            pCountNon = false;
        }
        else
        {
            pCountNon = true;
        }
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetSlice(saveGame.achOptions[7], "", new object[1]
        {
            1
        }), 0)))
        {
            achHouseNon = false;
        }
        else
        {
            achHouseNon = true;
        }
        newCrystals = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[17], "", new object[1]
        {
            1
        }));
        // studyCount is read only here; saveStudy writes the saved slot but doesn't refresh this
        // field.
        studyCount = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[25], "", new object[1]
        {
            1
        }));
        newBuying = false;
        // Arrow particles start off because newBuying was just cleared.
        arrowBtnFX1.particleSystem.enableEmission = false;
        arrowBtnFX2.particleSystem.enableEmission = false;
    }

    public virtual void study()
    {
        // Shows the tutorial hint only once per scene, and only when all of these hold: hints are
        // on, more than 2.5 s have passed since the level loaded, crystal mode is 0, fwEnough is
        // set, and the hundreds digit of studyCount is still 0.
        if (window_options.optionsHints == 1 && !(Time.timeSinceLevelLoad <= 2.5f) && gameMode_crystals.gameModeCrystals == 0 && studyOnce == 0 && h_fireworks_window.fwEnough && (studyCount == 1000 || studyCount == 1010 || studyCount == 1011 || studyCount == 1001))
        {
            // studyOnce blocks later frames, because studyCount itself is not updated after
            // saveStudy writes the new value.
            h_studying.study = 1;
            saveStudy(1);
            studyOnce = 1;
        }
    }

    public virtual void saveStudy(int step)
    {
        // studyCount packs four flags as decimal digits after a leading 1; step=1 sets the
        // hundreds digit, step=2 the tens, step=3 the units, and an already-set digit leaves the
        // value unchanged. Example: 1010 with step=1 becomes 1110.
        if (step == 1)
        {
            if (studyCount == 1000)
            {
                RuntimeServices.SetSlice(saveGame.PlayerOptions[25], "", new object[2]
                {
                    1,
                    1100
                });
            }
            else if (studyCount == 1010)
            {
                RuntimeServices.SetSlice(saveGame.PlayerOptions[25], "", new object[2]
                {
                    1,
                    1110
                });
            }
            else if (studyCount == 1001)
            {
                RuntimeServices.SetSlice(saveGame.PlayerOptions[25], "", new object[2]
                {
                    1,
                    1101
                });
            }
            else if (studyCount == 1011)
            {
                RuntimeServices.SetSlice(saveGame.PlayerOptions[25], "", new object[2]
                {
                    1,
                    1111
                });
            }
        }
        else if (step == 2)
        {
            if (studyCount == 1000)
            {
                RuntimeServices.SetSlice(saveGame.PlayerOptions[25], "", new object[2]
                {
                    1,
                    1010
                });
            }
            else if (studyCount == 1100)
            {
                RuntimeServices.SetSlice(saveGame.PlayerOptions[25], "", new object[2]
                {
                    1,
                    1110
                });
            }
            else if (studyCount == 1101)
            {
                RuntimeServices.SetSlice(saveGame.PlayerOptions[25], "", new object[2]
                {
                    1,
                    1111
                });
            }
            else if (studyCount == 1001)
            {
                RuntimeServices.SetSlice(saveGame.PlayerOptions[25], "", new object[2]
                {
                    1,
                    1011
                });
            }
        }
        else if (step == 3)
        {
            if (studyCount == 1000)
            {
                RuntimeServices.SetSlice(saveGame.PlayerOptions[25], "", new object[2]
                {
                    1,
                    1001
                });
            }
            else if (studyCount == 1100)
            {
                RuntimeServices.SetSlice(saveGame.PlayerOptions[25], "", new object[2]
                {
                    1,
                    1101
                });
            }
            else if (studyCount == 1110)
            {
                RuntimeServices.SetSlice(saveGame.PlayerOptions[25], "", new object[2]
                {
                    1,
                    1111
                });
            }
            else if (studyCount == 1010)
            {
                RuntimeServices.SetSlice(saveGame.PlayerOptions[25], "", new object[2]
                {
                    1,
                    1011
                });
            }
        }
        // Every branch, including an unmatched step, requests a save through mustSave = 4.
        saveGame.mustSave = 4;
    }

    /// <summary>
    /// Scans achOptions except its last five rows. Every row whose slot 1 equals 1 sets newAcheve
    /// and asks the wizard to speak; the ach argument isn't read.
    /// </summary>
    public virtual void checkNewAcheve(string ach)
    {
        for (int index = 0; index < saveGame.achOptions.length - 5; index++)
        {
            if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(saveGame.achOptions[index], "", new object[1]
            {
                1
            }), 1))
            {
                newAcheve = true;
                h_wizard.wizardSpeak = 4;
            }
        }
    }

    public virtual void pointsText()
    {
        pCount = match3.allPointsCount;
        // Zero shows as "000", and values of 9999999 or more are capped at "9999999". Example:
        // 1234 shows as "1234".
        string text = ((pCount != 0) ? (pCount >= 9999999 ? "9999999" : RuntimeServices.op_Addition("", pCount)) : "000");
        // The counter is written only when no bonus is pending and the panel is above y -10, or
        // during the first 0.1 s after level load, so the initial value always appears.
        if ((changeTextCount && moneyPlus == 0 && transform.position.y > -10) || !(Time.timeSinceLevelLoad >= 0.1f))
        {
            ((TextMesh)pCountText.GetComponent(typeof(TextMesh))).text = text;
            ((TextMesh)pCountText2.GetComponent(typeof(TextMesh))).text = text;
        }
        if (moneyPlus <= 0)
        {
            return;
        }
        // Bonus timeline: no text update from 0 to 0.25 s, "+ N" shown between 0.25 and 0.35 s,
        // and reset after 0.5 s. Example: moneyPlus = 50 shows "+ 50", then the counter resumes.
        changeTime += Time.deltaTime;
        if (changeTime > 0.25f && changeTime < 0.35f)
        {
            changeTextCount = false;
            pCText_plus.animation.Play("text_plus");
            ((TextMesh)pCText_plus.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition("+ ", moneyPlus);
            // soundOnce keeps the bonus sound to one play for each bonus.
            if (soundOnce != 1)
            {
                music_sounds.numSound = 14;
                soundOnce = 1;
            }
        }
        else if (changeTime > 0.5f)
        {
            // Clearing moneyPlus makes the early return fire on the next frame, and re-enabling
            // changeTextCount lets the counter catch up.
            moneyPlus = 0;
            changeTextCount = true;
            changeTime = 0;
            soundOnce = 0;
        }
    }

    /// <summary>
    /// Each call adds deltaTime before lerping, with t = 1.2 * blockedTime clamped by Mathf.Lerp.
    /// lockedBtn calls it three times a frame, so a fade completes once about 0.28 s of frames have
    /// passed.
    /// </summary>
    public virtual float animBlocked(float from, float to)
    {
        blockedTime += Time.deltaTime;
        return Mathf.Lerp(from, to, 1.2f * blockedTime);
    }

    public virtual void lockedBtn()
    {
        // The darkening stops once x reaches exactly 0.8, because the clamped lerp lands on its
        // end value.
        if (menuShopLock && darkLockedBtn.x > 0.8f)
        {
            // blockedTime restarts only when the direction changes. A reversal mid-fade restarts
            // from the fixed end value, not from the current tint.
            if (timeOnce == 2 || timeOnce == 0)
            {
                blockedTime = 0;
                timeOnce = 1;
            }
            // Red and green go to 0.8 and blue to 0.95, giving a bluish darker tint; alpha stays
            // 1.
            darkLockedBtn = new Vector4(animBlocked(1, 0.8f), animBlocked(1, 0.8f), animBlocked(1, 0.95f), 1);
            buttonDown.renderer.material.SetVector("_Color", darkLockedBtn);
            buttonFireworks.renderer.material.SetVector("_Color", darkLockedBtn);
            buttonHelp.renderer.material.SetVector("_Color", darkLockedBtn);
            buttonMenu.renderer.material.SetVector("_Color", darkLockedBtn);
            buttonPointerL.renderer.material.SetVector("_Color", darkLockedBtn);
            buttonPointerR.renderer.material.SetVector("_Color", darkLockedBtn);
            buttonStart.renderer.material.SetVector("_Color", darkLockedBtn);
        }
        else if (!menuShopLock && darkLockedBtn.x < 1)
        {
            if (timeOnce == 1 || timeOnce == 0)
            {
                blockedTime = 0;
                timeOnce = 2;
            }
            // The buttonReturn tint is left unchanged by both fades.
            darkLockedBtn = new Vector4(animBlocked(0.8f, 1), animBlocked(0.8f, 1), animBlocked(0.95f, 1), 1);
            buttonDown.renderer.material.SetVector("_Color", darkLockedBtn);
            buttonFireworks.renderer.material.SetVector("_Color", darkLockedBtn);
            buttonHelp.renderer.material.SetVector("_Color", darkLockedBtn);
            buttonMenu.renderer.material.SetVector("_Color", darkLockedBtn);
            buttonPointerL.renderer.material.SetVector("_Color", darkLockedBtn);
            buttonPointerR.renderer.material.SetVector("_Color", darkLockedBtn);
            buttonStart.renderer.material.SetVector("_Color", darkLockedBtn);
        }
    }

    public virtual void Update()
    {
        // Runs the achievement scan once, after the first second, outside hidden mode 0 and while
        // GMCrystals is below 3.
        if (checkAcheve && gameMode_hidden.gameModeHidden == 0 && !(Time.timeSinceLevelLoad <= 1) && gameMode_crystals.GMCrystals < 3)
        {
            checkNewAcheve("a");
            checkAcheve = false;
        }
        if (menuMoveDown)
        {
            animation.Play("GUI_shop_down");
            buttonReturn.animation.Play("GUI_shop_buttonUP1");
            music_sounds.numSound = 15;
            menuMoveDown = false;
        }
        if (menuMoveUp)
        {
            animation.Play("GUI_shop_up");
            buttonReturn.animation.Play("GUI_shop_buttonUP2");
            music_sounds.numSound = 16;
            menuMoveUp = false;
        }
        // In crystal mode 1, the panel slides down if it rests at y -2. If it is already lower,
        // only the return button animates. animOnce keeps either from repeating.
        if (gameMode_crystals.gameModeCrystals == 1 && transform.position.y == -2)
        {
            if (animOnce)
            {
                animation.Play("GUI_shop_down");
                music_sounds.numSound = 15;
                animOnce = false;
            }
        }
        else if (gameMode_crystals.gameModeCrystals == 1 && transform.position.y < -2)
        {
            if (animOnce)
            {
                buttonReturn.animation.Play("GUI_shop_buttonUP2");
                animOnce = false;
            }
        }
        else if ((gameMode_crystals.gameModeCrystals == 3 || gameMode_hidden.gameModeHidden == 4 && gameMode_crystals.GMCrystals <= 2) && !animOnce)
        {
            animation.Play("GUI_shop_up");
            music_sounds.numSound = 16;
            animOnce = true;
        }
        // Hidden mode 1 parks the panel at y -444. That is below -10, so pointsText stops writing
        // the counter there.
        if (gameMode_hidden.gameModeHidden == 1)
        {
            Vector3 shopPosition = transform.position;
            transform.position = new Vector3(shopPosition.x, -444f, shopPosition.z);
            animOnce = false;
        }
        pointsText();
        // pCount was just refreshed by pointsText. Reaching 75000 records the achievement,
        // requests a save, and speaks only if no points message came before, as set by speakOnce.
        if (pCount >= 75000 && pCountNon)
        {
            RuntimeServices.SetSlice(saveGame.achOptions[9], "", new object[2]
            {
                1,
                1
            });
            saveGame.mustSave = 4;
            newAcheve = true;
            if (speakOnce == 0)
            {
                h_wizard.wizardSpeak = 4;
                speakOnce = 10;
            }
            else if (speakOnce == 1)
            {
                h_wizard.wizardSpeak = 4;
                speakOnce = 11;
            }
            pCountNon = false;
        }
        // The house achievement needs every one of the 14 bought-part entries above 0, plus shop
        // rows 3 and 9 for the current house read fresh from the save.
        if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[0], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[1], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[2], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[3], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[4], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[5], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[6], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[7], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[8], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[9], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[10], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[11], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[12], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[13], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetSlice(saveGame.shopOptions[3], "", new object[1]
        {
            EnterYourName.currentHouse + 1
        }), 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", RuntimeServices.GetSlice(saveGame.shopOptions[9], "", new object[1]
        {
            EnterYourName.currentHouse + 1
        }), 0)) && achHouseNon)
        {
            RuntimeServices.SetSlice(saveGame.achOptions[7], "", new object[2]
            {
                1,
                1
            });
            saveGame.mustSave = 4;
            newAcheve = true;
            achHouseNon = false;
            h_wizard.wizardAnims = 12;
            // Only moves speakOnce forward; a house event never speaks itself, it only lets the
            // points check still speak afterward via state 1.
            if (speakOnce == 0)
            {
                speakOnce = 1;
            }
            else if (speakOnce == 10)
            {
                speakOnce = 2;
            }
        }
        // Firework button particles follow fwEnough every frame.
        if (h_fireworks_window.fwEnough)
        {
            fwBtnFX1.particleSystem.enableEmission = true;
            fwBtnFX2.particleSystem.enableEmission = true;
        }
        else
        {
            fwBtnFX1.particleSystem.enableEmission = false;
            fwBtnFX2.particleSystem.enableEmission = false;
        }
        if (newBuying)
        {
            arrowBtnFX1.particleSystem.enableEmission = true;
            arrowBtnFX2.particleSystem.enableEmission = true;
        }
        else
        {
            arrowBtnFX1.particleSystem.enableEmission = false;
            arrowBtnFX2.particleSystem.enableEmission = false;
        }
        // The fade and the tutorial check run after all state above is updated for this frame.
        lockedBtn();
        study();
    }

    public virtual void Main()
    {
    }
}
