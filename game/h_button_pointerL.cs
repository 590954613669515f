/*
 * Left arrow of the item list. It is active while elementsPointer is between -10 and -1. Each
 * release raises the pointer by one, requests sound 4 and sets MooveAnimR true for 0.05 s. Exit
 * always restores the plain texture, even while the arrow is inactive.
 */
using System;
using UnityEngine;

[Serializable]
public class h_button_pointerL : MonoBehaviour
{
	public virtual void OnMouseEnter()
	{
		if (menu_element_globals.elementsPointer < 0 && menu_element_globals.elementsPointer >= -10 && !h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerL_active") as Texture;
			music_sounds.numSound = 1;
		}
	}
	
	public virtual void OnMouseExit()
	{
		renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerL") as Texture;
	}
	
	public virtual void OnMouseDown()
	{
		if (menu_element_globals.elementsPointer < 0 && menu_element_globals.elementsPointer >= -10 && !h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerL_pressed") as Texture;
			music_sounds.numSound = 2;
		}
	}
	
	public virtual System.Collections.IEnumerator OnMouseUpAsButton()
	{
		if (menu_element_globals.elementsPointer < 0 && menu_element_globals.elementsPointer >= -10 && !h_menu_shop.menuShopLock)
		{
			// From -1 the pointer reaches 0, the end of this arrow's range, so the plain texture
			// is shown; from -5 it goes to -4 and the active texture stays.
			menu_element_globals.elementsPointer++;
			music_sounds.numSound = 4;
			if (menu_element_globals.elementsPointer < 0 && menu_element_globals.elementsPointer >= -10)
			{
				renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerL_active") as Texture;
			}
			else
			{
				renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerL") as Texture;
			}
			menu_element_globals.MooveAnimR = true;
			// The flag stays true for only 0.05 s, so anything watching it must read it within
			// that window.
			yield return new WaitForSeconds(0.05f);
			menu_element_globals.MooveAnimR = false;
		}
	}
	
	public virtual void Main()
	{
		renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerL") as Texture;
	}
}
