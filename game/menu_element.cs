/*
 * Runs one item in a shop strip. Each instance places itself from curPos and a shared scroll
 * pointer. It becomes available once enough of the 14 shared buyElements entries hold a variant,
 * and on click it opens three small variant buttons. Hovering a button writes that variant into
 * menu_element_globals.buyElements as a preview and shows its price. Clicking calls elBuying,
 * which either buys at once or passes curBr, the variant and the price to h_wantBuy_window and
 * then waits in Update for that window's wWantBuy answer. Instances share state only through
 * static fields, so curBr and the wWantBuy codes decide which instance acts.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public class menu_element : MonoBehaviour{
    public Texture2D elementTexture;
    public Texture2D elementTextureActive;
    public Texture2D elementTextureLocked;
    /// <summary>
    /// Slot index in the strip: it sets the x position in Update and the unlock tier in buyLocked,
    /// where slots 0 to 3 are always open.
    /// </summary>
    public int curPos = 0;
    /// <summary>
    /// Prices of the three variants. elBuying charges the full price in house 0 and half,
    /// truncated, in any later house, and priceElem shows the same figures.
    /// </summary>
    public int price1 = 0;
    public int price2 = 0;
    public int price3 = 0;
    /// <summary>
    /// Identifier of this element. It is written to menu_element_globals.brightElem when the menu
    /// opens and to wwbData[0] when confirmation is requested, so only the instance whose curBr
    /// matches reacts to the window's answer.
    /// </summary>
    public int curBr = 0;
    [System.NonSerialized]
    public static bool shopElActive = false;
    private Transform elem;
    private Transform small1;
    private Transform small2;
    private Transform small3;
    private Transform move;
    private Transform bright;
    private Transform brightSmall;
    private Transform glow;
    /// <summary>
    /// Mouse ray rebuilt each frame the shop is not locked; only its origin x and y are compared
    /// with element positions, here and in buyLockedTexture.
    /// </summary>
    private Ray ray1;
    /// <summary>
    /// True while this element's three variant buttons are open; it drives the glow, the active
    /// texture and whether hover and clicks on the buttons count.
    /// </summary>
    private bool smallActive = false;
    /// <summary>
    /// One flag per variant button, 1 for the button under the pointer. elBuying reads it to pick
    /// the variant and price, and Update replaces it with a fresh array whenever the selection
    /// changes.
    /// </summary>
    private Array smallButtons = new Array(new object[] {
        0,
        0,
        0
    });
    /// <summary>
    /// Variant held in buyElements when the menu opened; chioceElem(curElem) puts it back after a
    /// hover preview is abandoned, cancelled or refused.
    /// </summary>
    private int curElem = 0;
    /// <summary>
    /// Unlock state: 0 before the first buyLockedTexture call, -1 once the locked texture is shown,
    /// 1 after buyLocked finds the element available. Nothing in this class lowers it again from 1.
    /// </summary>
    private int locked = 0;
    /// <summary>
    /// Scratch count of nonzero buyElements entries, rebuilt on each buyLocked call.
    /// </summary>
    private int countBuy = 0;
    private int countBuyLast = 0;
    /// <summary>
    /// Lets the new-item announcement in Update fire only once per instance.
    /// </summary>
    private bool speakOnce = true;
    /// <summary>
    /// True while the pointer is off the element. On entry, buyLockedTexture latches onTime so the
    /// hover pulse always starts at the middle of its wave.
    /// </summary>
    private bool onOverTime = true;
    private float onTime = 0.0f;
    /// <summary>
    /// Unlock state seen by a buyLocked call in the first half second; a later, different,
    /// non-negative value triggers the announcement in Update.
    /// </summary>
    private int firstLocked = 0;
    private Texture2D btnsmall1;
    private Texture2D btnsmall2;
    /// <summary>
    /// Last elementsPointer values used for the x layout and for the show/hide step. The start
    /// value 99 makes both run at their first chance unless the pointer itself is 99.
    /// </summary>
    private int prevPosX = 99;
    private int prevPosY = 99;
    private Transform priceObj;
    private Transform priceText1;
    private Transform priceText2;
    /// <summary>
    /// Last colour factor sent to the material, so SetVector is only called when the value changes.
    /// </summary>
    private float pevIntens = 0.0f;
    private float intensity = 1;
    private Array checkSBA = new Array(new object[] {
        0,
        0,
        0
    });
    /// <summary>
    /// Variant number (1 to 3) and charged price from the last elBuying call. They stay set after
    /// the buttons reset, and a confirmed purchase depends on this because elBuying(1) then runs
    /// with no button flagged.
    /// </summary>
    private int numBuying;
    private int localPrice;
    /// <summary>
    /// checkNew and checkNewTime schedule a buyLocked pass 0.2 s after load and again after each
    /// positive wWantBuy value.
    /// </summary>
    private bool checkNew = true;
    /// <summary>
    /// Sound guards. soundOnce holds the hovered row (1 to 3), 0 for none, or 11 right after a
    /// purchase click. soundOnce2 is 4 after the hover sound and 5 after the open sound, so each
    /// sound plays once per state change.
    /// </summary>
    private int soundOnce = 0;
    private int soundOnce2 = 0;
    private float checkNewTime = 0.0f;
    /// <summary>
    /// Seconds since the menu opened; clicks within 0.1 s of opening are not treated as purchases.
    /// </summary>
    private float clickDelay = 0.0f;
    /// <summary>
    /// Seconds counted toward the 2 s wait before the new-item announcement.
    /// </summary>
    private float newDelay = 0.0f;
    public virtual void Start (){
        // Active and normal small-button textures, swapped in by SBA.
        btnsmall1 = (Texture2D)Resources.Load("house_location/textures/gui/button_small_active");
        btnsmall2 = (Texture2D)Resources.Load("house_location/textures/gui/button_small");
        elem = transform.Find("move/element");
        small1 = transform.Find("move/small1");
        small2 = transform.Find("move/small2");
        small3 = transform.Find("move/small3");
        move = transform.Find("move");
        bright = transform.Find("move/bright");
        brightSmall = transform.Find("move/bright_sm");
        glow = transform.Find("move/p_glow");
        // The glow emits only while the variant buttons are open; Update keeps it in step with
        // smallActive.
        glow.GetComponent<ParticleSystem>().enableEmission = false;
        priceObj = transform.Find("move/priceElem");
        priceText1 = transform.Find("move/priceElem/priceText");
        priceText2 = transform.Find("move/priceElem/priceText_shadow");
        // Both highlight overlays start at z 150; brightBuy brings them forward to z -5 once the
        // element holds a variant.
        Vector3 brightPos = bright.transform.localPosition;
        brightPos.z = 150;
        bright.transform.localPosition = brightPos;
        Vector3 brightSmallPos = brightSmall.transform.localPosition;
        brightSmallPos.z = 150;
        brightSmall.transform.localPosition = brightSmallPos;
        // Hides the price label and fills it with price1 for the current house.
        priceElem(false, 1);
    }
    /// <summary>
    /// Called every frame from Update to set texture and brightness from the unlock and menu state.
    /// While locked is -1 neither main branch runs, so the locked texture stays.
    /// </summary>
    public virtual void buyLockedTexture (){
        // First call only: shows the locked texture and moves locked to -1; buyLocked later raises
        // it to 1 when the element becomes available.
        if (locked == 0) {
            elem.renderer.material.mainTexture = elementTextureLocked;
            locked = -1;
        }
        if (!smallActive && locked > 0) {
            elem.renderer.material.mainTexture = elementTexture;
            // The hover box spans x from -38 to +72 and y from -30 to +30 around the element.
            // Outside it, brightness returns to 1 and both sound guards are cleared so the hover
            // sound can play again.
            if (!(!(ray1.origin.x <= (elem.transform.position.x - 38)) && !(ray1.origin.x >= (elem.transform.position.x + 72)) && !(ray1.origin.y <= (elem.transform.position.y - 30)) && !(ray1.origin.y >= (elem.transform.position.y + 30)) && locked > 0 && !smallActive)) {
                intensity = 1;
                onOverTime = true;
                if (!smallActive) {
                    soundOnce2 = 0;
                    soundOnce = 0;
                }

            } else {
                // Latches the entry time once per hover, so the pulse phase counts from entry.
                if (onOverTime) {
                    onTime = Time.timeSinceLevelLoad;
                    onOverTime = false;
                }
                // Brightness pulses between 1.0 and 1.28 with a 2 s period. At entry sin(0) = 0
                // gives 1.14, and half a second later it peaks at 1.28.
                intensity = 1.14f + 0.14f * Mathf.Sin((Time.timeSinceLevelLoad - onTime) * 3.1415927f);
                // Plays the hover sound once per entry, but not right after a purchase click,
                // which leaves soundOnce at 11.
                if (soundOnce2 != 4 && soundOnce != 11) {
                    music_sounds.numSound = 12;
                    soundOnce2 = 4;
                }

            }
            if (pevIntens != intensity) {
                elem.renderer.material.SetVector("_Color", new Vector4(intensity, intensity, intensity, 1));
                pevIntens = intensity;
            }

        } else if (smallActive && locked > 0) {
            // With the buttons open the element uses its active texture at a fixed 1.1 brightness
            // and plays the open sound once.
            elem.renderer.material.mainTexture = elementTextureActive;
            if (pevIntens != 1.1f) {
                elem.renderer.material.SetVector("_Color", new Vector4(1.1f, 1.1f, 1.1f, 1));
                pevIntens = 1.1f;
            }
            if (soundOnce2 != 5) {
                music_sounds.numSound = 13;
                soundOnce2 = 5;
            }
        }
    }
    /// <summary>
    /// Decides availability from the slot and from how many of the 14 shared buyElements entries
    /// hold a variant. It only acts while wWantBuy is 0, so nothing changes while a purchase window
    /// or its result code is pending.
    /// </summary>
    public virtual void buyLocked (){
        if (h_wantBuy_window.wWantBuy == 0) {
            // Slots 0 to 3 are always unlocked.
            if (curPos == 0 || curPos == 1 || curPos == 2 || curPos == 3) {
                locked = 1;
                countBuyLast = 4;
            } else if (curPos > 3) {
                // Counts entries above 0 across all 14 elements.
                for (int q = 0; q < 14; q++) {
                    if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[q], 0))) {
                        countBuy += 1;
                    }
                }
                // Each pair of slots needs two more chosen elements than the pair before: slots
                // 4-5 need 4, 6-7 need 6, 8-9 need 8, 10-11 need 10, and any higher slot needs 12.
                // For example, curPos 7 with six nonzero entries gives countBuy 6 and unlocks.
                if (curPos == 4 || curPos == 5) {
                    if (countBuy >= 4) {
                        locked = 1;
                        countBuyLast = 6;
                    }
                } else if (curPos == 6 || curPos == 7) {
                    if (countBuy >= 6) {
                        locked = 1;
                        countBuyLast = 8;
                    }
                } else if (curPos == 8 || curPos == 9) {
                    if (countBuy >= 8) {
                        locked = 1;
                        countBuyLast = 10;
                    }
                } else if (curPos == 10 || curPos == 11) {
                    if (countBuy >= 10) {
                        locked = 1;
                        countBuyLast = 12;
                    }
                } else if (countBuy >= 12) {
                    locked = 1;
                    countBuyLast = 0;
                }
                // When all 14 entries hold a variant, the current house advances one save flag,
                // each only from its expected previous value so it happens once. House 0 sets
                // PlayerOptions[6] element 1 from 0 to 1. House 1 moves it from 1 to 2, with
                // wizard speech 3 and animation 13. House 2 sets achOptions[0] element 1 from 0 to
                // 1 and raises newAcheve. Every branch requests a save.
                if (countBuy == 14) {
                    if (EnterYourName.currentHouse == 0 && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(saveGame.PlayerOptions[6], string.Empty, new object[] {1}), 0)) {
                        RuntimeServices.SetSlice(saveGame.PlayerOptions[6], string.Empty, new object[] {1, 1});
                        saveGame.mustSave = 4;
                    } else if (EnterYourName.currentHouse == 1 && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(saveGame.PlayerOptions[6], string.Empty, new object[] {1}), 1)) {
                        RuntimeServices.SetSlice(saveGame.PlayerOptions[6], string.Empty, new object[] {1, 2});
                        h_wizard.wizardSpeak = 3;
                        h_wizard.wizardAnims = 13;
                        saveGame.mustSave = 4;
                    } else if (EnterYourName.currentHouse == 2 && RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(saveGame.achOptions[0], string.Empty, new object[] {1}), 0)) {
                        RuntimeServices.SetSlice(saveGame.achOptions[0], string.Empty, new object[] {1, 1});
                        h_wizard.wizardAnims = 13;
                        h_menu_shop.newAcheve = true;
                        saveGame.mustSave = 4;
                    }
                }
            }
            // Only a call in the first half second records the starting state that the
            // announcement in Update compares against.
            if (!(Time.timeSinceLevelLoad >= 0.5f)) {
                firstLocked = locked;
            }
        }
        // countBuy is a field, so it must be cleared or the next call would add onto this count.
        countBuy = 0;
    }
    /// <summary>
    /// Shows each of buttons 1 to 3 as active (btnsmall1) when its argument is nonzero and as
    /// normal (btnsmall2) when it is 0.
    /// </summary>
    private void SBA (int active1, int active2, int active3){
        if (active1 == 0) {
            small1.renderer.material.mainTexture = btnsmall2;
        } else {
            small1.renderer.material.mainTexture = btnsmall1;
        }
        if (active2 == 0) {
            small2.renderer.material.mainTexture = btnsmall2;
        } else {
            small2.renderer.material.mainTexture = btnsmall1;
        }
        if (active3 == 0) {
            small3.renderer.material.mainTexture = btnsmall2;
        } else {
            small3.renderer.material.mainTexture = btnsmall1;
        }
    }
    /// <summary>
    /// Writes a variant into the buyElements entry for this element, found by the name of
    /// elementTexture (14 names, indexes 0 to 13); an unlisted name changes nothing. Update uses it
    /// to preview a hovered variant and to restore curElem.
    /// </summary>
    public virtual void chioceElem (int variant){
        if (elementTexture.name == "buy_clock") {
            menu_element_globals.buyElements[0] = variant;
        } else if (elementTexture.name == "buy_column") {
            menu_element_globals.buyElements[1] = variant;
        } else if (elementTexture.name == "buy_door") {
            menu_element_globals.buyElements[2] = variant;
        } else if (elementTexture.name == "buy_elements") {
            menu_element_globals.buyElements[3] = variant;
        } else if (elementTexture.name == "buy_flowers") {
            menu_element_globals.buyElements[4] = variant;
        } else if (elementTexture.name == "buy_ground") {
            menu_element_globals.buyElements[5] = variant;
        } else if (elementTexture.name == "buy_lamps") {
            menu_element_globals.buyElements[6] = variant;
        } else if (elementTexture.name == "buy_roof") {
            menu_element_globals.buyElements[7] = variant;
        } else if (elementTexture.name == "buy_stairs") {
            menu_element_globals.buyElements[8] = variant;
        } else if (elementTexture.name == "buy_steps") {
            menu_element_globals.buyElements[9] = variant;
        } else if (elementTexture.name == "buy_walls") {
            menu_element_globals.buyElements[10] = variant;
        } else if (elementTexture.name == "buy_window") {
            menu_element_globals.buyElements[11] = variant;
        } else if (elementTexture.name == "buy_wps") {
            menu_element_globals.buyElements[12] = variant;
        } else if (elementTexture.name == "buy_wps_ground") {
            menu_element_globals.buyElements[13] = variant;
        }
    }
    /// <summary>
    /// If this element's buyElements entry is above 0, brings both overlays forward to z -5, spawns
    /// the element's effect through buyFX and moves bright_sm to the chosen variant's row. With an
    /// entry of 0, or an unlisted texture name, nothing changes.
    /// </summary>
    public virtual void brightBuy (){
        if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_clock") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[0], 0))) {
            Vector3 brightPos = bright.transform.localPosition;
            brightPos.z = -5;
            bright.transform.localPosition = brightPos;
            buyFX("buy_clock");
            Vector3 brightSmallPos = brightSmall.transform.localPosition;
            brightSmallPos.z = -5;
            brightSmall.transform.localPosition = brightSmallPos;
            // Row y is 44 - 22 * variant: variant 1 gives 22, 2 gives 0 and 3 gives -22, matching
            // the top, middle and bottom button rows tested in Update.
            brightSmallPos.y = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", 44, RuntimeServices.InvokeBinaryOperator("op_Multiply", 22, menu_element_globals.buyElements[0])));
            brightSmall.transform.localPosition = brightSmallPos;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_column") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[1], 0))) {
            Vector3 brightPos = bright.transform.localPosition;
            brightPos.z = -5;
            bright.transform.localPosition = brightPos;
            buyFX("buy_column");
            Vector3 brightSmallPos = brightSmall.transform.localPosition;
            brightSmallPos.z = -5;
            brightSmall.transform.localPosition = brightSmallPos;
            brightSmallPos.y = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", 44, RuntimeServices.InvokeBinaryOperator("op_Multiply", 22, menu_element_globals.buyElements[1])));
            brightSmall.transform.localPosition = brightSmallPos;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_door") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[2], 0))) {
            Vector3 brightPos = bright.transform.localPosition;
            brightPos.z = -5;
            bright.transform.localPosition = brightPos;
            buyFX("buy_door");
            Vector3 brightSmallPos = brightSmall.transform.localPosition;
            brightSmallPos.z = -5;
            brightSmall.transform.localPosition = brightSmallPos;
            brightSmallPos.y = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", 44, RuntimeServices.InvokeBinaryOperator("op_Multiply", 22, menu_element_globals.buyElements[2])));
            brightSmall.transform.localPosition = brightSmallPos;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_elements") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[3], 0))) {
            Vector3 brightPos = bright.transform.localPosition;
            brightPos.z = -5;
            bright.transform.localPosition = brightPos;
            buyFX("buy_elements");
            Vector3 brightSmallPos = brightSmall.transform.localPosition;
            brightSmallPos.z = -5;
            brightSmall.transform.localPosition = brightSmallPos;
            brightSmallPos.y = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", 44, RuntimeServices.InvokeBinaryOperator("op_Multiply", 22, menu_element_globals.buyElements[3])));
            brightSmall.transform.localPosition = brightSmallPos;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_flowers") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[4], 0))) {
            Vector3 brightPos = bright.transform.localPosition;
            brightPos.z = -5;
            bright.transform.localPosition = brightPos;
            buyFX("buy_flowers");
            Vector3 brightSmallPos = brightSmall.transform.localPosition;
            brightSmallPos.z = -5;
            brightSmall.transform.localPosition = brightSmallPos;
            brightSmallPos.y = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", 44, RuntimeServices.InvokeBinaryOperator("op_Multiply", 22, menu_element_globals.buyElements[4])));
            brightSmall.transform.localPosition = brightSmallPos;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_ground") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[5], 0))) {
            Vector3 brightPos = bright.transform.localPosition;
            brightPos.z = -5;
            bright.transform.localPosition = brightPos;
            buyFX("buy_ground");
            Vector3 brightSmallPos = brightSmall.transform.localPosition;
            brightSmallPos.z = -5;
            brightSmall.transform.localPosition = brightSmallPos;
            brightSmallPos.y = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", 44, RuntimeServices.InvokeBinaryOperator("op_Multiply", 22, menu_element_globals.buyElements[5])));
            brightSmall.transform.localPosition = brightSmallPos;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_lamps") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[6], 0))) {
            Vector3 brightPos = bright.transform.localPosition;
            brightPos.z = -5;
            bright.transform.localPosition = brightPos;
            buyFX("buy_lamps");
            Vector3 brightSmallPos = brightSmall.transform.localPosition;
            brightSmallPos.z = -5;
            brightSmall.transform.localPosition = brightSmallPos;
            brightSmallPos.y = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", 44, RuntimeServices.InvokeBinaryOperator("op_Multiply", 22, menu_element_globals.buyElements[6])));
            brightSmall.transform.localPosition = brightSmallPos;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_roof") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[7], 0))) {
            Vector3 brightPos = bright.transform.localPosition;
            brightPos.z = -5;
            bright.transform.localPosition = brightPos;
            buyFX("buy_roof");
            Vector3 brightSmallPos = brightSmall.transform.localPosition;
            brightSmallPos.z = -5;
            brightSmall.transform.localPosition = brightSmallPos;
            brightSmallPos.y = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", 44, RuntimeServices.InvokeBinaryOperator("op_Multiply", 22, menu_element_globals.buyElements[7])));
            brightSmall.transform.localPosition = brightSmallPos;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_stairs") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[8], 0))) {
            Vector3 brightPos = bright.transform.localPosition;
            brightPos.z = -5;
            bright.transform.localPosition = brightPos;
            buyFX("buy_stairs");
            Vector3 brightSmallPos = brightSmall.transform.localPosition;
            brightSmallPos.z = -5;
            brightSmall.transform.localPosition = brightSmallPos;
            brightSmallPos.y = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", 44, RuntimeServices.InvokeBinaryOperator("op_Multiply", 22, menu_element_globals.buyElements[8])));
            brightSmall.transform.localPosition = brightSmallPos;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_steps") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[9], 0))) {
            Vector3 brightPos = bright.transform.localPosition;
            brightPos.z = -5;
            bright.transform.localPosition = brightPos;
            buyFX("buy_steps");
            Vector3 brightSmallPos = brightSmall.transform.localPosition;
            brightSmallPos.z = -5;
            brightSmall.transform.localPosition = brightSmallPos;
            brightSmallPos.y = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", 44, RuntimeServices.InvokeBinaryOperator("op_Multiply", 22, menu_element_globals.buyElements[9])));
            brightSmall.transform.localPosition = brightSmallPos;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_walls") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[10], 0))) {
            Vector3 brightPos = bright.transform.localPosition;
            brightPos.z = -5;
            bright.transform.localPosition = brightPos;
            buyFX("buy_walls");
            Vector3 brightSmallPos = brightSmall.transform.localPosition;
            brightSmallPos.z = -5;
            brightSmall.transform.localPosition = brightSmallPos;
            brightSmallPos.y = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", 44, RuntimeServices.InvokeBinaryOperator("op_Multiply", 22, menu_element_globals.buyElements[10])));
            brightSmall.transform.localPosition = brightSmallPos;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_window") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[11], 0))) {
            Vector3 brightPos = bright.transform.localPosition;
            brightPos.z = -5;
            bright.transform.localPosition = brightPos;
            buyFX("buy_window");
            Vector3 brightSmallPos = brightSmall.transform.localPosition;
            brightSmallPos.z = -5;
            brightSmall.transform.localPosition = brightSmallPos;
            brightSmallPos.y = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", 44, RuntimeServices.InvokeBinaryOperator("op_Multiply", 22, menu_element_globals.buyElements[11])));
            brightSmall.transform.localPosition = brightSmallPos;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_wps") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[12], 0))) {
            Vector3 brightPos = bright.transform.localPosition;
            brightPos.z = -5;
            bright.transform.localPosition = brightPos;
            buyFX("buy_wps");
            Vector3 brightSmallPos = brightSmall.transform.localPosition;
            brightSmallPos.z = -5;
            brightSmall.transform.localPosition = brightSmallPos;
            brightSmallPos.y = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", 44, RuntimeServices.InvokeBinaryOperator("op_Multiply", 22, menu_element_globals.buyElements[12])));
            brightSmall.transform.localPosition = brightSmallPos;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_wps_ground") && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[13], 0))) {
            Vector3 brightPos = bright.transform.localPosition;
            brightPos.z = -5;
            bright.transform.localPosition = brightPos;
            buyFX("buy_wps_ground");
            Vector3 brightSmallPos = brightSmall.transform.localPosition;
            brightSmallPos.z = -5;
            brightSmall.transform.localPosition = brightSmallPos;
            brightSmallPos.y = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Subtraction", 44, RuntimeServices.InvokeBinaryOperator("op_Multiply", 22, menu_element_globals.buyElements[13])));
            brightSmall.transform.localPosition = brightSmallPos;
        }
    }
    /// <summary>
    /// Skips the effect in the first half second, so the brightBuy calls Update makes during the
    /// first 0.2 s restore highlights without effects. Later it loads the prefab at
    /// "house_location/" + path and instantiates it.
    /// </summary>
    public virtual void buyFX (string path){
        if (Time.timeSinceLevelLoad <= 0.5f) {
        } else {
            string fullPath = RuntimeServices.op_Addition("house_location/", path);
            GameObject fx = (GameObject)Resources.Load(fullPath);
            Object.Instantiate(fx);
        }
    }
    /// <summary>
    /// Plays the left or right slide animation on the move child while the matching shared flag is
    /// set; the left flag wins if both are set.
    /// </summary>
    public virtual void moveAnim (){
        if (menu_element_globals.MooveAnimL) {
            move.animation.Play("GUI_shop_buy_moveL");
        } else if (menu_element_globals.MooveAnimR) {
            move.animation.Play("GUI_shop_buy_moveR");
        }
    }
    /// <summary>
    /// Handles a purchase click (wwb 0) or a purchase confirmed in the window (wwb 1). It takes the
    /// variant and price from smallButtons and checks whether that variant is already owned for
    /// this house. Then it buys at once, opens the confirmation window, or restores the previous
    /// variant and has the wizard comment.
    /// </summary>
    public virtual void elBuying (int wwb){
        // House 0 pays the full price; any later house pays half, cast to int, so 75 becomes 37.
        // If no button is flagged, numBuying and localPrice keep the values from the previous
        // call.
        if (RuntimeServices.EqualityOperator(smallButtons[0], 1) && EnterYourName.currentHouse == 0) {
            numBuying = 1;
            localPrice = price1;
        } else if (RuntimeServices.EqualityOperator(smallButtons[1], 1) && EnterYourName.currentHouse == 0) {
            numBuying = 2;
            localPrice = price2;
        } else if (RuntimeServices.EqualityOperator(smallButtons[2], 1) && EnterYourName.currentHouse == 0) {
            numBuying = 3;
            localPrice = price3;
        }
        if (RuntimeServices.EqualityOperator(smallButtons[0], 1) && EnterYourName.currentHouse > 0) {
            numBuying = 1;
            localPrice = (int)(price1 * 0.5f);
        } else if (RuntimeServices.EqualityOperator(smallButtons[1], 1) && EnterYourName.currentHouse > 0) {
            numBuying = 2;
            localPrice = (int)(price2 * 0.5f);
        } else if (RuntimeServices.EqualityOperator(smallButtons[2], 1) && EnterYourName.currentHouse > 0) {
            numBuying = 3;
            localPrice = (int)(price3 * 0.5f);
        }
        // already becomes 1 when this element's shopOptions row, at position currentHouse + 1,
        // already holds the selected variant number.
        int already = 0;
        if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_clock") && RuntimeServices.EqualityOperator(numBuying, RuntimeServices.GetSlice(saveGame.shopOptions[0], string.Empty, new object[] {EnterYourName.currentHouse + 1}))) {
            already = 1;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_column") && RuntimeServices.EqualityOperator(numBuying, RuntimeServices.GetSlice(saveGame.shopOptions[1], string.Empty, new object[] {EnterYourName.currentHouse + 1}))) {
            already = 1;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_door") && RuntimeServices.EqualityOperator(numBuying, RuntimeServices.GetSlice(saveGame.shopOptions[2], string.Empty, new object[] {EnterYourName.currentHouse + 1}))) {
            already = 1;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_elements") && RuntimeServices.EqualityOperator(numBuying, RuntimeServices.GetSlice(saveGame.shopOptions[3], string.Empty, new object[] {EnterYourName.currentHouse + 1}))) {
            already = 1;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_flowers") && RuntimeServices.EqualityOperator(numBuying, RuntimeServices.GetSlice(saveGame.shopOptions[4], string.Empty, new object[] {EnterYourName.currentHouse + 1}))) {
            already = 1;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_ground") && RuntimeServices.EqualityOperator(numBuying, RuntimeServices.GetSlice(saveGame.shopOptions[5], string.Empty, new object[] {EnterYourName.currentHouse + 1}))) {
            already = 1;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_lamps") && RuntimeServices.EqualityOperator(numBuying, RuntimeServices.GetSlice(saveGame.shopOptions[6], string.Empty, new object[] {EnterYourName.currentHouse + 1}))) {
            already = 1;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_roof") && RuntimeServices.EqualityOperator(numBuying, RuntimeServices.GetSlice(saveGame.shopOptions[7], string.Empty, new object[] {EnterYourName.currentHouse + 1}))) {
            already = 1;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_stairs") && RuntimeServices.EqualityOperator(numBuying, RuntimeServices.GetSlice(saveGame.shopOptions[8], string.Empty, new object[] {EnterYourName.currentHouse + 1}))) {
            already = 1;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_steps") && RuntimeServices.EqualityOperator(numBuying, RuntimeServices.GetSlice(saveGame.shopOptions[9], string.Empty, new object[] {EnterYourName.currentHouse + 1}))) {
            already = 1;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_walls") && RuntimeServices.EqualityOperator(numBuying, RuntimeServices.GetSlice(saveGame.shopOptions[10], string.Empty, new object[] {EnterYourName.currentHouse + 1}))) {
            already = 1;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_window") && RuntimeServices.EqualityOperator(numBuying, RuntimeServices.GetSlice(saveGame.shopOptions[11], string.Empty, new object[] {EnterYourName.currentHouse + 1}))) {
            already = 1;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_wps") && RuntimeServices.EqualityOperator(numBuying, RuntimeServices.GetSlice(saveGame.shopOptions[12], string.Empty, new object[] {EnterYourName.currentHouse + 1}))) {
            already = 1;
        } else if (RuntimeServices.EqualityOperator(elementTexture.name, "buy_wps_ground") && RuntimeServices.EqualityOperator(numBuying, RuntimeServices.GetSlice(saveGame.shopOptions[13], string.Empty, new object[] {EnterYourName.currentHouse + 1}))) {
            already = 1;
        }
        // An immediate purchase needs enough points, an unowned variant, and either the window's
        // hide flag or wwb 1.
        if (match3.allPointsCount >= localPrice) {
            if (h_wantBuy_window.wWantBuyHide || wwb == 1) {
                if (already == 0) {
                    // wWantBuy 4 marks a completed purchase, and Update later clears it after its
                    // delayed buyLocked pass. brightBuy sees the variant the hover preview already
                    // wrote.
                    h_wizard.wizardAnims = 5;
                    h_wantBuy_window.wWantBuy = 4;
                    brightBuy();
                    menu_element_globals.brightElem = 99;
                    // Points are deducted and the new total is stored in PlayerOptions[7] element
                    // 1 before the variant is recorded.
                    match3.allPointsCount -= localPrice;
                    RuntimeServices.SetSlice(saveGame.PlayerOptions[7], string.Empty, new object[] {1, match3.allPointsCount});
                    // The variant goes both to the live buyElements entry and to this house's
                    // position in shopOptions, and then a save is requested.
                    if (elementTexture.name == "buy_clock") {
                        menu_element_globals.buyElements[0] = numBuying;
                        RuntimeServices.SetSlice(saveGame.shopOptions[0], string.Empty, new object[] {EnterYourName.currentHouse + 1, numBuying});
                    } else if (elementTexture.name == "buy_column") {
                        menu_element_globals.buyElements[1] = numBuying;
                        RuntimeServices.SetSlice(saveGame.shopOptions[1], string.Empty, new object[] {EnterYourName.currentHouse + 1, numBuying});
                    } else if (elementTexture.name == "buy_door") {
                        menu_element_globals.buyElements[2] = numBuying;
                        RuntimeServices.SetSlice(saveGame.shopOptions[2], string.Empty, new object[] {EnterYourName.currentHouse + 1, numBuying});
                    } else if (elementTexture.name == "buy_elements") {
                        menu_element_globals.buyElements[3] = numBuying;
                        RuntimeServices.SetSlice(saveGame.shopOptions[3], string.Empty, new object[] {EnterYourName.currentHouse + 1, numBuying});
                    } else if (elementTexture.name == "buy_flowers") {
                        menu_element_globals.buyElements[4] = numBuying;
                        RuntimeServices.SetSlice(saveGame.shopOptions[4], string.Empty, new object[] {EnterYourName.currentHouse + 1, numBuying});
                    } else if (elementTexture.name == "buy_ground") {
                        menu_element_globals.buyElements[5] = numBuying;
                        RuntimeServices.SetSlice(saveGame.shopOptions[5], string.Empty, new object[] {EnterYourName.currentHouse + 1, numBuying});
                    } else if (elementTexture.name == "buy_lamps") {
                        menu_element_globals.buyElements[6] = numBuying;
                        RuntimeServices.SetSlice(saveGame.shopOptions[6], string.Empty, new object[] {EnterYourName.currentHouse + 1, numBuying});
                    } else if (elementTexture.name == "buy_roof") {
                        menu_element_globals.buyElements[7] = numBuying;
                        RuntimeServices.SetSlice(saveGame.shopOptions[7], string.Empty, new object[] {EnterYourName.currentHouse + 1, numBuying});
                    } else if (elementTexture.name == "buy_stairs") {
                        menu_element_globals.buyElements[8] = numBuying;
                        RuntimeServices.SetSlice(saveGame.shopOptions[8], string.Empty, new object[] {EnterYourName.currentHouse + 1, numBuying});
                    } else if (elementTexture.name == "buy_steps") {
                        menu_element_globals.buyElements[9] = numBuying;
                        RuntimeServices.SetSlice(saveGame.shopOptions[9], string.Empty, new object[] {EnterYourName.currentHouse + 1, numBuying});
                    } else if (elementTexture.name == "buy_walls") {
                        menu_element_globals.buyElements[10] = numBuying;
                        RuntimeServices.SetSlice(saveGame.shopOptions[10], string.Empty, new object[] {EnterYourName.currentHouse + 1, numBuying});
                    } else if (elementTexture.name == "buy_window") {
                        menu_element_globals.buyElements[11] = numBuying;
                        RuntimeServices.SetSlice(saveGame.shopOptions[11], string.Empty, new object[] {EnterYourName.currentHouse + 1, numBuying});
                    } else if (elementTexture.name == "buy_wps") {
                        menu_element_globals.buyElements[12] = numBuying;
                        RuntimeServices.SetSlice(saveGame.shopOptions[12], string.Empty, new object[] {EnterYourName.currentHouse + 1, numBuying});
                    } else if (elementTexture.name == "buy_wps_ground") {
                        menu_element_globals.buyElements[13] = numBuying;
                        RuntimeServices.SetSlice(saveGame.shopOptions[13], string.Empty, new object[] {EnterYourName.currentHouse + 1, numBuying});
                    }
                    saveGame.mustSave = 4;
                    return ;
                }
            }
        }
        // Otherwise, on a plain click with enough points and an unowned variant, the window opens
        // (wWantBuy 1) with curBr, variant and price in wwbData for Update to match later.
        if (match3.allPointsCount >= localPrice && !h_wantBuy_window.wWantBuyHide && wwb == 0 && already == 0) {
            h_wantBuy_window.wWantBuy = 1;
            h_wantBuy_window.wwbData[0] = curBr;
            h_wantBuy_window.wwbData[1] = numBuying;
            h_wantBuy_window.wwbData[2] = localPrice;
        } else if (already == 1) {
            chioceElem(curElem);
            h_wizard.wizardSpeak = 9;
            menu_element_globals.brightElem = 99;
        } else {
            chioceElem(curElem);
            h_wizard.wizardSpeak = 1;
            menu_element_globals.brightElem = 99;
        }
    }
    /// <summary>
    /// Moves the price label to y 58 when visible or to -222 when not. It writes price1, price2 or
    /// price3 (index 1 to 3) into both the text and its shadow. Houses after 0 see the price
    /// divided by 2 with integer division, which matches what elBuying charges. Any other index
    /// changes only the position.
    /// </summary>
    public virtual void priceElem (bool visible, int index){
        if (visible) {
            Vector3 priceShownPos = priceObj.transform.localPosition;
            priceShownPos.y = 58;
            priceObj.transform.localPosition = priceShownPos;
        } else if (!(visible)) {
            Vector3 priceHiddenPos = priceObj.transform.localPosition;
            priceHiddenPos.y = -222;
            priceObj.transform.localPosition = priceHiddenPos;
        }
        if (index == 1) {
            if (EnterYourName.currentHouse == 0) {
                ((TextMesh)(priceText1.GetComponent(typeof(TextMesh)))).text = RuntimeServices.op_Addition("", price1);
                ((TextMesh)(priceText2.GetComponent(typeof(TextMesh)))).text = RuntimeServices.op_Addition("", price1);
            } else if (EnterYourName.currentHouse > 0) {
                ((TextMesh)(priceText1.GetComponent(typeof(TextMesh)))).text = RuntimeServices.op_Addition("", price1 / 2);
                ((TextMesh)(priceText2.GetComponent(typeof(TextMesh)))).text = RuntimeServices.op_Addition("", price1 / 2);
            }
        } else if (index == 2) {
            if (EnterYourName.currentHouse == 0) {
                ((TextMesh)(priceText1.GetComponent(typeof(TextMesh)))).text = RuntimeServices.op_Addition("", price2);
                ((TextMesh)(priceText2.GetComponent(typeof(TextMesh)))).text = RuntimeServices.op_Addition("", price2);
            } else if (EnterYourName.currentHouse > 0) {
                ((TextMesh)(priceText1.GetComponent(typeof(TextMesh)))).text = RuntimeServices.op_Addition("", price2 / 2);
                ((TextMesh)(priceText2.GetComponent(typeof(TextMesh)))).text = RuntimeServices.op_Addition("", price2 / 2);
            }
        } else if (index == 3) {
            if (EnterYourName.currentHouse == 0) {
                ((TextMesh)(priceText1.GetComponent(typeof(TextMesh)))).text = RuntimeServices.op_Addition("", price3);
                ((TextMesh)(priceText2.GetComponent(typeof(TextMesh)))).text = RuntimeServices.op_Addition("", price3);
            } else if (EnterYourName.currentHouse > 0) {
                ((TextMesh)(priceText1.GetComponent(typeof(TextMesh)))).text = RuntimeServices.op_Addition("", price3 / 2);
                ((TextMesh)(priceText2.GetComponent(typeof(TextMesh)))).text = RuntimeServices.op_Addition("", price3 / 2);
            }
        }
    }
    /// <summary>
    /// Per-frame driver; everything except the click timer is skipped while menuShopLock is set.
    /// Layout and clicks run first, then hover on the buttons, then window answers, the delayed
    /// buyLocked pass, the announcement, and finally textures and animation.
    /// </summary>
    public virtual void Update (){
        // Accumulates even while the shop is locked.
        clickDelay += Time.deltaTime;
        if (!h_menu_shop.menuShopLock) {
            ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Places the element only when the shared pointer changes: x = (curPos +
            // elementsPointer) * 118 - 250. So curPos 2 sits at -14 with pointer 0 and at -132
            // with pointer -1.
            if (prevPosX != menu_element_globals.elementsPointer) {
                Vector3 pos = transform.position;
                pos.x = ((curPos + menu_element_globals.elementsPointer) * 118) - 250;
                transform.position = pos;
                prevPosX = menu_element_globals.elementsPointer;
            }
            // Showing, hiding and all mouse handling wait until a second after the level loads.
            if (!(Time.timeSinceLevelLoad <= 1)) {
                // Elements at x -368 or less, or beyond 222, drop to y -777; the rest sit at y
                // -316. This also runs once per pointer change, tracked separately by prevPosY.
                if (elem.transform.position.x <= -368 || !(elem.transform.position.x <= 222)) {
                    if (prevPosY != menu_element_globals.elementsPointer) {
                        Vector3 hiddenPos = transform.localPosition;
                        hiddenPos.y = -777;
                        transform.localPosition = hiddenPos;
                        prevPosY = menu_element_globals.elementsPointer;
                    }
                } else if (elem.transform.position.x > -368 || !(elem.transform.position.x > 222)) {
                    if (prevPosY != menu_element_globals.elementsPointer) {
                        Vector3 shownPos = transform.localPosition;
                        shownPos.y = -316;
                        transform.localPosition = shownPos;
                        prevPosY = menu_element_globals.elementsPointer;
                    }
                }
                // The large highlight is drawn only while the element's x lies from -368 up to
                // just under 220.
                if (transform.position.x >= 220 || !(transform.position.x >= -368)) {
                    bright.renderer.enabled = false;
                } else {
                    bright.renderer.enabled = true;
                }
                // A click first hides the price and resets hover timing, then has three outcomes.
                // Outside the strip (y above -285, or x outside -300 to 185) it closes this
                // element's menu. On the body of an unlocked, closed element it opens the menu.
                // Elsewhere outside this element's box it closes an open menu and restores the
                // previous variant.
                if (Input.GetMouseButtonDown(0)) {
                    priceElem(false, 1);
                    onOverTime = true;
                    if (ray1.origin.y > -285 || (ray1.origin.x > 185 || !(ray1.origin.x >= -300))) {
                        smallActive = false;
                        smallButtons = new Array(new object[] {
                            0,
                            0,
                            0
                        });
                        SBA(0, 0, 0);
                        shopElActive = false;
                        menu_element_globals.brightElem = 99;
                    } else {
                        // The body box spans x from -38 to +50 and y from -30 to +30 around the
                        // element. It overlaps the button column, which starts at +42, so
                        // clickDelay is zeroed here to stop the same click from buying.
                        if ((!(ray1.origin.x <= (elem.transform.position.x - 38)) && !(ray1.origin.x >= (elem.transform.position.x + 50)) && !(ray1.origin.y <= (elem.transform.position.y - 30)) && !(ray1.origin.y >= (elem.transform.position.y + 30)) && locked > 0 && !smallActive)) {
                            smallActive = true;
                            shopElActive = true;
                            clickDelay = 0;
                            // Opening shares curBr through brightElem and remembers the current
                            // variant in curElem so it can be restored.
                            menu_element_globals.brightElem = curBr;
                            h_wizard.wizardAnims = 10;
                            if (elementTexture.name == "buy_clock") {
                                curElem = RuntimeServices.UnboxInt32(menu_element_globals.buyElements[0]);
                            } else if (elementTexture.name == "buy_column") {
                                curElem = RuntimeServices.UnboxInt32(menu_element_globals.buyElements[1]);
                            } else if (elementTexture.name == "buy_door") {
                                curElem = RuntimeServices.UnboxInt32(menu_element_globals.buyElements[2]);
                            } else if (elementTexture.name == "buy_elements") {
                                curElem = RuntimeServices.UnboxInt32(menu_element_globals.buyElements[3]);
                            } else if (elementTexture.name == "buy_flowers") {
                                curElem = RuntimeServices.UnboxInt32(menu_element_globals.buyElements[4]);
                            } else if (elementTexture.name == "buy_ground") {
                                curElem = RuntimeServices.UnboxInt32(menu_element_globals.buyElements[5]);
                            } else if (elementTexture.name == "buy_lamps") {
                                curElem = RuntimeServices.UnboxInt32(menu_element_globals.buyElements[6]);
                            } else if (elementTexture.name == "buy_roof") {
                                curElem = RuntimeServices.UnboxInt32(menu_element_globals.buyElements[7]);
                            } else if (elementTexture.name == "buy_stairs") {
                                curElem = RuntimeServices.UnboxInt32(menu_element_globals.buyElements[8]);
                            } else if (elementTexture.name == "buy_steps") {
                                curElem = RuntimeServices.UnboxInt32(menu_element_globals.buyElements[9]);
                            } else if (elementTexture.name == "buy_walls") {
                                curElem = RuntimeServices.UnboxInt32(menu_element_globals.buyElements[10]);
                            } else if (elementTexture.name == "buy_window") {
                                curElem = RuntimeServices.UnboxInt32(menu_element_globals.buyElements[11]);
                            } else if (elementTexture.name == "buy_wps") {
                                curElem = RuntimeServices.UnboxInt32(menu_element_globals.buyElements[12]);
                            } else if (elementTexture.name == "buy_wps_ground") {
                                curElem = RuntimeServices.UnboxInt32(menu_element_globals.buyElements[13]);
                            }
                        } else if (ray1.origin.x < (elem.transform.position.x - 38) || (ray1.origin.x > (elem.transform.position.x + 76) || (ray1.origin.y < (elem.transform.position.y - 33) || !(ray1.origin.y <= (elem.transform.position.y + 33))))) {
                            if (smallActive) {
                                smallActive = false;
                                shopElActive = false;
                                smallButtons = new Array(new object[] {
                                    0,
                                    0,
                                    0
                                });
                                SBA(0, 0, 0);
                                chioceElem(curElem);
                                priceElem(false, 1);
                            }
                        }
                    }
                }
                // The button column spans x from +42 to +76 and y from -33 to +33 around the
                // element, split into rows of 22: above +11 is variant 1, -11 to +11 is variant 2,
                // below -11 is variant 3. With the element at y -316, a pointer at y -300 is above
                // -305 and picks variant 1. A pointer exactly on a row border selects nothing.
                if ((!(ray1.origin.x <= (elem.transform.position.x + 42)) && !(ray1.origin.x >= (elem.transform.position.x + 76)) && !(ray1.origin.y <= (elem.transform.position.y - 33)) && !(ray1.origin.y >= (elem.transform.position.y + 33))) && smallActive) {
                    if (!(ray1.origin.y <= (elem.transform.position.y + 11))) {
                        if (!(ray1.origin.y >= (elem.transform.position.y + 33))) {
                            // Hovering previews the variant in buyElements, marks its button and
                            // shows its price; the sound plays once per row.
                            chioceElem(1);
                            smallButtons = new Array(new object[] {
                                1,
                                0,
                                0
                            });
                            SBA(1, 0, 0);
                            priceElem(true, 1);
                            if (soundOnce != 1) {
                                music_sounds.numSound = 12;
                                soundOnce = 1;
                            }
                        }
                    } else if (!(ray1.origin.y <= (elem.transform.position.y - 11))) {
                        if (!(ray1.origin.y >= (elem.transform.position.y + 11))) {
                            chioceElem(2);
                            smallButtons = new Array(new object[] {
                                0,
                                1,
                                0
                            });
                            SBA(0, 1, 0);
                            priceElem(true, 2);
                            if (soundOnce != 2) {
                                music_sounds.numSound = 12;
                                soundOnce = 2;
                            }
                        }
                    } else if (!(ray1.origin.y <= (elem.transform.position.y - 33))) {
                        if (!(ray1.origin.y >= (elem.transform.position.y - 11))) {
                            chioceElem(3);
                            smallButtons = new Array(new object[] {
                                0,
                                0,
                                1
                            });
                            SBA(0, 0, 1);
                            priceElem(true, 3);
                            if (soundOnce != 3) {
                                music_sounds.numSound = 12;
                                soundOnce = 3;
                            }
                        }
                    }
                    // A click more than 0.1 s after opening buys the hovered variant or asks for
                    // confirmation, then closes the menu. soundOnce 11 keeps buyLockedTexture from
                    // replaying the hover sound.
                    if (Input.GetMouseButtonDown(0) && !(clickDelay <= 0.1f)) {
                        elBuying(0);
                        smallActive = false;
                        shopElActive = false;
                        smallButtons = new Array(new object[] {
                            0,
                            0,
                            0
                        });
                        SBA(0, 0, 0);
                        priceElem(false, 1);
                        music_sounds.numSound = 13;
                        soundOnce = 11;
                        soundOnce2 = 0;
                    }
                } else if (ray1.origin.x < (elem.transform.position.x + 42) || (ray1.origin.x > (elem.transform.position.x + 76) || (ray1.origin.y < (elem.transform.position.y - 33) || !(ray1.origin.y <= (elem.transform.position.y + 33))))) {
                    if (smallActive) {
                        smallButtons = new Array(new object[] {
                            0,
                            0,
                            0
                        });
                        SBA(0, 0, 0);
                        chioceElem(curElem);
                        priceElem(false, 1);
                        soundOnce = 0;
                    }
                }
            }
            // During the first 0.2 s brightBuy runs every frame so owned elements show their
            // highlights.
            if (!(Time.timeSinceLevelLoad >= 0.2f)) {
                brightBuy();
            }
            if (smallActive) {
                glow.GetComponent<ParticleSystem>().enableEmission = true;
            } else {
                glow.GetComponent<ParticleSystem>().enableEmission = false;
            }
            // Reacts to the window only when wwbData[0] equals this element's curBr. Answer 2
            // completes the purchase through elBuying(1) and then sets 20. Answer 3 cancels,
            // restores the variant and resets wWantBuy to 0.
            if (h_wantBuy_window.wWantBuy == 2 && RuntimeServices.EqualityOperator(curBr, h_wantBuy_window.wwbData[0])) {
                elBuying(1);
                h_wantBuy_window.wWantBuy = 20;
            } else if (h_wantBuy_window.wWantBuy == 3 && RuntimeServices.EqualityOperator(curBr, h_wantBuy_window.wwbData[0])) {
                chioceElem(curElem);
                menu_element_globals.brightElem = 99;
                h_wantBuy_window.wWantBuy = 0;
            }
            // buyLocked runs 0.2 s after checkNew is armed, and a pending 4 or 20 is then cleared
            // to 0. An instance that fires while the value is still 4 or 20 skips the unlock check
            // and only clears the value.
            checkNewTime += Time.deltaTime;
            if (checkNew && !(checkNewTime <= 0.2f)) {
                buyLocked();
                checkNew = false;
                if (h_wantBuy_window.wWantBuy == 4 || h_wantBuy_window.wWantBuy == 20) {
                    h_wantBuy_window.wWantBuy = 0;
                }
            }
            // Any positive wWantBuy re-arms the timer, so while it stays positive buyLocked is
            // retried about every 0.2 s.
            if (h_wantBuy_window.wWantBuy > 0 && !(checkNew)) {
                checkNew = true;
                checkNewTime = 0;
            }
            // Announces a newly available element once. The unlock state must differ from the
            // recorded first one and be 0 or 1, the level must be over 2 s old, and the slot must
            // be above 3. The condition must then hold for another 2 s of accumulated time.
            if (firstLocked != locked && locked >= 0 && speakOnce && !(Time.timeSinceLevelLoad <= 2) && curPos > 3) {
                newDelay += Time.deltaTime;
                if (!(newDelay <= 2)) {
                    h_wizard.wizardSpeak = 5;
                    h_menu_shop.newBuying = true;
                    speakOnce = false;
                }
            }
            // Texture and animation updates run last so they see this frame's state.
            buyLockedTexture();
            moveAnim();
        }
    }
}
