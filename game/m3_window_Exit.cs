/*
 * Drives an in-game menu for the match-3 board with three panels: the exit panel (resume, restart,
 * mode, exit), a relaxed/timed panel and a chain/mixed/swap panel. Update reads the static
 * wExitMatch3 to open the menu and casts the mouse ray. Each frame it then starts BtnClick as a
 * coroutine, which swaps hover and pressed textures and acts when the mouse is released over a
 * button. A panel is shown by setting its local y to 0 and hidden by moving it to 999. CloseWindow
 * plays the closing animations and sets closing and btnPressed, and Update clears both once the
 * window has risen above y 500, so input stays blocked in between.
 */
using System;
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine;

[Serializable]
public class m3_window_Exit : MonoBehaviour
{
    /// <summary>
    /// Shared menu state: 0 is closed, 1 asks Update to open the exit panel with its animation, 11
    /// asks it to open the relaxed/timed panel directly, and 2 marks the menu as open. Start and
    /// CloseWindow reset it to 0.
    /// </summary>
    [NonSerialized]
    public static int wExitMatch3;

    private Transform exitObj;

    private Transform restart;

    private Transform resume;

    private Transform mode;

    private Transform modeG;

    private Transform darkBack;

    private Transform exitWindow;

    private Transform modeWindow;

    private Transform btnCancel;

    private Transform btnRelaxed;

    private Transform btnTimed;

    private Transform warningText;

    private Transform gModeWindow;

    private Transform btnChain;

    private Transform btnMixed;

    private Transform btnSwap;

    private Transform wLocked;

    /// <summary>
    /// Mouse ray rebuilt at the start of each Update; IsOver and IsNear compare only its origin x
    /// and y against button world positions.
    /// </summary>
    private Ray ray1;

    /// <summary>
    /// True between a mouse press on a button and the next mouse release; while it is set, BtnClick
    /// skips hover updates so the pressed texture stays visible.
    /// </summary>
    private bool click;

    /// <summary>
    /// Marks a close in progress; only Update clears it.
    /// </summary>
    private bool closing;

    /// <summary>
    /// Blocks all hover, press and release handling. It is set on close and before every delayed
    /// scene load, so the two-second wait cannot be started twice.
    /// </summary>
    private bool btnPressed;

    /// <summary>
    /// 0 means no warning, 1 means the warning text is shown and being timed, and 2 means its
    /// animation has been started.
    /// </summary>
    private int warning;

    private float warningTime;

    /// <summary>
    /// Latched on the first Update: 1 when levels.Level is above 10, -1 otherwise; 0 means not yet
    /// decided.
    /// </summary>
    private int changeMode;

    /// <summary>
    /// Id of the last button whose hover sound played. It is only replaced by another id, so
    /// leaving all buttons and returning to the same one stays silent.
    /// </summary>
    private int soundOnce;

    public virtual void Start()
    {
        this.exitObj = this.transform.Find("window_Exit/exit");
        this.restart = this.transform.Find("window_Exit/restart");
        this.resume = this.transform.Find("window_Exit/resume");
        this.mode = this.transform.Find("window_Exit/mode");
        this.darkBack = this.transform.Find("darkBack");
        this.exitWindow = this.transform.Find("window_Exit");
        this.modeWindow = this.transform.Find("window_Modes");
        this.btnCancel = this.transform.Find("window_Modes/cancel");
        this.btnRelaxed = this.transform.Find("window_Modes/relaxed");
        this.btnTimed = this.transform.Find("window_Modes/timed");
        this.warningText = this.transform.Find("timeOut_text");
        this.gModeWindow = this.transform.Find("window_GameModes");
        this.btnChain = this.transform.Find("window_GameModes/chain");
        this.btnMixed = this.transform.Find("window_GameModes/mixed");
        this.btnSwap = this.transform.Find("window_GameModes/swap");
        // Raised buttons start at local z 5, the unhovered depth that HoverRaised restores.
        SetLocalZ(this.exitObj, 5);
        SetLocalZ(this.restart, 5);
        SetLocalZ(this.resume, 5);
        // Only the exit panel starts in place; the other panels and the warning text are parked at
        // local y 999, out of view.
        SetLocalY(this.exitWindow, 0);
        SetLocalY(this.modeWindow, 999);
        SetLocalY(this.gModeWindow, 999);
        SetLocalY(this.warningText, 999);
        this.darkBack.renderer.material.SetVector("_Color", new Vector4(1.0f, 1.0f, 1.0f, 0.5f));
        m3_window_Exit.wExitMatch3 = 0;
    }

