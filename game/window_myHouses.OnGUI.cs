using UnityEngine;

public partial class window_myHouses : MonoBehaviour
{
	/// <summary>
	/// While the name prompt is open, the new house's name is a text field at XX1, YY1 from the
	/// screen centre. Text that grew is passed through changeLength.
	/// </summary>
	public virtual void OnGUI()
	{
		if (this.enterNameLock)
		{
			string typed = GUI.TextField(new Rect(Screen.width * 0.5f + this.XX1, Screen.height * 0.5f + this.YY1, 200, 30), this.newName, this.textStyle2);
			bool longer = typed.Length > this.newName.Length;
			this.newName = typed;
			if (longer)
			{
				this.changeLength();
			}
		}
	}
}
