/*
 * Swings the object about its z axis with the mouse. While the pointer is over it, the z angle
 * follows the pointer's horizontal travel since entry. After the pointer leaves, Update plays a
 * damped sine swing that starts from the last angle. A 0.25 s lock after each exit stops enter and
 * exit from firing again at once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class lamp_swing : MonoBehaviour {

public float magnitude = 1.0f;
private Ray ray1;
private Ray ray2;
private bool swing;
private float lastAngle;
private float timeOut;
private float timeIn;
private float fading;
private bool lampLock;
private float addAngle;
private float Xinput;
private float Xoutput;

public void Start () {
	
}

public void OnMouseEnter () {
	if (!lampLock) {
		// ray1 was set by the previous Update, so this is the pointer x one frame before entry.
		Xinput = ray1.origin.x;
		swing = true;
		lastAngle = transform.eulerAngles.z;
		timeIn = Time.time;
	}
}

public void angleLimit () {
	float limit = 3.5460992f;
	if (lastAngle > 5 && lastAngle < 180) {
		lastAngle = limit;
	}
	else if (lastAngle < 355 && lastAngle >= 180) {
		lastAngle = 360 - limit;
	}
}

public void OnMouseExit () {
	if (!lampLock) {
		swing = false;
		timeOut = Time.time;
		if (transform.eulerAngles.z >= 180) {
			// Maps the 0..360 Euler angle to a signed one, so 350 becomes -10 and the decaying
			// swing passes through zero.
			lastAngle = transform.eulerAngles.z - 360;
		}
		else if (transform.eulerAngles.z <= 180) {
			lastAngle = transform.eulerAngles.z;
		}
		StartCoroutine (notInteractive ());
	}
}

public IEnumerator notInteractive () {
	lampLock = true;
	yield return new WaitForSeconds (0.25f);
	lampLock = false;
}

public void Update () {
ray1 = Camera.main.ScreenPointToRay (Input.mousePosition);
float angle;
if (swing) {
	Xoutput = ray1.origin.x;
	angle = (Xoutput - Xinput) * 0.12f * magnitude + lastAngle;
	Vector3 angles = transform.eulerAngles;
	angles.z = angle;
	transform.eulerAngles = angles;
}
else if (swing == false) {
	fading = Mathf.LerpAngle(1, 0, (Time.time - timeOut) * 0.5f);
	if (Xoutput - Xinput > 0) {
		addAngle = Mathf.LerpAngle(0, 20, (Time.time - timeOut) * 5);
	}
	else if (Xoutput - Xinput < 0) {
		addAngle = Mathf.LerpAngle(0, -20, (Time.time - timeOut) * 5);
	}
	// At exit the sine is sin(45°)≈0.707, and 1.41*0.707≈1, so the swing starts at lastAngle with
	// no jump; fading reaches 0 after 2 s because LerpAngle clamps t.
	angle = 1.41f * fading * lastAngle * Mathf.Sin((Time.time - timeOut) * 5 + 45 * Mathf.PI / 180);
	Vector3 angles = transform.eulerAngles;
	angles.z = angle;
	transform.eulerAngles = angles;
}
}
}
