/*
 * Rotates its GameObject every frame by per-axis degrees-per-second rates multiplied by the frame
 * time.
 */
using UnityEngine;

public class SM_rotateThis : MonoBehaviour {
	public float rotationSpeedX = 90f;
	public float rotationSpeedY;
	public float rotationSpeedZ;
	void Update () {
		float deltaTime = Time.deltaTime;
		transform.Rotate (rotationSpeedX * deltaTime,rotationSpeedY* deltaTime,rotationSpeedZ* deltaTime);
	}
}
