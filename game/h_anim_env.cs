/*
 * Drives the ambient animation of a scene. Start sets the camera size, finds child transforms by
 * path and points the two clock hands at the device's local time. Update then scrolls the cloud
 * texture, turns the gears and switches the smoke, water and bright particles from shared purchase
 * and effect state, and moves the clock hands on. Start must find every path, because Update uses
 * these fields every frame without checks.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class h_anim_env : MonoBehaviour
{
	public virtual void Start()
	{
		Camera.main.orthographicSize = 360;
		clouds = transform.Find("sky_clouds_plane");
		gear = transform.Find("gear/gear_plane");
		gearBig = transform.Find("gear_big/gear_big_plane");
		gearCurRot = new Vector3(gear.transform.rotation.x, gear.transform.rotation.y, gear.transform.rotation.z);
		smoke = transform.Find("p_smoke");
		water1 = transform.Find("p_water");
		water2 = transform.Find("p_water/p_down");
		water3 = transform.Find("p_water/p_downFlow");
		water4 = transform.Find("p_water/p_downFlow2");
		water5 = transform.Find("p_water/p_main");
		clockPointer1 = transform.Find("clock_pointer1");
		clockPointer2 = transform.Find("clock_pointer2");
		bright1 = transform.Find("p_bright");
		bright2 = transform.Find("p_bright/p_lines");
		bright3 = transform.Find("p_bright/p_lines2");
		bright4 = transform.Find("p_bright/p_stars");
		bright5 = transform.Find("p_bright/p_volumeLight");
		bright6 = transform.Find("p_bright/p_dots");
		// Hours come from the local clock as 0–23 and minutes as 0–59.
		clockTime = new Vector2(System.DateTime.Now.Hour, System.DateTime.Now.Minute);
		// The hour hand moves 30 degrees per hour plus half a degree per minute, offset by 70. For
		// example, 3:30 gives -90 - 70 - 15 = -175.
		float hourAngle = -30 * clockTime.x - 70 - ((6 * clockTime.y) / 12);
		Vector3 angles = clockPointer1.transform.localEulerAngles;
		angles.z = hourAngle;
		clockPointer1.transform.localEulerAngles = angles;
		// The minute hand moves 6 degrees per minute, offset by 91. For example, 30 minutes gives
		// -180 + 91 = -89.
		float minuteAngle = -6 * clockTime.y + 91;
		angles = clockPointer2.transform.localEulerAngles;
		angles.z = minuteAngle;
		clockPointer2.transform.localEulerAngles = angles;
	}
	
	public virtual void Update()
	{
		// The offset grows more negative by 0.01 per second, so the clouds scroll steadily; after
		// 100 s the offset is -1, one full texture width.
		cloudVelosity = Time.time * -0.01f;
		clouds.renderer.material.mainTextureOffset = new Vector2(cloudVelosity, 0);
		// buyElements holds boxed values, so the comparisons go through the runtime helpers.
		// Element 10 at 0 keeps the gears still, and any value above 0 turns them.
		if (RuntimeServices.EqualityOperator(menu_element_globals.buyElements[10], 0))
		{
			timeGear = Time.timeSinceLevelLoad;
		}
		else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[10], 0)))
		{
			// The small gear turns 4 degrees per second about its local Y axis, and the big gear
			// turns 1 degree per second the other way.
			gear.transform.Rotate(0, 4 * Time.deltaTime, 0, Space.Self);
			gearBig.transform.Rotate(0, -1 * Time.deltaTime, 0, Space.Self);
		}
		// Element 12 switches all six smoke and water emitters together. The state is written
		// every frame, not only when it changes.
		if (RuntimeServices.EqualityOperator(menu_element_globals.buyElements[12], 0))
		{
			smoke.particleSystem.enableEmission = false;
			water1.particleSystem.enableEmission = false;
			water2.particleSystem.enableEmission = false;
			water3.particleSystem.enableEmission = false;
			water4.particleSystem.enableEmission = false;
			water5.particleSystem.enableEmission = false;
		}
		else if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", menu_element_globals.buyElements[12], 0)))
		{
			smoke.particleSystem.enableEmission = true;
			water1.particleSystem.enableEmission = true;
			water2.particleSystem.enableEmission = true;
			water3.particleSystem.enableEmission = true;
			water4.particleSystem.enableEmission = true;
			water5.particleSystem.enableEmission = true;
		}
		// Both hands turn by frame time: the hour hand 1 degree every 120 s and the minute hand 1
		// degree every 10 s.
		clockPointer1.transform.Rotate((0), (0), -1 * Time.deltaTime / 120, Space.Self);
		clockPointer2.transform.Rotate((0), (0), -1 * Time.deltaTime / 10, Space.Self);
		// brightOnce records the last state applied (1 on, 2 off, 0 before either). Emission is
		// switched only when BrightHouseFXtime crosses zero, not on every frame.
		if (!(h_fireworks_window.BrightHouseFXtime <= 0) && brightOnce != 1)
		{
			bright1.particleSystem.enableEmission = true;
			bright2.particleSystem.enableEmission = true;
			bright3.particleSystem.enableEmission = true;
			bright4.particleSystem.enableEmission = true;
			bright5.particleSystem.enableEmission = true;
			bright6.particleSystem.enableEmission = true;
			brightOnce = 1;
		}
		else if (!(h_fireworks_window.BrightHouseFXtime > 0) && brightOnce != 2)
		{
			bright1.particleSystem.enableEmission = false;
			bright2.particleSystem.enableEmission = false;
			bright3.particleSystem.enableEmission = false;
			bright4.particleSystem.enableEmission = false;
			bright5.particleSystem.enableEmission = false;
			bright6.particleSystem.enableEmission = false;
			brightOnce = 2;
		}
	}
	
	public virtual void Main()
	{
	}
	
	private float cloudVelosity;
	private float timeGear;
	private Transform clouds;
	private Transform gear;
	private Transform gearBig;
	private Transform smoke;
	private Transform water1;
	private Transform water2;
	private Transform water3;
	private Transform water4;
	private Transform water5;
	private Vector3 gearCurRot;
	private Transform clockPointer1;
	private Transform clockPointer2;
	private Vector2 clockTime;
	private Transform bright1;
	private Transform bright2;
	private Transform bright3;
	private Transform bright4;
	private Transform bright5;
	private Transform bright6;
	private int brightOnce;
}
