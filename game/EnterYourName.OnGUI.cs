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

	/// <summary>
	/// While the name window is open, the typed name is a text field at XX1, YY1 from the screen
	/// centre. Text that grew is passed through changeLength (a name typed twice collapses, and
	/// it is cut to 10 characters).
	/// </summary>
	public virtual void OnGUI()
	{
		if(windowName)
		{
			keyName = GUI.TextField(new Rect(Screen.width * 0.5f + XX1, Screen.height * 0.5f + YY1, 200, 30), newName, textStyle);
			bool longer = keyName.Length > newName.Length;
			newName = keyName;
			if(longer)
			{
				changeLength();
			}
		}
	}
}
