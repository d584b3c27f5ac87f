/*
 * After each frame's movement, turns this object so its back faces the camera, measured in the y-z
 * plane only.
 */
using UnityEngine;

public class BloodLookAt : MonoBehaviour
{
    public Camera lookCamera;

	void Start () {
		
	}
	
	void LateUpdate () {
		if(lookCamera)
		{
			Vector3 v3 = lookCamera.transform.position;
			v3.x = this.transform.position.x;
			Vector3 dir = v3 - this.transform.position;
			Quaternion quat = Quaternion.identity;
			quat.SetFromToRotation(Vector3.back,dir);
			this.transform.rotation = quat;

		}
	}
}
