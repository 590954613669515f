/*
 * Runs an options window whose controls are hit-tested against the pointer ray that Update casts
 * each frame. Update restarts the BTNs coroutine every frame to handle hover, press and release,
 * then keeps the full-screen checkbox in step with fullScrnMode and lets windowAnim play any open
 * or close animation requested through SM_activeOptions. Settings are held in static fields that
 * other scripts share. They are written back to saveGame.optionsList only when OK is released.
 * Checkboxes show their state by depth (z 10 off, z -10 on), and sliders map local x from -100..0
 * onto values 0..100. While the credits sub-window is open, creditsOnly limits input to its own OK
 * button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using Boo.Lang.Runtime;

[Serializable]
public  class window_options : MonoBehaviour
{
    /// <summary>
    /// windowAnim reads this every frame: 1 plays the down animation, 2 plays the up animation, and
    /// 3 and 4 are only cleared; each request is reset to 0 so it plays once.
    /// </summary>
    [NonSerialized]
    public static int SM_activeOptions;
    [NonSerialized]
    public static int ESC_activeOptions;
    /// <summary>
    /// Cleared when the window is left by OK or, after the wait, by the story button.
    /// </summary>
    [NonSerialized]
    public static bool optionsLock;
    /// <summary>
    /// Range 0..100, matching the slider knob's local x plus 100; for example, a value of 70 puts
    /// the knob at x -30.
    /// </summary>
    [NonSerialized]
    public static int optionsMusic;
    [NonSerialized]
    public static int optionsSound;
    /// <summary>
    /// 0 or 1; showHintsTick flips it and moves the checkbox to match.
    /// </summary>
    [NonSerialized]
    public static int optionsHints;
    /// <summary>
    /// Start uses only the last entry to size both the windowed and the full-screen modes.
    /// </summary>
    Resolution[] resolutions;
    /// <summary>
    /// Windowed width for a 540-pixel-high window at the aspect ratio of the last listed
    /// resolution; 1920x1080 gives 540*1920/1080 = 960.
    /// </summary>
    int wModeResX;
    Transform OK;
    Transform music;
    Transform sounds;
    Transform fullScrn;
    Transform showHints;
    Transform specialCursor;
    Transform story;
    Transform credits;
    Transform creditsWindow;
    Transform credWinOK;
    Transform darkBack;
    /// <summary>
    /// Refreshed at the top of Update; its origin's x and y are the pointer position for every hit
    /// test and slider drag.
    /// </summary>
    Ray ray1;
    /// <summary>
    /// Set by a press on OK, story, credits or the credits OK, and cleared on mouse up; while set,
    /// hover no longer swaps textures, so the pressed texture stays.
    /// </summary>
    bool click;
    /// <summary>
    /// 0 windowed, 1 full screen; fullScrnTick toggles it and ScrnTickPos mirrors it onto the
    /// checkbox each frame.
    /// </summary>
    [NonSerialized]
    public static int fullScrnMode;
    int specialCursorMode;
    /// <summary>
    /// True from a press on the matching knob until the next mouse up; Update drags that knob while
    /// it is set.
    /// </summary>
    bool musicMode;
    bool soundsMode;
    /// <summary>
    /// True while the credits sub-window is open; it hides the main buttons from hover, press and
    /// release handling.
    /// </summary>
    bool creditsOnly;
    /// <summary>
    /// Records which button last played its hover sound (1 OK, 2 story, 3 credits, 4 credits OK, 0
    /// none), so each hover sound plays once per entry.
    /// </summary>
    int soundOnce;
    /// <summary>
    /// Full-screen size, capped at 720 high; 1920x1080 gives 720 and 720*1920/1080 = 1280, while a
    /// 1024x600 screen is used as is.
    /// </summary>
    int maxX;
    int maxY;

    /// <summary>
    /// The child paths must exist, because the cached transforms are used without checks here and
    /// in every frame.
    /// </summary>
    public virtual void  Start (){
        h_menu_shop.newAcheve = false;
        OK = transform.Find("OK");
        music = transform.Find("music");
        sounds = transform.Find("sounds");
        fullScrn = transform.Find("full_screen");
        showHints = transform.Find("show_hints");
        specialCursor = transform.Find("special_cursor");
        story = transform.Find("story");
        credits = transform.Find("credits");
        creditsWindow = transform.Find("window_credits_pre/window_credits");
        credWinOK = transform.Find("window_credits_pre/window_credits/OK");
        darkBack = transform.Find("darkBack");
        // The dark backdrop starts fully transparent (alpha 0) until the credits animation fades
        // it in.
        darkBack.renderer.material.SetVector("_Color", new Vector4(1f, 1f, 1f, 0));
        // Reads element 1 of slots 4 and 5, the same slots and index that SavePrefsGame writes.
        fullScrnMode = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.optionsList[4], string.Empty, new object[] { 1 }));
        specialCursorMode = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.optionsList[5], string.Empty, new object[] { 1 }));
        saveGame.mustLoad = 1;
        Vector3 musicPosition = music.transform.localPosition;
        // Places the sliders from the shared values: 0 gives local x -100 and 100 gives 0.
        musicPosition.x = optionsMusic - 100;
        music.transform.localPosition = musicPosition;
        Vector3 soundsPosition = sounds.transform.localPosition;
        soundsPosition.x = optionsSound - 100;
        sounds.transform.localPosition = soundsPosition;
        // Values other than 0 or 1 leave this checkbox, and the two below, where they were placed.
        if (optionsHints == 0)
        {
            Vector3 localPosition = showHints.transform.localPosition;
            localPosition.z = 10;
            showHints.transform.localPosition = localPosition;
        }
        else if (optionsHints == 1)
        {
            Vector3 localPosition = showHints.transform.localPosition;
            localPosition.z = -10;
            showHints.transform.localPosition = localPosition;
        }
        if (fullScrnMode == 0)
        {
            Vector3 localPosition = fullScrn.transform.localPosition;
            localPosition.z = 10;
            fullScrn.transform.localPosition = localPosition;
        }
        else if (fullScrnMode == 1)
        {
            Vector3 localPosition = fullScrn.transform.localPosition;
            localPosition.z = -10;
            fullScrn.transform.localPosition = localPosition;
        }
        if (specialCursorMode == 0)
        {
            Vector3 localPosition = specialCursor.transform.localPosition;
            localPosition.z = 10;
            specialCursor.transform.localPosition = localPosition;
        }
        else if (specialCursorMode == 1)
        {
            Vector3 localPosition = specialCursor.transform.localPosition;
            localPosition.z = -10;
            specialCursor.transform.localPosition = localPosition;
        }
        // Screen.resolutions must be non-empty, or indexing its last entry throws; the divisions
        // are integer, so widths are truncated.
        resolutions = Screen.resolutions;
        wModeResX = (540 * resolutions[(resolutions).Length - 1].width) / resolutions[(resolutions).Length - 1].height;
        // Taller screens are capped at 720 lines with the width scaled to keep their aspect ratio.
        if (resolutions[(resolutions).Length - 1].height >= 720)
        {
            maxY = 720;
            maxX = (720 * resolutions[(resolutions).Length - 1].width) / resolutions[(resolutions).Length - 1].height;
        }
        else
        {
            maxY = resolutions[(resolutions).Length - 1].height;
            maxX = resolutions[(resolutions).Length - 1].width;
        }
    }

    /// <summary>
    /// Argument order differs from the list slots: fullScreen goes to slot 4 and hints goes to
    /// slot 3. Start reads full screen and cursor back from slots 4 and 5. Only index 1 of
    /// each entry is written.
    /// </summary>
    public virtual void  SavePrefsGame ( int musicVolume ,   int soundVolume ,   int fullScreen ,   int hints ,   int cursorMode  ){
        RuntimeServices.SetSlice(saveGame.optionsList[1], string.Empty, new object[] { 1, musicVolume });
        RuntimeServices.SetSlice(saveGame.optionsList[2], string.Empty, new object[] { 1, soundVolume });
        RuntimeServices.SetSlice(saveGame.optionsList[4], string.Empty, new object[] { 1, fullScreen });
        RuntimeServices.SetSlice(saveGame.optionsList[3], string.Empty, new object[] { 1, hints });
        RuntimeServices.SetSlice(saveGame.optionsList[5], string.Empty, new object[] { 1, cursorMode });
        saveGame.mustSave = 1;
    }

    /// <summary>
    /// Update calls this every frame, and each branch resets the code so an animation or sound
    /// starts only once per request.
    /// </summary>
    public virtual void  windowAnim (){
        if (SM_activeOptions == 1)
        {
            animation.Play("w_options_SM_down");
            music_sounds_sm.numSoundSM = 5;
            SM_activeOptions = 0;
        }
        else if (SM_activeOptions == 2)
        {
            animation.Play("w_options_SM_up");
            music_sounds_sm.numSoundSM = 6;
            SM_activeOptions = 0;
        }
        else if (SM_activeOptions == 3)
        {
            SM_activeOptions = 0;
        }
        else if (SM_activeOptions == 4)
        {
            SM_activeOptions = 0;
        }
    }

    /// <summary>
    /// Only the mode and the screen size change here; the checkbox moves on the next ScrnTickPos,
    /// and the click sound is set by the caller.
    /// </summary>
    public virtual void  fullScrnTick (){
        if (fullScrnMode == 1)
        {
            fullScrnMode = 0;
            Screen.SetResolution(wModeResX, 540, false);
        }
        else
        {
            if (fullScrnMode == 0)
            {
                fullScrnMode = 1;
                Screen.SetResolution(maxX, maxY, true);
            }
        }
    }

    /// <summary>
    /// Runs every frame, so the checkbox follows fullScrnMode even when the static field is changed
    /// elsewhere.
    /// </summary>
    public virtual void  ScrnTickPos (){
        if (fullScrnMode == 0)
        {
            Vector3 localPosition = fullScrn.transform.localPosition;
            localPosition.z = 10;
            fullScrn.transform.localPosition = localPosition;
        }
        else if (fullScrnMode == 1)
        {
            Vector3 localPosition = fullScrn.transform.localPosition;
            localPosition.z = -10;
            fullScrn.transform.localPosition = localPosition;
        }
    }

    /// <summary>
    /// The change is held only in the static field until OK saves it; sound code 3 is the checkbox
    /// click.
    /// </summary>
    public virtual void  showHintsTick (){
        if (optionsHints == 1)
        {
            Vector3 localPosition = showHints.transform.localPosition;
            localPosition.z = 10;
            showHints.transform.localPosition = localPosition;
            optionsHints = 0;
        }
        else if (optionsHints == 0)
        {
            Vector3 localPosition = showHints.transform.localPosition;
            localPosition.z = -10;
            showHints.transform.localPosition = localPosition;
            optionsHints = 1;
        }
        music_sounds_sm.numSoundSM = 3;
    }

    /// <summary>
    /// Unlike the other toggles, this applies its effect at once through cursor.gameCursor, though
    /// the mode is saved only on OK.
    /// </summary>
    public virtual void  specialCursorTick (){
        if (specialCursorMode == 1)
        {
            Vector3 localPosition = specialCursor.transform.localPosition;
            localPosition.z = 10;
            specialCursor.transform.localPosition = localPosition;
            specialCursorMode = 0;
            cursor.gameCursor = false;
        }
        else if (specialCursorMode == 0)
        {
            Vector3 localPosition = specialCursor.transform.localPosition;
            localPosition.z = -10;
            specialCursor.transform.localPosition = localPosition;
            specialCursorMode = 1;
            cursor.gameCursor = true;
        }
        music_sounds_sm.numSoundSM = 3;
    }

    /// <summary>
    /// Tests the pointer against a box of half-extents around the target's world position, with
    /// edges excluded; at x 50 and halfWidth 43, only 7 &lt; x &lt; 93 counts.
    /// </summary>
    bool IsOver ( Transform target ,   float halfWidth ,   float halfHeight  ){
        Vector3 position = target.position;
        return ray1.origin.x > position.x - halfWidth && ray1.origin.x < position.x + halfWidth
            && ray1.origin.y > position.y - halfHeight && ray1.origin.y < position.y + halfHeight;
    }

    /// <summary>
    /// Complements IsOver except exactly on an edge, where both are false and the hover texture is
    /// left as it was.
    /// </summary>
    bool IsAway ( Transform target ,   float halfWidth ,   float halfHeight  ){
        Vector3 position = target.position;
        return ray1.origin.x < position.x - halfWidth || ray1.origin.x > position.x + halfWidth
            || ray1.origin.y < position.y - halfHeight || ray1.origin.y > position.y + halfHeight;
    }

    /// <summary>
    /// Update starts a fresh copy each frame. Each copy runs hover, press and release checks up to
    /// its first yield in that same frame. Only the story release waits, and later copies keep
    /// running during that wait.
    /// </summary>
    public virtual IEnumerator BTNs (){
        if (!click)
        {
            if (!creditsOnly)
            {
                if (IsOver(OK, 43, 25))
                {
                    OK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK_active");
                    if (soundOnce != 1)
                    {
                        music_sounds_sm.numSoundSM = 1;
                        soundOnce = 1;
                    }
                }
                else if (IsAway(OK, 43, 25))
                {
                    OK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK");
                    if (soundOnce == 1) soundOnce = 0;
                }

                if (IsOver(story, 65, 22))
                {
                    story.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_story_active");
                    if (soundOnce != 2)
                    {
                        music_sounds_sm.numSoundSM = 14;
                        soundOnce = 2;
                    }
                }
                else if (IsAway(story, 65, 22))
                {
                    story.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_story");
                    if (soundOnce == 2) soundOnce = 0;
                }

                if (IsOver(credits, 65, 22))
                {
                    credits.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_credits_active");
                    if (soundOnce != 3)
                    {
                        music_sounds_sm.numSoundSM = 14;
                        soundOnce = 3;
                    }
                }
                else if (IsAway(credits, 65, 22))
                {
                    credits.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_credits");
                    if (soundOnce == 3) soundOnce = 0;
                }
            }

            // The credits OK hover check runs whether or not creditsOnly is set.
            if (IsOver(credWinOK, 55, 32))
            {
                credWinOK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK_active");
                if (soundOnce != 4)
                {
                    music_sounds_sm.numSoundSM = 1;
                    soundOnce = 4;
                }
            }
            else if (IsAway(credWinOK, 55, 32))
            {
                credWinOK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK");
                if (soundOnce == 4) soundOnce = 0;
            }
        }

        // The else-if chain gives each press to at most one control, the first whose box holds the
        // pointer.
        if (Input.GetMouseButtonDown(0))
        {
            if (!creditsOnly)
            {
                if (IsOver(OK, 43, 25))
                {
                    OK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK_pressed");
                    click = true;
                    music_sounds_sm.numSoundSM = 2;
                }
                else if (IsOver(fullScrn, 15, 15))
                {
                    // fullScrnTick sets no sound, so the click sound is requested here.
                    fullScrnTick();
                    music_sounds_sm.numSoundSM = 3;
                }
                else if (IsOver(showHints, 15, 15))
                {
                    showHintsTick();
                }
                else if (IsOver(specialCursor, 15, 15))
                {
                    specialCursorTick();
                }
                else if (IsOver(music, 18, 16))
                {
                    musicMode = true;
                }
                else if (IsOver(sounds, 18, 16))
                {
                    soundsMode = true;
                }
                else if (IsOver(story, 65, 22))
                {
                    story.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_story_pressed");
                    click = true;
                    music_sounds_sm.numSoundSM = 2;
                }
                else if (IsOver(credits, 65, 22))
                {
                    credits.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_credits_pressed");
                    click = true;
                    music_sounds_sm.numSoundSM = 2;
                }
            }
            else if (IsOver(credWinOK, 55, 32))
            {
                credWinOK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK_pressed");
                click = true;
                music_sounds_sm.numSoundSM = 2;
            }
        }

        // A release acts only if the pointer is still over the pressed button. Releasing elsewhere
        // cancels the action, though click and the drag modes are still cleared below.
        if (Input.GetMouseButtonUp(0))
        {
            if (!creditsOnly)
            {
                if (IsOver(OK, 43, 25))
                {
                    OK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK");
                    // Requests the closing animation, unlocks the window and saves all current
                    // values.
                    SM_activeOptions = 2;
                    optionsLock = false;
                    SavePrefsGame(optionsMusic, optionsSound, fullScrnMode, optionsHints, specialCursorMode);
                }
                else if (IsOver(story, 65, 22))
                {
                    story.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_story");
                    // Starts the screen fade and the closing animation, then clears the lock and
                    // loads story_scene only after two seconds.
                    h_darkScreen.sceneExit = true;
                    SM_activeOptions = 2;
                    saveGame.mustLoad = 1;
                    yield return new WaitForSeconds(2f);
                    optionsLock = false;
                    Application.LoadLevel("story_scene");
                }
                else if (IsOver(credits, 65, 22))
                {
                    credits.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_credits");
                    // Opens the credits sub-window over a darkened backdrop; from here only its OK
                    // button reacts.
                    creditsWindow.animation.Play("wStats_1");
                    darkBack.animation.Play("wExit_back_1");
                    creditsOnly = true;
                    music_sounds_sm.numSoundSM = 7;
                }
            }
            else if (IsOver(credWinOK, 55, 32))
            {
                credWinOK.renderer.material.mainTexture = (Texture)Resources.Load("windows_options/button_OK");
                creditsWindow.animation.Play("wStats_2");
                darkBack.animation.Play("wExit_back_2");
                creditsOnly = false;
                music_sounds_sm.numSoundSM = 8;
            }
            // This must run before soundsMode is cleared, since it reads it.
            if (soundsMode) music_sounds_sm.numSoundSM = 1;
            click = false;
            musicMode = false;
            soundsMode = false;
        }
        // Lets the coroutine end on the next frame for every path except the story exit.
        yield return null;
    }

    /// <summary>
    /// The ray is cast first, so BTNs and the slider drags all use this frame's pointer.
    /// </summary>
    public virtual void  Update (){
        ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
        StartCoroutine_Auto(BTNs());
        ScrnTickPos();
        windowAnim();
        if (musicMode)
        {
            // The track spans from 100 units left of the window's x up to its x. Inside it the
            // knob follows the pointer, and the value is 100 plus the knob's local x. With
            // matching local and world units, a pointer 30 left of the window gives 70.
            if (ray1.origin.x <= transform.position.x && ray1.origin.x >= transform.position.x - 100)
            {
                Vector3 position = music.transform.position;
                position.x = ray1.origin.x;
                music.transform.position = position;
                optionsMusic = (int)(100 + music.transform.localPosition.x);
            }
            else if (ray1.origin.x < transform.position.x - 100)
            {
                Vector3 localPosition = music.transform.localPosition;
                localPosition.x = -100;
                music.transform.localPosition = localPosition;
                optionsMusic = 0;
            }
            else if (ray1.origin.x > transform.position.x)
            {
                Vector3 localPosition = music.transform.localPosition;
                localPosition.x = 0;
                music.transform.localPosition = localPosition;
                optionsMusic = 100;
            }
        }
        if (soundsMode)
        {
            // The same track and clamping as the music slider, applied to the sounds knob and
            // optionsSound.
            if (ray1.origin.x <= transform.position.x && ray1.origin.x >= transform.position.x - 100)
            {
                Vector3 position = sounds.transform.position;
                position.x = ray1.origin.x;
                sounds.transform.position = position;
                optionsSound = (int)(100 + sounds.transform.localPosition.x);
            }
            else if (ray1.origin.x < transform.position.x - 100)
            {
                Vector3 localPosition = sounds.transform.localPosition;
                localPosition.x = -100;
                sounds.transform.localPosition = localPosition;
                optionsSound = 0;
            }
            else if (ray1.origin.x > transform.position.x)
            {
                Vector3 localPosition = sounds.transform.localPosition;
                localPosition.x = 0;
                sounds.transform.localPosition = localPosition;
                optionsSound = 100;
            }
        }
    }

    public virtual void  Main (){
    }

    /// <summary>
    /// Sets the starting mode when the type is first used; Start then replaces it with the saved
    /// value.
    /// </summary>
    static  window_options (){
        fullScrnMode = 0;
    }
}
