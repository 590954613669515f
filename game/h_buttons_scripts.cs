using UnityEngine;
using System.Collections;

[System.Serializable]
public class h_button_start : MonoBehaviour
{
    //if buttons is active:
    public virtual void OnMouseEnter()
    {
        if (h_menu_shop.menuShopLock == false)
        {
            renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/button_start_active");
            music_sounds.numSound = 1;
        }
    }
    //if there is no mouse:
    public virtual void OnMouseExit()
    {
        if (h_menu_shop.menuShopLock == false)
            renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/button_start");
    }
    //if mouse is down:
    public virtual void OnMouseDown()
    {
        if (h_menu_shop.menuShopLock == false)
        {
            renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/button_start_pressed");
            music_sounds.numSound = 2;
        }
    }
    //on mouse Up:
    public virtual IEnumerator OnMouseUpAsButton()
    {
        // Every hover and press handler checks this lock, so once a click starts the exit, the
        // button ignores the mouse until the wait below ends.
        if (h_menu_shop.menuShopLock == false)
        {
            renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/button_start");
            // These flags are set before the wait so the save, the dark-screen fade-out and the
            // sound fade all run during the same two seconds.
            door.LockDoor = true;
            saveGame.mustSave = 4;
            h_darkScreen.sceneExit = true;
            h_menu_shop.menuShopLock = true;
            match3.endLevel = false;
            music_sounds.soundFade = 2;
            // Two seconds gives the dark screen and the sound fade time to finish before the next
            // scene starts loading.
            yield return new WaitForSeconds(2);
            // The lock is a static field, so it is cleared here or the next scene's buttons would
            // stay unresponsive.
            h_menu_shop.menuShopLock = false;
            Application.LoadLevelAsync("nextLevel_scene");
        }
    }
    public virtual void Main()
    {
        renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/button_start");
    }
}

//Button UP:
[System.Serializable]
public class h_button_up : MonoBehaviour
{
    //if buttons is active:
    public virtual void OnMouseEnter()
    {
        renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/button_up_active");
        music_sounds.numSound = 1;
    }
    //if there is no mouse:
    public virtual void OnMouseExit()
    {
        renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/button_up");
    }
    //if mouse is down:
    public virtual void OnMouseDown()
    {
        renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/button_up_pressed");
        music_sounds.numSound = 2;
    }
    //on mouse Up:
    public virtual IEnumerator OnMouseUpAsButton()
    {
        renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/button_up_active");
        // Clearing the shop lock after this short wait makes the start button respond again once
        // the scroll has been requested. Only the down button's lock is cleared, so a scene exit
        // in progress keeps its own.
        h_menu_shop.menuMoveUp = true;
        yield return new WaitForSeconds(0.1f);
        if (h_button_down.menuDown)
        {
            h_button_down.menuDown = false;
            h_menu_shop.menuShopLock = false;
        }
    }
    public virtual void Main()
    {

        renderer.material.mainTexture = (Texture)Resources.Load("house_location/textures/gui/button_up");
    }

}
