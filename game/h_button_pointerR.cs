/*
 * Right arrow of the item list, the mirror of the left one. It is active while elementsPointer is
 * between -9 and 0. Each release lowers the pointer by one, requests sound 4, clears newBuying and
 * sets MooveAnimL true for 0.05 s. Together the two arrows keep the pointer within -10 to 0.
 */
using System;
using UnityEngine;

[Serializable]
public class h_button_pointerR : MonoBehaviour
{
	public virtual void OnMouseEnter()
	{
		if (menu_element_globals.elementsPointer <= 0 && menu_element_globals.elementsPointer > -10 && !h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerR_active") as Texture;
			music_sounds.numSound = 1;
		}
	}
	
	public virtual void OnMouseExit()
	{
		renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerR") as Texture;
	}
	
	public virtual void OnMouseDown()
	{
		if (menu_element_globals.elementsPointer <= 0 && menu_element_globals.elementsPointer > -10 && !h_menu_shop.menuShopLock)
		{
			renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerR_pressed") as Texture;
			music_sounds.numSound = 2;
		}
	}
	
	public virtual System.Collections.IEnumerator OnMouseUpAsButton()
	{
		if (menu_element_globals.elementsPointer <= 0 && menu_element_globals.elementsPointer > -10 && !h_menu_shop.menuShopLock)
		{
			menu_element_globals.elementsPointer--;
			music_sounds.numSound = 4;
			// newBuying is cleared on every step to the right; the left arrow leaves it unchanged.
			h_menu_shop.newBuying = false;
			// From -9 the pointer reaches -10, outside this arrow's range, so the plain texture is
			// shown; from 0 it goes to -1 and the arrow stays active.
			if (menu_element_globals.elementsPointer <= 0 && menu_element_globals.elementsPointer > -10)
			{
				renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerR_active") as Texture;
			}
			else
			{
				renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerR") as Texture;
			}
			menu_element_globals.MooveAnimL = true;
			yield return new WaitForSeconds(0.05f);
			menu_element_globals.MooveAnimL = false;
		}
	}
	
	public virtual void Main()
	{
		renderer.material.mainTexture = Resources.Load("house_location/textures/gui/button_pointerR") as Texture;
	}
}
