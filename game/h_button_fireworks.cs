/*
 * Button that opens the fireworks window by setting FWwindow to 1. It reacts when the shop lock is
 * clear, or whatever the lock state when study is 100. Hover and press swap its texture and
 * request sounds 1 and 2.
 */
using System;
using UnityEngine;

[Serializable]
public class h_button_fireworks : MonoBehaviour
{
	public virtual void OnMouseEnter()
	{
		if (!h_menu_shop.menuShopLock || h_studying.study == 100)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_fireworks_active") as Texture;
			music_sounds.numSound = 1;
		}
	}
	
	public virtual void OnMouseExit()
	{
		if (!h_menu_shop.menuShopLock || h_studying.study == 100)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_fireworks") as Texture;
		}
	}
	
	public virtual void OnMouseDown()
	{
		if (!h_menu_shop.menuShopLock || h_studying.study == 100)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_fireworks_pressed") as Texture;
			music_sounds.numSound = 2;
		}
	}
	
	public virtual void OnMouseUpAsButton()
	{
		if (!h_menu_shop.menuShopLock || h_studying.study == 100)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_fireworks") as Texture;
			h_fireworks_window.FWwindow = 1;
			// At study 100 a click also unlocks the door, sets the shop lock and moves study to
			// -2. After that the button stays inert until the lock is cleared elsewhere.
			if (h_studying.study == 100)
			{
				door.LockDoor = false;
				h_menu_shop.menuShopLock = true;
				h_studying.study = -2;
			}
		}
	}
	
	public virtual void Main()
	{
		renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_fireworks") as Texture;
	}
}
