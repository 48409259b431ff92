/*
 * Rotates its object by rotVec degrees every physics step.
 */
using UnityEngine;

public class RotScript : MonoBehaviour {

	public Vector3 rotVec;
	
	void FixedUpdate () {
		transform.Rotate(rotVec.x,rotVec.y,rotVec.z);
	
	}
}
