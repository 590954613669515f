/*
 * Moves this object's local z each frame to follow m3_button_clock.clockAngle. The z is 95 for
 * angles between 0 and 40, falls linearly from 95 above 40, and is 45 at exactly 0. The static
 * angle is read through late-bound runtime calls, so each comparison and the arithmetic work on
 * boxed values.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class m3_clockLine : MonoBehaviour
{
	public m3_clockLine()
	{
		
	}
	
	public virtual void Update()
	{
		// At exactly 40, or below 0, no branch matches and z keeps its last value.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(typeof(m3_button_clock), "clockAngle"), 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", UnityRuntimeServices.GetProperty(typeof(m3_button_clock), "clockAngle"), 40)))
		{
			Vector3 localPos = transform.localPosition;
			localPos.z = 95;
			transform.localPosition = localPos;
		}
		else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", UnityRuntimeServices.GetProperty(typeof(m3_button_clock), "clockAngle"), 40)))
		{
			// Above 40 the line moves back from z 95 by 55 per 360 units of angle; for example, at
			// 220 z is 95 - 55*180/360 = 67.5.
			object zPos = RuntimeServices.InvokeBinaryOperator("op_Subtraction", 95, RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", 55f, RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(typeof(m3_button_clock), "clockAngle"), 40)), 360));
			Vector3 localPos = transform.localPosition;
			// UnboxSingle turns the boxed result back into a float for the coordinate.
			localPos.z = RuntimeServices.UnboxSingle(zPos);
			transform.localPosition = localPos;
		}
		else if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(typeof(m3_button_clock), "clockAngle"), 0))
		{
			Vector3 localPos = transform.localPosition;
			localPos.z = 45;
			transform.localPosition = localPos;
		}
	}
	
	public virtual void Main()
	{
	}
	
}
