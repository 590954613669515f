/*
 * Down button for the shop menu. While the shop lock is clear, hover and press swap its texture
 * and request sounds 1 and 2. On release it starts moving the menu down, and 0.6 s later it sets
 * the shop lock and menuDown.
 */
using System;
using UnityEngine;

[Serializable]
public class h_button_down : MonoBehaviour
{
	public virtual void OnMouseEnter()
	{
		if (!h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_down_active") as Texture;
			music_sounds.numSound = 1;
		}
	}
	
	public virtual void OnMouseExit()
	{
		if (!h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_down") as Texture;
		}
	}
	
	public virtual void OnMouseDown()
	{
		if (!h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_down_pressed") as Texture;
			music_sounds.numSound = 2;
		}
	}
	
	public virtual System.Collections.IEnumerator OnMouseUpAsButton()
	{
		if (!h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_down") as Texture;
			h_menu_shop.menuMoveDown = true;
			// The lock is set only after the delay, so other lock-checked buttons still react
			// during the 0.6 s while the menu moves.
			yield return new WaitForSeconds(0.6f);
			h_menu_shop.menuShopLock = true;
			menuDown = true;
		}
	}
	
	/// <summary>True while the shop lock is the one this button set, which the up button clears.</summary>
	public static bool menuDown;
	
	public virtual void Main()
	{
		renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_down") as Texture;
	}
}