    /// <summary>
    /// Started anew from Update every frame. Most branches finish without yielding, so they act
    /// within the same frame. Only the scene-loading branches pause for two seconds, and they set
    /// btnPressed first so copies started in later frames do nothing.
    /// </summary>
    public virtual IEnumerator BtnClick()
    {
        // Hover and press are checked only when no press is held and input is not blocked.
        if (!this.click && !this.btnPressed)
        {
            this.HoverRaised(this.resume, 94, 32, "match3/gui/exit_match3_resume_active", 1);
            this.HoverRaised(this.restart, 94, 32, "match3/gui/exit_match3_restart_active", 2);
            this.HoverRaised(this.mode, 94, 32, "match3/gui/exit_match3_mode_active", 4);
            this.HoverRaised(this.exitObj, 74, 35, "match3/gui/exit_match3_exit_active", 3);
            this.HoverFlat(this.btnRelaxed, 70, 55, "match3/gui/mode_btn_relaxed", 5);
            this.HoverFlat(this.btnTimed, 70, 55, "match3/gui/mode_btn_timed", 6);
            this.HoverFlat(this.btnCancel, 50, 25, "windows_options/button_Cancel", 7);
            this.HoverFlat(this.btnChain, 70, 55, "match3/gui/tM3_btn3", 8);
            this.HoverFlat(this.btnMixed, 70, 55, "match3/gui/tM3_btn1", 9);
            this.HoverFlat(this.btnSwap, 70, 55, "match3/gui/tM3_btn2", 10);

            // Only the first button under the pointer, in this order, takes the press.
            if (Input.GetMouseButtonDown(0))
            {
                if (this.IsOver(this.resume, 94, 32))
                {
                    this.SetPressed(this.resume, "match3/gui/exit_match3_resume_pressed");
                }
                else if (this.IsOver(this.restart, 94, 32))
                {
                    this.SetPressed(this.restart, "match3/gui/exit_match3_restart_pressed");
                }
                else if (this.IsOver(this.mode, 94, 32))
                {
                    this.SetPressed(this.mode, "match3/gui/exit_match3_mode_pressed");
                }
                else if (this.IsOver(this.exitObj, 74, 35))
                {
                    this.SetPressed(this.exitObj, "match3/gui/exit_match3_exit_pressed");
                }
                else if (this.IsOver(this.btnRelaxed, 70, 55))
                {
                    this.SetPressed(this.btnRelaxed, "match3/gui/mode_btn_relaxed_pressed");
                }
                else if (this.IsOver(this.btnTimed, 70, 55))
                {
                    this.SetPressed(this.btnTimed, "match3/gui/mode_btn_timed_pressed");
                }
                else if (this.IsOver(this.btnCancel, 50, 25))
                {
                    this.SetPressed(this.btnCancel, "windows_options/button_Cancel_pressed");
                }
                else if (this.IsOver(this.btnChain, 70, 55))
                {
                    this.SetPressed(this.btnChain, "match3/gui/tM3_btn3_pressed");
                }
                else if (this.IsOver(this.btnMixed, 70, 55))
                {
                    this.SetPressed(this.btnMixed, "match3/gui/tM3_btn1_pressed");
                }
                else if (this.IsOver(this.btnSwap, 70, 55))
                {
                    this.SetPressed(this.btnSwap, "match3/gui/tM3_btn2_pressed");
                }
            }
        }

        // The release acts on whichever button the pointer is over at that moment, so releasing
        // away from every button cancels the action; click is cleared in both cases.
        if (Input.GetMouseButtonUp(0) && !this.btnPressed)
        {
            this.click = false;
            if (this.IsOver(this.resume, 94, 32))
            {
                SetLocalZ(this.resume, 5);
                this.CloseWindow();
            }
            else if (this.IsOver(this.mode, 94, 32))
            {
                SetLocalZ(this.mode, 5);
                // Swaps panels: the exit panel leaves for y 999 and the relaxed/timed panel moves
                // to 0.
                SetLocalY(this.exitWindow, 999);
                SetLocalY(this.modeWindow, 0);
                this.modeWindow.animation.Play("studying_1");
            }
            else if (this.IsOver(this.restart, 94, 32))
            {
                SetLocalZ(this.restart, 5);
                // Restart and exit share one sequence: flag a save, set the shared exit flags,
                // block input, wait two seconds, then load a scene. ShouldShowSurvey can divert
                // either one to survey_scene.
                saveGame.mustSave = 4;
                h_darkScreen.sceneExit = true;
                match3.hintDelete = true;
                this.btnPressed = true;
                music_sounds.soundFade = 2;
                yield return new WaitForSeconds(2);
                UnityEngine.Application.LoadLevel(ShouldShowSurvey() ? "survey_scene" : "nextLevel_scene");
            }
            else if (this.IsOver(this.exitObj, 74, 35))
            {
                SetLocalZ(this.exitObj, 5);
                saveGame.mustSave = 4;
                h_darkScreen.sceneExit = true;
                match3.hintDelete = true;
                this.btnPressed = true;
                music_sounds.soundFade = 2;
                yield return new WaitForSeconds(2);
                UnityEngine.Application.LoadLevel(ShouldShowSurvey() ? "survey_scene" : "house_loc_scene");
            }
            else if (this.IsOver(this.btnRelaxed, 70, 55))
            {
                this.CloseWindow();
                // Writes 0 into index 1 of PlayerOptions[20] through the Boo runtime slice setter,
                // along with the matching timeGameMode; the timed button writes 1 the same way.
                RuntimeServices.SetSlice(saveGame.PlayerOptions[20], string.Empty, new object[] { 1, 0 });
                m3_timeLine.timeGameMode = 0;
                if (music_sounds_match3.numSoundM3t == 1)
                {
                    music_sounds_match3.numSoundM3t = 0;
                }
            }
            else if (this.IsOver(this.btnTimed, 70, 55))
            {
                // Three outcomes. If darkScreen.timeLevelOut is false, the menu just closes into
                // timed mode. If it is true and match3.MoveCountMode is set, the same close runs
                // inline. Otherwise timed mode is refused and the warning is shown.
                if (!darkScreen.timeLevelOut)
                {
                    this.CloseWindow();
                    RuntimeServices.SetSlice(saveGame.PlayerOptions[20], string.Empty, new object[] { 1, 1 });
                    m3_timeLine.timeGameMode = 1;
                }
                else if (match3.MoveCountMode)
                {
                    this.animation.Play("wExit_2");
                    this.darkBack.animation.Play("wExit_back_2");
                    this.closing = true;
                    this.btnPressed = true;
                    music_sounds_match3.numSoundM3 = 5;
                    m3_window_Exit.wExitMatch3 = 0;
                    RuntimeServices.SetSlice(saveGame.PlayerOptions[20], string.Empty, new object[] { 1, 1 });
                    m3_timeLine.timeGameMode = 1;
                }
                else
                {
                    // Restarts the warning on every refusal: the text moves into view at y -314 in
                    // orange-red, and Update plays its animation after three seconds.
                    this.warning = 1;
                    this.warningTime = 0;
                    SetLocalY(this.warningText, -314);
                    this.warningText.renderer.material.SetVector("_Color", new Vector4(1.0f, 0.25f, 0.0f, 1.0f));
                }
            }
            else if (this.IsOver(this.btnChain, 70, 55))
            {
                this.btnPressed = true;
                // Chain and swap mirror each other. Chain only closes when match3.M3Chaine is
                // true, and swap only when it is false. Otherwise each writes 3 (chain) or 2
                // (swap) into index 1 of PlayerOptions[22] and reloads after the two-second exit
                // sequence; only swap checks the survey.
                if (match3.M3Chaine)
                {
                    this.CloseWindow();
                }
                else
                {
                    RuntimeServices.SetSlice(saveGame.PlayerOptions[22], string.Empty, new object[] { 1, 3 });
                    saveGame.mustSave = 4;
                    h_darkScreen.sceneExit = true;
                    match3.hintDelete = true;
                    music_sounds.soundFade = 2;
                    yield return new WaitForSeconds(2);
                    UnityEngine.Application.LoadLevel("nextLevel_scene");
                }
            }
            else if (this.IsOver(this.btnMixed, 70, 55))
            {
                // Mixed writes 1 into the same slot and flags a save, but closes without reloading
                // the scene.
                this.CloseWindow();
                RuntimeServices.SetSlice(saveGame.PlayerOptions[22], string.Empty, new object[] { 1, 1 });
                saveGame.mustSave = 4;
            }
            else if (this.IsOver(this.btnSwap, 70, 55))
            {
                this.btnPressed = true;
                if (!match3.M3Chaine)
                {
                    this.CloseWindow();
                }
                else
                {
                    RuntimeServices.SetSlice(saveGame.PlayerOptions[22], string.Empty, new object[] { 1, 2 });
                    saveGame.mustSave = 4;
                    h_darkScreen.sceneExit = true;
                    match3.hintDelete = true;
                    music_sounds.soundFade = 2;
                    yield return new WaitForSeconds(2);
                    UnityEngine.Application.LoadLevel(ShouldShowSurvey() ? "survey_scene" : "nextLevel_scene");
                }
            }
            else if (this.IsOver(this.btnCancel, 50, 25))
            {
                this.CloseWindow();
            }
        }
    }

