/*
 * Each frame, this rotates the object about z by -1.15 times m3_button_clock.clockAngle, which is
 * read by dynamic property lookup.
 */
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
	public virtual void Update()
	{
		this.rotateAngle = RuntimeServices.UnboxSingle(RuntimeServices.InvokeBinaryOperator("op_Multiply", -1.15f, UnityRuntimeServices.GetProperty(typeof(m3_button_clock), "clockAngle")));
		// At -360 or below (clockAngle at least about 313), the z rotation resets to 0.
		if (!(this.rotateAngle <= -360))
		{
			Vector3 euler = this.transform.eulerAngles;
			euler.z = this.rotateAngle;
			this.transform.eulerAngles = euler;
		}
		else
		{
			Vector3 euler = this.transform.eulerAngles;
			euler.z = 0;
			this.transform.eulerAngles = euler;
		}
	}
	public virtual void Main()
	{
	}
}
