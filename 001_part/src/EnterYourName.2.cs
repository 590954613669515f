using UnityEngine;

public partial class EnterYourName : MonoBehaviour
{
	/// <summary>
	/// Drops the spaces typed after the name, so "Ann " is checked and stored as "Ann".
	/// </summary>
	public virtual void lastSpace(string name)
	{
		newName = name.TrimEnd(' ');
	}
}