    public virtual void Update()
    {
        // Rebuilt before BtnClick is started below, so hit tests use this frame's pointer.
        this.ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (levels.Level > 10 && this.changeMode == 0)
        {
            this.changeMode = 1;
        }
        else if (levels.Level <= 10 && this.changeMode == 0)
        {
            this.changeMode = -1;
        }
        // Opening is edge-triggered: each request value is consumed by switching to 2, so the
        // animations start only once per request.
        if (m3_window_Exit.wExitMatch3 == 1)
        {
            this.animation.Play("wExit_1");
            this.darkBack.animation.Play("wExit_back_1");
            m3_window_Exit.wExitMatch3 = 2;
            // Puts the exit panel back and hides the others, in case the menu last closed from
            // another panel.
            Vector3 exitPosition = this.exitWindow.transform.localPosition;
            exitPosition.y = 0;
            this.exitWindow.transform.localPosition = exitPosition;
            Vector3 modePosition = this.modeWindow.transform.localPosition;
            modePosition.y = 999;
            this.modeWindow.transform.localPosition = modePosition;
            Vector3 gameModePosition = this.gModeWindow.transform.localPosition;
            gameModePosition.y = 999;
            this.gModeWindow.transform.localPosition = gameModePosition;
            music_sounds_match3.numSoundM3 = 4;
        }
        if (m3_window_Exit.wExitMatch3 == 11)
        {
            // Value 11 skips the window's opening animation. It places the window directly at
            // world y 80 and shows the relaxed/timed panel with its own animation.
            Vector3 position = this.transform.position;
            position.y = 80;
            this.transform.position = position;
            this.darkBack.animation.Play("wExit_back_1");
            m3_window_Exit.wExitMatch3 = 2;
            Vector3 exitPosition = this.exitWindow.transform.localPosition;
            exitPosition.y = 999;
            this.exitWindow.transform.localPosition = exitPosition;
            Vector3 modePosition = this.modeWindow.transform.localPosition;
            modePosition.y = 0;
            this.modeWindow.transform.localPosition = modePosition;
            this.modeWindow.animation.Play("studying_1");
            music_sounds_match3.numSoundM3 = 5;
        }
        Vector3 windowPosition = this.transform.position;
        // Once the close animation has carried the window above y 500, the board is unlocked and
        // the menu accepts input again. closing ensures this happens once per close.
        if (windowPosition.y > 500 && this.closing)
        {
            match3.darkScreenLock = false;
            this.closing = false;
            this.btnPressed = false;
        }
        this.StartCoroutine_Auto(this.BtnClick());
        if (this.warning == 1)
        {
            // Warning timer: at 3 seconds the text animation plays and warning moves to 2, which
            // stops the timer.
            this.warningTime += Time.deltaTime;
            if (this.warningTime >= 3)
            {
                this.warningText.animation.Play();
                this.warning = 2;
            }
        }
    }

