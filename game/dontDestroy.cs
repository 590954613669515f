/*
 * Keeps this object alive across scene loads, marked in Awake.
 */
using System;
using UnityEngine;

[System.Serializable]
public class dontDestroy : MonoBehaviour
{
	
	public virtual void Awake ()
	{
		UnityEngine.Object.DontDestroyOnLoad (transform.gameObject);
	}
}
