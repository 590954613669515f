/*
 * Frees assets that nothing references any longer once this object starts.
 */
using System;
using UnityEngine;
[Serializable]
public class unloadResources : MonoBehaviour
{
	public unloadResources()
	{
	}
	
	public virtual void Start()
	{
		Resources.UnloadUnusedAssets();
	}
	
	public virtual void Main()
	{
	}
}