    /// <summary>
    /// Strict bounds test of the ray origin against a box of twice halfWidth by twice halfHeight
    /// around the button's world position. Example: a button at x 100 with halfWidth 94 spans x 6
    /// to 194, with both edges excluded.
    /// </summary>
    private bool IsOver(Transform button, float halfWidth, float halfHeight)
    {
        Vector3 origin = this.ray1.origin;
        Vector3 position = button.position;
        return origin.x > position.x - halfWidth && origin.x < position.x + halfWidth
            && origin.y > position.y - halfHeight && origin.y < position.y + halfHeight;
    }

    /// <summary>
    /// Same box with inclusive edges. Callers use !IsNear to detect leaving, so a pointer exactly
    /// on an edge, such as x 194 in the example above, is neither over nor away and the button
    /// keeps its current look.
    /// </summary>
    private bool IsNear(Transform button, float halfWidth, float halfHeight)
    {
        Vector3 origin = this.ray1.origin;
        Vector3 position = button.position;
        return origin.x >= position.x - halfWidth && origin.x <= position.x + halfWidth
            && origin.y >= position.y - halfHeight && origin.y <= position.y + halfHeight;
    }

    /// <summary>
    /// When hovered, it loads the active texture, pulls the button forward to local z -5 and plays
    /// the hover sound. When away, it pushes the button back to z 5; the texture is not changed on
    /// leaving.
    /// </summary>
    private void HoverRaised(Transform button, float halfWidth, float halfHeight, string activeTexture, int soundId)
    {
        if (this.IsOver(button, halfWidth, halfHeight))
        {
            button.renderer.material.mainTexture = (Texture) Resources.Load(activeTexture);
            SetLocalZ(button, -5);
            this.PlayHoverSound(soundId);
        }
        else if (!this.IsNear(button, halfWidth, halfHeight))
        {
            SetLocalZ(button, 5);
        }
    }

