using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class m3_pointer1 : MonoBehaviour
{
	private float rotateAngle;
	public m3_pointer1()
	{
	}
	/// <summary>
	/// Needle angle is -1.15 times clockAngle; e.g. 100 gives -115 degrees.
	/// </summary>
	public virtual void Update()
	{
		this.rotateAngle = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", -1.15f, UnityRuntimeServices.GetProperty(typeof(m3_button_clock), "clockAngle")));
		float a;
		Vector3 b;
		int c;
		Vector3 d;
		// Past one full turn (-360 or less) the needle rests at 0 instead of wrapping.
		if (!(this.rotateAngle <= -360))
		{
			a = this.rotateAngle;
			b = this.transform.eulerAngles;
			float e;
			b.z = e = a;
			Vector3 h;
			this.transform.eulerAngles = h = b;
		}
		else
		{
			c = 0;
			d = this.transform.eulerAngles;
			float i;
			d.z = i = (float)c;
			Vector3 j;
			this.transform.eulerAngles = j = d;
		}
	}
	public virtual void Main()
	{
	}
}
