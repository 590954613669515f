/*
 * Runs the achievement room screen, where eleven trophy slots stay dim until earned, brighten
 * under the mouse, show a description panel on hover, and light up with a particle effect once
 * their saved state says they were earned. Start hides every effect object and re-lights trophies
 * revealed on earlier visits. On the first visit it also starts the tutorial step 9. Each frame
 * Update casts a ray from the mouse. Half a second after load, and only outside the tutorial, it
 * walks the slots one per frame through the shared counter allAchieves, pausing two seconds to
 * reveal each newly earned trophy and writing its new state back to saveGame.achOptions. While
 * h_studying.study is 0 it also runs the back and room buttons, the hover alphas and the
 * description panel, all of which hit-test the mouse position held in ray1.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class achivments : MonoBehaviour
{
    /// <summary>
    /// Mouse ray, refreshed at the top of every Update. Every hit test reads only origin.x and
    /// origin.y. During Start it still holds the default ray, so the first achives() call tests the
    /// point (0, 0).
    /// </summary>
    private Ray ray1;
    /// <summary>
    /// Set when either button is pressed. While it is true, btnBack skips hover texture swaps and
    /// hover sounds.
    /// </summary>
    private bool click;
    private Transform buttonBack;
    private Transform buttonRoom;
    private Transform houses;
    private Transform levels10;
    private Transform bombs50;
    private Transform cleaner;
    private Transform clock;
    private Transform crystal;
    private Transform firework;
    private Transform house;
    private Transform lamp;
    private Transform lamp_up;
    private Transform lamp_env;
    private Transform money;
    private Transform tree;
    private Transform housesFX;
    private Transform levels10FX;
    private Transform bombs50FX;
    private Transform cleanerFX;
    private Transform clockFX;
    private Transform crystalFX;
    private Transform fireworkFX;
    private Transform houseFX;
    private Transform lampFX;
    private Transform moneyFX;
    private Transform treeFX;
    private Transform descript;
    private Transform descriptText;
    /// <summary>
    /// Per-slot base alpha for the trophy planes. It starts at 0.4 (dim), and checkNewAcheve sets
    /// it to 1 when the slot is revealed.
    /// </summary>
    private UnityScript.Lang.Array alphaObjects = new UnityScript.Lang.Array(new object[] { 0.4f, 0.4f, 0.4f, 0.4f, 0.4f, 0.4f, 0.4f, 0.4f, 0.4f, 0.4f, 0.4f });
    /// <summary>
    /// Per-slot hover multiplier. An unearned slot hovers at 0.4 * 1.75 = 0.7, and a revealed slot
    /// is set to 1, so hovering no longer changes its alpha.
    /// </summary>
    private UnityScript.Lang.Array alphaK = new UnityScript.Lang.Array(new object[] { 1.75f, 1.75f, 1.75f, 1.75f, 1.75f, 1.75f, 1.75f, 1.75f, 1.75f, 1.75f, 1.75f });
    private GameObject FXnew;
    private int studyCount;
    /// <summary>
    /// Seconds accumulated while the walk waits on a slot in saved state 1. It is reset to 0 only
    /// when the reveal fires, so each reveal starts its two-second count from zero.
    /// </summary>
    private float delayTime;
    /// <summary>
    /// Index of the next slot for the Update walk. It goes up by one when a slot is passed or
    /// revealed and stops changing after reaching 11.
    /// </summary>
    private int allAchieves;
    /// <summary>
    /// Which button last played the hover sound: 1 is back, 2 is room, 0 is neither. It makes the
    /// sound play once per entry rather than every frame.
    /// </summary>
    private int sOnce;
    /// <summary>
    /// Becomes 1 after releasing over the back button. It then blocks the room button from starting
    /// the tutorial during the two-second exit.
    /// </summary>
    private int clickExit;
    /// <summary>
    /// Re-armed by descriptionText whenever the pointer is over no trophy, so the trophy hover
    /// sound plays once per hover.
    /// </summary>
    private bool audioOnce = true;

    public virtual void Start()
    {
        // Child paths must match the scene hierarchy. A missing child leaves the field null, and
        // the later hit tests or position writes on it would throw.
        buttonBack = transform.Find("button_back");
        buttonRoom = transform.Find("button_room");
        houses = transform.Find("3houses_plane");
        levels10 = transform.Find("10levels_plane");
        bombs50 = transform.Find("50bombs_plane");
        cleaner = transform.Find("cleaner_plane");
        clock = transform.Find("clock_plane");
        crystal = transform.Find("crystal_plane");
        firework = transform.Find("fireworks_plane");
        house = transform.Find("house_plane");
        lamp = transform.Find("light_lamp_main/light_lamp_plane");
        lamp_up = transform.Find("light_lamp_up_plane");
        lamp_env = transform.Find("light_plane");
        money = transform.Find("money_plane");
        tree = transform.Find("tree_plane");
        housesFX = transform.Find("p_3houses");
        levels10FX = transform.Find("p_10levels");
        bombs50FX = transform.Find("p_50bombs");
        cleanerFX = transform.Find("p_clear");
        clockFX = transform.Find("p_clock");
        crystalFX = transform.Find("p_crystal");
        fireworkFX = transform.Find("p_fireworks");
        houseFX = transform.Find("p_house");
        lampFX = transform.Find("light_lamp_main/p_lamp");
        moneyFX = transform.Find("p_money");
        treeFX = transform.Find("p_tree");
        descript = transform.Find("descript");
        descriptText = transform.Find("descript/description_text");
        // Parks every particle effect far above the view. posFX later moves an effect to its
        // on-screen height to show that trophy as earned.
        setPositionY(housesFX, 2222);
        setPositionY(levels10FX, 2222);
        setPositionY(bombs50FX, 2222);
        setPositionY(cleanerFX, 2222);
        setPositionY(clockFX, 2222);
        setPositionY(crystalFX, 2222);
        setPositionY(fireworkFX, 2222);
        setPositionY(houseFX, 2222);
        setPositionY(lampFX, 2222);
        setPositionY(moneyFX, 2222);
        setPositionY(treeFX, 2222);
        // Pass with first = true: only slots in saved state 2, already revealed, are lit, and no
        // burst is spawned. State 0 and state 1 slots are left dim for the Update walk.
        checkNewAcheve("Acheve3Houses", 0, first: true);
        checkNewAcheve("Acheve10levels", 1, first: true);
        checkNewAcheve("Acheve50bombs", 2, first: true);
        checkNewAcheve("AcheveClear", 3, first: true);
        checkNewAcheve("AcheveClock", 4, first: true);
        checkNewAcheve("AcheveCrystal", 5, first: true);
        checkNewAcheve("AcheveFireworks", 6, first: true);
        checkNewAcheve("AcheveHouse", 7, first: true);
        checkNewAcheve("AcheveLamp", 8, first: true);
        checkNewAcheve("AcheveMoney", 9, first: true);
        checkNewAcheve("AcheveTree", 10, first: true);
        // The count gathered by the pass above is thrown away, so the Update walk starts again
        // from slot 0.
        allAchieves = 0;
        // Entering the room clears these two shop menu flags.
        h_menu_shop.newAcheve = false;
        h_menu_shop.menuShopLock = false;
        h_studying.study = 0;
        // Reads element 1 of saveGame.PlayerOptions[26]. A value of 0 means this room has not been
        // visited before.
        studyCount = RuntimeServices.UnboxInt32(RuntimeServices.GetSlice(saveGame.PlayerOptions[26], string.Empty, new object[] { 1 }));
        if (studyCount == 0)
        {
            // Stores 1 so the tutorial runs only once, then sets study to 9. While study is
            // nonzero, Update skips the reveal walk and all input.
            RuntimeServices.SetSlice(saveGame.PlayerOptions[26], string.Empty, new object[] { 1, 1 });
            h_studying.study = 9;
        }
        // Sets the trophy alphas at once, before the first Update, so lit trophies show from the
        // first frame.
        achives();
        StartCoroutine_Auto(btnBack());
    }

    /// <summary>
    /// Replaces only the world y of target and keeps its x and z.
    /// </summary>
    private void setPositionY(Transform target, float y)
    {
        Vector3 position = target.position;
        position.y = y;
        target.position = position;
    }

    /// <summary>
    /// Strict bounds relative to the target's world position. For a target at x = 100 with left -40
    /// and right 40, the pointer counts as inside only for 60 &lt; x &lt; 140.
    /// </summary>
    private bool pointerInside(Transform target, float left, float right, float bottom, float top)
    {
        return ray1.origin.x > target.position.x + left && ray1.origin.x < target.position.x + right &&
               ray1.origin.y > target.position.y + bottom && ray1.origin.y < target.position.y + top;
    }

    /// <summary>
    /// Also strict, so a pointer exactly on an edge is neither inside nor outside. Callers then
    /// leave the previous texture or alpha unchanged for that frame.
    /// </summary>
    private bool pointerOutside(Transform target, float left, float right, float bottom, float top)
    {
        return ray1.origin.x < target.position.x + left || ray1.origin.x > target.position.x + right ||
               ray1.origin.y < target.position.y + bottom || ray1.origin.y > target.position.y + top;
    }

    /// <summary>
    /// Hover alpha, alphaObjects[slot] * alphaK[slot]. For an unearned slot this is 0.4 * 1.75 = 0.7.
    /// </summary>
    private float brightAlpha(int slot)
    {
        return RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", alphaK[slot], alphaObjects[slot]));
    }

    private float baseAlpha(int slot)
    {
        return RuntimeServices.UnboxSingle(alphaObjects[slot]);
    }

    /// <summary>
    /// Loads the "room/newAch" prefab and instantiates it at (x, y, 0) with no rotation. FXnew
    /// keeps the loaded prefab, not the spawned instance.
    /// </summary>
    public virtual void newFX(int x, int y)
    {
        string path = "room/newAch";
        FXnew = (GameObject)Resources.Load(path);
        UnityEngine.Object.Instantiate(FXnew, new Vector3(x, y, 0), Quaternion.Euler(0, 0, 0));
    }

    /// <summary>
    /// slot is 0..10; other values do nothing. fx = true also spawns the one-off
    /// "room/newAch" burst at the given coordinates. That burst is used only when a trophy is newly
    /// revealed, not when a stored state 2 slot is lit on entry.
    /// </summary>
    public virtual void posFX(int slot, bool fx)
    {
        if (slot == 0)
        {
            if (fx)
                newFX(256, -99);
            setPositionY(housesFX, -8);
        }
        else if (slot == 1)
        {
            if (fx)
                newFX(77, -43);
            setPositionY(levels10FX, -16.7f);
        }
        else if (slot == 2)
        {
            if (fx)
                newFX(-400, 164);
            setPositionY(bombs50FX, 200.6f);
        }
        else if (slot == 3)
        {
            if (fx)
                newFX(120, -256);
            setPositionY(cleanerFX, -303.4f);
        }
        else if (slot == 4)
        {
            if (fx)
                newFX(382, -158);
            setPositionY(clockFX, -206.6f);
        }
        else if (slot == 5)
        {
            if (fx)
                newFX(-304, 284);
            setPositionY(crystalFX, 276);
        }
        else if (slot == 6)
        {
            if (fx)
                newFX(144, 232);
            setPositionY(fireworkFX, 234);
        }
        else if (slot == 7)
        {
            if (fx)
                newFX(29, 80);
            setPositionY(houseFX, 92);
        }
        else if (slot == 8)
        {
            if (fx)
                newFX(373, 147);
            // The lamp effect sits under light_lamp_main, so its height is set in local space,
            // unlike the other slots, which use world y.
            Vector3 lampPosition = lampFX.transform.localPosition;
            lampPosition.y = -89;
            lampFX.transform.localPosition = lampPosition;
        }
        else if (slot == 9)
        {
            if (fx)
                newFX(-232, 140);
            setPositionY(moneyFX, 140);
        }
        else if (slot == 10)
        {
            if (fx)
                newFX(5, -38);
            setPositionY(treeFX, -38);
        }
    }

    /// <summary>
    /// Saved state is element 1 of saveGame.achOptions[slot]. It is 0 when unearned, 1 when earned
    /// but not yet shown, and 2 when revealed. With first = false, Update calls this once per frame
    /// for the slot at allAchieves.
    /// </summary>
    public virtual void checkNewAcheve(string ach, int slot, bool first)
    {
        // A state 1 slot holds the walk here, because allAchieves does not move until the reveal
        // fires.
        if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(saveGame.achOptions[slot], string.Empty, new object[] { 1 }), 1) && !first)
        {
            // Needs more than 2 seconds of accumulated frame time. At 60 fps that is about 121
            // frames before the reveal.
            delayTime += Time.deltaTime;
            if (!(delayTime <= 2))
            {
                delayTime = 0;
                // Full alpha with a hover multiplier of 1 keeps the trophy at constant full
                // brightness.
                alphaObjects[slot] = 1;
                alphaK[slot] = 1;
                posFX(slot, fx: true);
                allAchieves++;
                if (slot == 4)
                    music_sounds_room.numSoundR2 = 8;
                else if (slot == 6)
                    music_sounds_room.numSoundR3 = 7;
                // Writing state 2 stops the burst from replaying on later visits; Start relights
                // the trophy quietly instead.
                RuntimeServices.SetSlice(saveGame.achOptions[slot], string.Empty, new object[] { 1, 2 });
            }
        }
        else if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(saveGame.achOptions[slot], string.Empty, new object[] { 1 }), 2) && first)
        {
            // Start-time path for trophies revealed earlier. It lights them the same way but
            // spawns no burst and does not write the save.
            alphaObjects[slot] = 1;
            alphaK[slot] = 1;
            posFX(slot, fx: false);
            allAchieves++;
            if (slot == 4)
                music_sounds_room.numSoundR2 = 8;
            else if (slot == 6)
                music_sounds_room.numSoundR3 = 7;
        }
        else if (RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(saveGame.achOptions[slot], string.Empty, new object[] { 1 }), 0)
                 || RuntimeServices.EqualityOperator(RuntimeServices.GetSlice(saveGame.achOptions[slot], string.Empty, new object[] { 1 }), 2))
        {
            // During the walk, state 0 and state 2 slots are passed at once, one slot per frame.
            // Start adds nothing here, and its total is reset anyway.
            if (!first)
                allAchieves++;
        }
    }

    /// <summary>
    /// Started anew by Update every frame while study is 0. Only the back-button release yields, so
    /// that one instance keeps running across frames while new instances keep handling input.
    /// </summary>
    public virtual IEnumerator btnBack()
    {
        // Hover feedback runs only while no button is held.
        if (!click)
        {
            if (pointerInside(buttonBack, -40, 40, -35, 35))
            {
                buttonBack.renderer.material.mainTexture = (Texture)Resources.Load("room/textures/button_pointer_active");
                if (sOnce != 1)
                {
                    music_sounds_room.numSoundR = 1;
                    sOnce = 1;
                }
            }
            else if (pointerOutside(buttonBack, -40, 40, -35, 35))
                buttonBack.renderer.material.mainTexture = (Texture)Resources.Load("room/textures/button_pointer");

            if (pointerInside(buttonRoom, -40, 40, -33, 33))
            {
                buttonRoom.renderer.material.mainTexture = (Texture)Resources.Load("room/textures/button_room_active");
                if (sOnce != 2)
                {
                    music_sounds_room.numSoundR = 1;
                    sOnce = 2;
                }
            }
            else if (pointerOutside(buttonRoom, -40, 40, -33, 33))
                buttonRoom.renderer.material.mainTexture = (Texture)Resources.Load("room/textures/button_room");

            // Leaving both buttons resets the tracker, so re-entering either button plays its
            // hover sound again.
            if (!pointerInside(buttonBack, -40, 40, -35, 35) && !pointerInside(buttonRoom, -40, 40, -33, 33))
                sOnce = 0;
        }

        // Pressing over a button sets click, which freezes hover feedback until release.
        if (Input.GetMouseButtonDown(0))
        {
            if (pointerInside(buttonBack, -40, 40, -35, 35))
            {
                buttonBack.renderer.material.mainTexture = (Texture)Resources.Load("room/textures/button_pointer_pressed");
                click = true;
                music_sounds_room.numSoundR = 2;
            }
            else if (pointerInside(buttonRoom, -40, 40, -33, 33))
            {
                buttonRoom.renderer.material.mainTexture = (Texture)Resources.Load("room/textures/button_room_pressed");
                click = true;
                music_sounds_room.numSoundR = 2;
            }
        }

        // On release, the back button wins over the room button. A release outside both restores
        // the room texture and clears click.
        if (Input.GetMouseButtonUp(0))
        {
            if (pointerInside(buttonBack, -40, 40, -35, 35))
            {
                buttonBack.renderer.material.mainTexture = (Texture)Resources.Load("room/textures/button_pointer");
                // Starts the scene exit and sound fade. It then waits 2 seconds before loading
                // "house_loc_scene". click stays true, so the buttons stop reacting during the
                // wait.
                h_darkScreen.sceneExit = true;
                music_sounds.soundFade = 2;
                clickExit = 1;
                yield return new WaitForSeconds(2);
                h_darkScreen.sceneExit = false;
                Application.LoadLevel("house_loc_scene");
            }
            else if (pointerInside(buttonRoom, -40, 40, -33, 33) && clickExit == 0)
            {
                // Restarts tutorial step 9. From the next frame Update stops calling btnBack,
                // achives and descriptionText until study returns to 0.
                click = false;
                h_studying.study = 9;
            }
            else
            {
                buttonRoom.renderer.material.mainTexture = (Texture)Resources.Load("room/textures/button_room");
                click = false;
            }
        }
    }

    /// <summary>
    /// Plays trophy hover sound 5 once. descriptionText calls it every frame while a trophy is
    /// hovered.
    /// </summary>
    public virtual void mouseOnAchieve()
    {
        if (audioOnce)
        {
            music_sounds_room.numSoundR = 5;
            audioOnce = false;
        }
    }

    /// <summary>
    /// Sets each trophy plane's _Color alpha from its slot: base alpha when the pointer is outside
    /// its box, hover alpha when inside. The boxes are offsets from each plane's position and
    /// differ per trophy.
    /// </summary>
    public virtual void achives()
    {
        if (pointerInside(houses, -65, 65, -70, 80))
            houses.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, brightAlpha(0)));
        else if (pointerOutside(houses, -65, 65, -70, 80))
            houses.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, baseAlpha(0)));

        if (pointerInside(levels10, -35, 40, -55, 45))
            levels10.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, brightAlpha(1)));
        else if (pointerOutside(levels10, -35, 40, -55, 45))
            levels10.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, baseAlpha(1)));

        if (pointerInside(bombs50, -65, 35, -105, 30))
            bombs50.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, brightAlpha(2)));
        else if (pointerOutside(bombs50, -65, 35, -105, 30))
            bombs50.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, baseAlpha(2)));

        if (pointerInside(cleaner, -210, -30, -115, 60))
            cleaner.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, brightAlpha(3)));
        else if (pointerOutside(cleaner, -210, -30, -115, 60))
            cleaner.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, baseAlpha(3)));

        if (pointerInside(clock, -100, 55, -85, 85))
            clock.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, brightAlpha(4)));
        else if (pointerOutside(clock, -100, 55, -85, 85))
            clock.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, baseAlpha(4)));

        if (pointerInside(crystal, -10, 90, -35, 135))
            crystal.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, brightAlpha(5)));
        else if (pointerOutside(crystal, -10, 90, -35, 135))
            crystal.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, baseAlpha(5)));

        if (pointerInside(firework, -80, 80, -70, 70))
            firework.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, brightAlpha(6)));
        else if (pointerOutside(firework, -80, 80, -70, 70))
            firework.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, baseAlpha(6)));

        if (pointerInside(house, -85, 85, -65, 65))
            house.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, brightAlpha(7)));
        else if (pointerOutside(house, -85, 85, -65, 65))
            house.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, baseAlpha(7)));

        // The lamp trophy spans three planes, so all three share slot 8's alpha.
        if (pointerInside(lamp, -55, 55, -75, 75))
        {
            lamp.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, brightAlpha(8)));
            lamp_up.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, brightAlpha(8)));
            lamp_env.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, brightAlpha(8)));
        }
        else if (pointerOutside(lamp, -55, 55, -75, 75))
        {
            lamp.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, baseAlpha(8)));
            lamp_up.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, baseAlpha(8)));
            lamp_env.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, baseAlpha(8)));
        }

        if (pointerInside(money, -50, 60, -60, 30))
            money.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, brightAlpha(9)));
        else if (pointerOutside(money, -50, 60, -60, 30))
            money.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, baseAlpha(9)));

        if (pointerInside(tree, -35, 45, -55, 45))
            tree.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, brightAlpha(10)));
        else if (pointerOutside(tree, -35, 45, -55, 45))
            tree.renderer.material.SetVector("_Color", new Vector4(1, 1, 1, baseAlpha(10)));
    }

    /// <summary>
    /// Trophies are tested in slot order, and the first box containing the pointer wins where boxes
    /// overlap. The panel is shown whether or not the trophy is earned.
    /// </summary>
    public virtual void descriptionText()
    {
        // Each match moves the panel to a fixed spot, swaps in that trophy's description texture,
        // scales the text plane to fit it, and returns so no later trophy overrides it.
        if (pointerInside(houses, -65, 65, -70, 80))
        {
            descript.transform.position = new Vector3(93, -260, 350);
            descriptText.renderer.material.mainTexture =
                (Texture)Resources.Load("room/textures/description_3houses");
            descriptText.transform.localScale = new Vector3(172, 1, 69);
            mouseOnAchieve();
            return;
        }
        if (pointerInside(levels10, -35, 40, -55, 45))
        {
            descript.transform.position = new Vector3(16, -197, 350);
            descriptText.renderer.material.mainTexture =
                (Texture)Resources.Load("room/textures/description_10levels");
            descriptText.transform.localScale = new Vector3(210, 1, 138);
            mouseOnAchieve();
            return;
        }
        if (pointerInside(bombs50, -65, 35, -105, 30))
        {
            descript.transform.position = new Vector3(-280, 0, 350);
            descriptText.renderer.material.mainTexture =
                (Texture)Resources.Load("room/textures/description_50bombs");
            descriptText.transform.localScale = new Vector3(152, 1, 69);
            mouseOnAchieve();
            return;
        }
        if (pointerInside(cleaner, -210, -30, -115, 60))
        {
            descript.transform.position = new Vector3(-50, -50, 350);
            descriptText.renderer.material.mainTexture =
                (Texture)Resources.Load("room/textures/description_cleaner");
            descriptText.transform.localScale = new Vector3(231, 1, 63);
            mouseOnAchieve();
            return;
        }
        if (pointerInside(clock, -100, 55, -85, 85))
        {
            descript.transform.position = new Vector3(100, -100, 350);
            descriptText.renderer.material.mainTexture =
                (Texture)Resources.Load("room/textures/description_clock");
            descriptText.transform.localScale = new Vector3(194, 1, 132);
            mouseOnAchieve();
            return;
        }
        if (pointerInside(crystal, -10, 90, -35, 135))
        {
            descript.transform.position = new Vector3(-50, 248, 350);
            descriptText.renderer.material.mainTexture =
                (Texture)Resources.Load("room/textures/description_crystals");
            descriptText.transform.localScale = new Vector3(206, 1, 103);
            mouseOnAchieve();
            return;
        }
        if (pointerInside(firework, -80, 80, -70, 70))
        {
            descript.transform.position = new Vector3(96, 72, 350);
            descriptText.renderer.material.mainTexture =
                (Texture)Resources.Load("room/textures/description_fireworks");
            descriptText.transform.localScale = new Vector3(180, 1, 62);
            mouseOnAchieve();
            return;
        }
        if (pointerInside(house, -85, 85, -65, 65))
        {
            descript.transform.position = new Vector3(30, -62, 350);
            descriptText.renderer.material.mainTexture =
                (Texture)Resources.Load("room/textures/description_house");
            descriptText.transform.localScale = new Vector3(222, 1, 69);
            mouseOnAchieve();
            return;
        }
        if (pointerInside(lamp, -55, 55, -75, 75))
        {
            descript.transform.position = new Vector3(258, -15, 350);
            descriptText.renderer.material.mainTexture =
                (Texture)Resources.Load("room/textures/description_lamp");
            descriptText.transform.localScale = new Vector3(302, 1, 69);
            mouseOnAchieve();
            return;
        }
        if (pointerInside(money, -50, 60, -60, 30))
        {
            descript.transform.position = new Vector3(-215, 0, 350);
            descriptText.renderer.material.mainTexture =
                (Texture)Resources.Load("room/textures/description_money");
            descriptText.transform.localScale = new Vector3(199, 1, 68);
            mouseOnAchieve();
            return;
        }
        if (pointerInside(tree, -35, 45, -55, 45))
        {
            descript.transform.position = new Vector3(-66, -190, 350);
            descriptText.renderer.material.mainTexture =
                (Texture)Resources.Load("room/textures/description_tree");
            descriptText.transform.localScale = new Vector3(290, 1, 63);
            mouseOnAchieve();
            return;
        }
        // No trophy is under the pointer, so the panel is parked above the view and the hover
        // sound is re-armed.
        descript.transform.position = new Vector3(0, 1111, 350);
        audioOnce = true;
    }

    public virtual void Update()
    {
        // Refreshed before anything else so every hit test this frame uses the current mouse
        // position.
        ray1 = Camera.main.ScreenPointToRay(Input.mousePosition);
        // The walk waits 0.5 s after load and pauses during the tutorial. Each frame it checks
        // only the slot matching allAchieves, so slots are revealed in a fixed order, one at a
        // time.
        if (!(Time.timeSinceLevelLoad <= 0.5f) && h_studying.study == 0)
            if (allAchieves == 0)
                checkNewAcheve("Acheve3Houses", 0, first: false);
            else if (allAchieves == 1)
                checkNewAcheve("Acheve10levels", 1, first: false);
            else if (allAchieves == 2)
                checkNewAcheve("Acheve50bombs", 2, first: false);
            else if (allAchieves == 3)
                checkNewAcheve("AcheveClear", 3, first: false);
            else if (allAchieves == 4)
                checkNewAcheve("AcheveClock", 4, first: false);
            else if (allAchieves == 5)
                checkNewAcheve("AcheveCrystal", 5, first: false);
            else if (allAchieves == 6)
                checkNewAcheve("AcheveFireworks", 6, first: false);
            else if (allAchieves == 7)
                checkNewAcheve("AcheveHouse", 7, first: false);
            else if (allAchieves == 8)
                checkNewAcheve("AcheveLamp", 8, first: false);
            else if (allAchieves == 9)
                checkNewAcheve("AcheveMoney", 9, first: false);
            else if (allAchieves == 10)
            {
                checkNewAcheve("AcheveTree", 10, first: false);
                // Set on every frame the walk sits at slot 10. That is one frame if the slot
                // passes at once, or more while a slot 10 reveal is pending.
                saveGame.mustSave = 4;
            }

        if (h_studying.study == 0)
        {
            // A fresh coroutine each frame handles button input. Any earlier instance that reached
            // the exit wait keeps running alongside it.
            StartCoroutine_Auto(btnBack());
            achives();
            descriptionText();
        }

        // Counts this shared timer down by frame time while it is positive. It can end slightly
        // below zero.
        if (!(h_fireworks_window.BrightHouseFXtime <= 0))
            h_fireworks_window.BrightHouseFXtime -= Time.deltaTime;
    }
}
