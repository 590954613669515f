/*
 * Button that returns to the start menu. While the shop lock is clear, hover and press swap its
 * texture and request sounds 1 and 2. Release locks the door and the shop, starts the wizard
 * animation, screen exit and music fade, and loads startMenu_scene after 2 s.
 */
using System;
using UnityEngine;

[Serializable]
public class h_button_menu : MonoBehaviour
{
	public virtual void OnMouseEnter()
	{
		if (!h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_menu_active") as Texture;
			music_sounds.numSound = 1;
		}
	}
	
	public virtual void OnMouseExit()
	{
		if (!h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_menu") as Texture;
		}
	}
	
	public virtual void OnMouseDown()
	{
		if (!h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_menu_pressed") as Texture;
			music_sounds.numSound = 2;
		}
	}
	
	public virtual System.Collections.IEnumerator OnMouseUpAsButton()
	{
		if (!h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_menu") as Texture;
			door.LockDoor = true;
			h_wizard.wizardAnims = 2;
			h_darkScreen.sceneExit = true;
			h_menu_shop.menuShopLock = true;
			music_sounds.soundFade = 2;
			yield return new WaitForSeconds(2);
			// The lock is cleared before loading so that this shared static is not still set when
			// the next scene reads it.
			h_menu_shop.menuShopLock = false;
			Application.LoadLevel("startMenu_scene");
		}
	}
	
	public virtual void Main()
	{
		renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_menu") as Texture;
	}
}
