/*
 * Removes its game object three seconds later, requesting that delayed destroy again on every
 * frame.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class m3_cellBroke : MonoBehaviour
{
	public m3_cellBroke()
	{
		
	}
	
	public virtual void Update()
	{
		Object.Destroy(gameObject, 3);
	}
	
	public virtual void Main()
	{
	}
	
}
