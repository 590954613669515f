/// <summary>
/// Rotates this object's transform about z each frame from the clock angle that m3_button_clock
/// exposes as a static property. Up to 324 the angle drives the rotation linearly; between 324 and
/// 360 a sine oscillation with shrinking amplitude replaces it; otherwise the rotation resets to 0.
/// </summary>
[System.Serializable]
public class m3_pointer2 : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Holds the latest oscillation value, recomputed every Update even when it is not applied.
    /// </summary>
    private float tail;
    public m3_pointer2()
    {
    }
    public void Update()
    {
        object clockAngle = UnityScript.Lang.UnityRuntimeServices.GetProperty(typeof(m3_button_clock), "clockAngle");

        object sinArgument = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Division",
            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply",
                Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", 47.12389f, clockAngle), 5),
            1800);
        // At clockAngle 360 this is 5 - 5*360/360 = 0, so the oscillation dies out as the angle
        // approaches 360.
        object damping = Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Subtraction", 5,
            Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Division",
                Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", clockAngle, 5), 360));
        tail = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply",
            5 * UnityEngine.Mathf.Sin(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(sinArgument)), damping));

        UnityEngine.Vector3 euler = this.transform.eulerAngles;
        if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", clockAngle, 324f)))
        {
            // At 324 this gives about -1079.9 degrees.
            euler.z = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Multiply", -3.333f, clockAngle));
        }
        else if (Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_GreaterThan", clockAngle, 324f))
            && Boo.Lang.Runtime.RuntimeServices.ToBool(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_LessThan", clockAngle, 360)))
        {
            euler.z = tail;
        }
        else
        {
            // Reached at exactly 360 and above.
            euler.z = 0;
        }
        this.transform.eulerAngles = euler;
    }
}
