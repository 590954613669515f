/*
 * Drives a how-to-play hint window in three pages, shown when the static howPlayHint flag is set.
 * Each frame, Update casts a ray from the mouse and, once per opening, plays the show animation.
 * It then calls buttonOK, which tests the ray origin against rectangles around an OK button and a
 * next arrow to swap hover, pressed and normal textures. Page changes are a numeric state in
 * HPopacityOne, which Update turns into alpha fades on window2, window3 and pointer4, timed by
 * animBlocked. Sounds are requested by writing a code into music_sounds_match3.numSoundM3.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class m3_window_howPlay : MonoBehaviour
{
    /// <summary>
    /// Update plays the opening animation when this is true; releasing the mouse over OK sets it
    /// back to false.
    /// </summary>
    [System.NonSerialized]
    public static bool howPlayHint;
    /// <summary>
    /// Page state: 0 is the first page, 1 fades in page two, 2 rests on it, 3 fades in page three,
    /// 4 rests on it, and 5 fades back to 0. Update also handles 7 and 11.
    /// </summary>
    [System.NonSerialized]
    public static int HPopacityOne;

    /// <summary>
    /// Recomputed every frame in Update; only origin x and y are compared with button positions.
    /// </summary>
    private Ray ray1;

    /// <summary>
    /// True from a press over a button until the release; while set, hover textures are not
    /// refreshed, so the pressed texture stays.
    /// </summary>
    private bool click;
    /// <summary>
    /// Stops wStats_1 from restarting every frame while howPlayHint stays true.
    /// </summary>
    private bool animLock;
    private Transform OK;
    private Transform next;

    private Transform pointer1;
    private Transform pointer2;
    private Transform pointer3;
    private Transform pointer4;
    private Transform pointer5;
    private Transform pointer6;
    private Transform pointer7;
    private Transform pointer8;
    private Transform pointer9;

    private Transform window2;
    private Transform window3;
    private Transform window4;
    private Transform window4up;

    /// <summary>
    /// 0 means over neither button, 1 over OK, 2 over next, so the hover sound plays once per
    /// entry.
    /// </summary>
    private int soundOnce;
    /// <summary>
    /// Advanced by animBlocked and reset to 0 when a fade starts.
    /// </summary>
    private float opacityTime;

	/// <summary>
	/// Runs as a coroutine, so the child lookups finish before the first Update, but pointer
	/// animations start 0.1 s apart.
	/// </summary>
	public virtual IEnumerator Start () {
        OK = transform.Find("ok");
        next = transform.Find("next");

        pointer1 = transform.Find("pointer1_grp/pointer1");
        pointer2 = transform.Find("pointer2_grp/pointer2");
        pointer3 = transform.Find("pointer3_grp/pointer3");
        pointer4 = transform.Find("pointer4_grp/pointer4");

        window2 = transform.Find("window2");
        window3 = transform.Find("window3");
        
        // The later page layers start fully transparent, so only page one shows.
        window2.renderer.material.SetVector("_Color", new Vector4(1,1,1,0));

        pointer4.renderer.material.SetVector("_Color", new Vector4(1,1,1,0));

        window3.renderer.material.SetVector("_Color", new Vector4(1,1,1,0));
        pointer1.animation.Play("w_howPlay_pointer");
        yield return new WaitForSeconds(0.1f);
        pointer2.animation.Play("w_howPlay_pointer");
        yield return new WaitForSeconds(0.1f);
        pointer3.animation.Play("w_howPlay_pointer");
        HPopacityOne = 0;
    }
    
    /// <summary>
    /// Called every frame from Update; it handles hover, then press, then release for both buttons.
    /// </summary>
    public virtual void buttonOK()
    {
        if (!click) {
            // The OK hit box is 100 by 50 with strict bounds. With OK at (0,0), x must lie in
            // (-50,50). A point exactly at x = 50 matches neither branch, so the texture is left
            // unchanged.
            if (ray1.origin.x > OK.transform.position.x - 50
             && ray1.origin.x < OK.transform.position.x + 50
             && ray1.origin.y > OK.transform.position.y - 25
             && ray1.origin.y < OK.transform.position.y + 25) {
                OK.renderer.material.mainTexture = Resources.Load("windows_options/button_OK_active") as Texture;
                if (soundOnce != 1) { music_sounds_match3.numSoundM3 = 1; soundOnce = 1; }
            } else if (ray1.origin.x < OK.transform.position.x - 50
                    || ray1.origin.x > OK.transform.position.x + 50
                    || ray1.origin.y < OK.transform.position.y - 25
                    || ray1.origin.y > OK.transform.position.y + 25) { 
                OK.renderer.material.mainTexture = Resources.Load("windows_options/button_OK") as Texture;
            }

            // The next arrow uses a narrower 44 by 50 box.
            if (ray1.origin.x > next.transform.position.x - 22
                && ray1.origin.x < next.transform.position.x + 22
                && ray1.origin.y > next.transform.position.y - 25
                && ray1.origin.y < next.transform.position.y + 25) {
                next.renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerR_active") as Texture;
                if (soundOnce != 2) { music_sounds_match3.numSoundM3 = 1; soundOnce = 2; }
            } else if (ray1.origin.x < next.transform.position.x - 22
                       || ray1.origin.x > next.transform.position.x + 22
                       || ray1.origin.y < next.transform.position.y - 25
                       || ray1.origin.y > next.transform.position.y + 25) {
                next.renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerR") as Texture;
            }

           // Clearing soundOnce only off both buttons lets the hover sound play again on re-entry.
           if ((ray1.origin.x > OK.transform.position.x - 50
               && ray1.origin.x < OK.transform.position.x + 50
               && ray1.origin.y > OK.transform.position.y - 25
               && ray1.origin.y < OK.transform.position.y + 25)
               || (ray1.origin.x > next.transform.position.x - 22
               && ray1.origin.x < next.transform.position.x + 22
               && ray1.origin.y > next.transform.position.y - 25
               && ray1.origin.y < next.transform.position.y + 25)) {
           } else soundOnce = 0;
        }

        // A press registers only over a button; a press elsewhere leaves click false.
        if (Input.GetMouseButtonDown(0)) {           
            if (ray1.origin.x > OK.transform.position.x - 50
                && ray1.origin.x < OK.transform.position.x + 50
                && ray1.origin.y > OK.transform.position.y - 25
                && ray1.origin.y < OK.transform.position.y + 25) {
                OK.renderer.material.mainTexture = Resources.Load("windows_options/button_OK_pressed") as Texture;
                click = true;                
                music_sounds_match3.numSoundM3 = 2;
            } else if (ray1.origin.x > next.transform.position.x - 22
                       && ray1.origin.x < next.transform.position.x + 22
                       && ray1.origin.y > next.transform.position.y - 25
                       && ray1.origin.y < next.transform.position.y + 25) {
                next.renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerR_pressed") as Texture;
                click = true;                
                music_sounds_match3.numSoundM3 = 2;
            }
        }

        // The action depends on where the button is released, not where it was pressed; click is
        // cleared either way.
        if (Input.GetMouseButtonUp(0)) {
            if (ray1.origin.x > OK.transform.position.x - 50
                && ray1.origin.x < OK.transform.position.x + 50
                && ray1.origin.y > OK.transform.position.y - 25
                && ray1.origin.y < OK.transform.position.y + 25) {
                // Clearing howPlayHint and animLock lets the window be shown again later.
                animation.Play("wStats_2");
                howPlayHint = false;
                animLock = false;

                music_sounds_match3.numSoundM3 = 5;
            } else if (ray1.origin.x > next.transform.position.x - 22
                && ray1.origin.x < next.transform.position.x + 22
                && ray1.origin.y > next.transform.position.y - 25
                && ray1.origin.y < next.transform.position.y + 25) {
               // Only the resting states 0, 2 and 4 advance. A release during a fade changes
               // nothing but still plays the sound.
               if (HPopacityOne == 0) {
                   HPopacityOne = 1;
                   opacityTime = 0;
               } else if (HPopacityOne == 2) {
                   HPopacityOne = 3;
                   opacityTime = 0;
               } else if (HPopacityOne == 4) {
                   HPopacityOne = 5;
                   opacityTime = 0;
               } 

               music_sounds_match3.numSoundM3 = 10;
            }
            click = false;
        }
    }

    /// <summary>
    /// Adds the frame time to opacityTime and lerps; Mathf.Lerp clamps t to 0..1. With speed 1 and
    /// opacityTime 0.5, from 0 to 1 gives 0.5.
    /// </summary>
    public virtual float animBlocked ( float from, float to, float speed  ){
        float opacity;
        
        opacityTime += Time.deltaTime;
        opacity = Mathf.Lerp(from, to, speed * opacityTime);

        return opacity;
    }  

    public virtual void Update () {
        ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (howPlayHint && !animLock) {
            animation.Play("wStats_1");
            animLock = true;

            music_sounds_match3.numSoundM3 = 4;
        }
        buttonOK();
        if (HPopacityOne == 1) {
            // Both lines below call animBlocked, so opacityTime grows twice per frame here and the
            // fade lasts about half a second. The check runs before this frame's advance; clamping
            // keeps alpha at 1 meanwhile.
            if (opacityTime > 1) { HPopacityOne = 2; }
            window2.renderer.material.SetVector("_Color", new Vector4(1,1,1,animBlocked(0,1,1)));
            pointer4.renderer.material.SetVector("_Color", new Vector4(1,1,1,animBlocked(0,1,1)));
        } else if (HPopacityOne == 3) {
            if (opacityTime > 1) { HPopacityOne = 4; }
            window3.renderer.material.SetVector("_Color", new Vector4(1,1,1,animBlocked(0,1,1)));
        } else if (HPopacityOne == 5) {
            // Page two's layers vanish at once while window3 fades out, then the state returns to
            // page one.
            if (opacityTime > 1) { HPopacityOne = 0; }
            window2.renderer.material.SetVector("_Color", new Vector4(1,1,1,0));
            window3.renderer.material.SetVector("_Color", new Vector4(1,1,1,animBlocked(1,0,1)));
            pointer4.renderer.material.SetVector("_Color", new Vector4(1,1,1,0));
        } else if (HPopacityOne == 7) {
            // Hides all three layers.
            if (opacityTime > 1.5f) { HPopacityOne = 0; }
            window2.renderer.material.SetVector("_Color", new Vector4(1,1,1,0));
            window3.renderer.material.SetVector("_Color", new Vector4(1,1,1,0));
            pointer4.renderer.material.SetVector("_Color", new Vector4(1,1,1,0));
        } else if (HPopacityOne == 11) {
            // Jumps straight to the third page at full opacity without a fade.
            HPopacityOne = 4;
            window3.renderer.material.SetVector("_Color", new Vector4(1,1,1,1));
        }
    }
}
