using System.Collections;
using UnityEngine;

/// <summary>
/// The house's door to the trophy room. While it is not locked, pointing at it shows the door
/// cursor and a click leaves the house for "room_scene" the way the menu button leaves it.
/// </summary>
[System.Serializable]
public class door : MonoBehaviour
{
	[System.NonSerialized]
	public static bool LockDoor;

	public virtual void OnMouseOver()
	{
		cursor.doorOn = !LockDoor && !h_menu_shop.menuShopLock;
	}

	public virtual void OnMouseExit()
	{
		cursor.doorOn = false;
	}

	public virtual IEnumerator OnMouseUpAsButton()
	{
		if (!LockDoor && !h_menu_shop.menuShopLock)
		{
			cursor.doorOn = false;
			LockDoor = true;
			h_wizard.wizardAnims = 2;
			h_darkScreen.sceneExit = true;
			h_menu_shop.menuShopLock = true;
			music_sounds.soundFade = 2;
			yield return new WaitForSeconds(2);
			h_menu_shop.menuShopLock = false;
			Application.LoadLevel("room_scene");
		}
	}
}