    /// <summary>
    /// Keeps depth fixed and swaps between texture and texture plus "_active"; for example,
    /// mode_btn_relaxed becomes mode_btn_relaxed_active while hovered.
    /// </summary>
    private void HoverFlat(Transform button, float halfWidth, float halfHeight, string texture, int soundId)
    {
        if (this.IsOver(button, halfWidth, halfHeight))
        {
            button.renderer.material.mainTexture = (Texture) Resources.Load(texture + "_active");
            this.PlayHoverSound(soundId);
        }
        else if (!this.IsNear(button, halfWidth, halfHeight))
        {
            button.renderer.material.mainTexture = (Texture) Resources.Load(texture);
        }
    }

    /// <summary>
    /// Sets the shared sound request to 1 only when the hovered button id differs from the last
    /// one, so holding the pointer over a button plays the sound once, not every frame.
    /// </summary>
    private void PlayHoverSound(int soundId)
    {
        if (this.soundOnce != soundId)
        {
            music_sounds_match3.numSoundM3 = 1;
            this.soundOnce = soundId;
        }
    }

    /// <summary>
    /// Shows the pressed texture, sets click so hover updates pause until release, and requests
    /// sound 2.
    /// </summary>
    private void SetPressed(Transform button, string pressedTexture)
    {
        button.renderer.material.mainTexture = (Texture) Resources.Load(pressedTexture);
        this.click = true;
        music_sounds_match3.numSoundM3 = 2;
    }

    /// <summary>
    /// Sets btnPressed so input stays blocked until Update finds the window above y 500 and
    /// releases it through closing.
    /// </summary>
    private void CloseWindow()
    {
        this.animation.Play("wExit_2");
        this.darkBack.animation.Play("wExit_back_2");
        this.closing = true;
        this.btnPressed = true;
        music_sounds_match3.numSoundM3 = 5;
        // Resetting to 0 lets a later request of 1 or 11 reopen the menu.
        m3_window_Exit.wExitMatch3 = 0;
    }

    /// <summary>
    /// True when index 1 of PlayerOptions[32], read through the Boo runtime and compared
    /// dynamically, is 0 or less.
    /// </summary>
    private static bool ShouldShowSurvey()
    {
        return RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.GetSlice(saveGame.PlayerOptions[32], string.Empty, new object[] { 1 }), 0));
    }

    /// <summary>
    /// Transform positions are structs, so the copy is edited and then written back; SetLocalY
    /// works the same way.
    /// </summary>
    private static void SetLocalZ(Transform target, float z)
    {
        Vector3 position = target.localPosition;
        position.z = z;
        target.localPosition = position;
    }

    private static void SetLocalY(Transform target, float y)
    {
        Vector3 position = target.localPosition;
        position.y = y;
        target.localPosition = position;
    }
}
