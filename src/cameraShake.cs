/*
 * Shakes the camera for a short burst by jittering its rotation. The static Shake can be called
 * from any code without a reference; it sets a shared flag, intensity 0.2 and decay 0.004. Update
 * then lowers intensity each frame for about 50 frames, then clears the flag and resets the
 * rotation.
 */
using UnityEngine;

public class cameraShake : MonoBehaviour {
	private static Vector3 originPosition;
	private Quaternion originRotation;
	public static float shake_decay;
	public static float shake_intensity;
	private static bool checkRung = false;
	// Use this for initialization
	void Start () {
		originRotation = new Quaternion(transform.rotation.x,transform.rotation.y,transform.rotation.z,transform.rotation.w);
	
	}
	
	// Update is called once per frame
	void Update () {
		if(checkRung){
			if(shake_intensity>0)
			{
				// Each random offset is at most 0.2 × 0.05 = 0.01 and shrinks as intensity decays.
				transform.rotation = new Quaternion(originRotation.x,originRotation.y,originRotation.z + Random.Range(-shake_intensity,shake_intensity)*.05f,originRotation.w + Random.Range(-shake_intensity,shake_intensity)*.05f);
				shake_intensity -= shake_decay;
			}
			else
			{
				checkRung = false;
				transform.rotation = originRotation;
			}
		}
	}
	
	public static void Shake (){
		checkRung = true;
		shake_intensity = .2f;
		shake_decay = 0.004f;
	}
	
}
