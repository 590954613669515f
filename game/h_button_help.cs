/*
 * Button that opens the hints window. While the shop lock is clear, hover and press swap its
 * texture and request sounds 1 and 2. Release sets hintsWindow and the shop lock.
 */
using System;
using UnityEngine;

[Serializable]
public class h_button_help : MonoBehaviour
{
	public virtual void OnMouseEnter()
	{
		if (!h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_help_active") as Texture;
			music_sounds.numSound = 1;
		}
	}
	
	public virtual void OnMouseExit()
	{
		if (!h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_help") as Texture;
		}
	}
	
	public virtual void OnMouseDown()
	{
		if (!h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_help_pressed") as Texture;
			music_sounds.numSound = 2;
		}
	}
	
	public virtual void OnMouseUpAsButton()
	{
		if (!h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_help") as Texture;
			h_hints_window.hintsWindow = true;
			// Setting the lock also makes this button's hover, exit and press handlers skip their
			// texture swaps while the window is open.
			h_menu_shop.menuShopLock = true;
		}
	}
	
	public virtual void Main()
	{
		renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_help") as Texture;
	}
}
